/*
 * For AllTime seconds after Trigger, spawns randomly chosen effects from RandomFxNames under this
 * transform through the scene effect control. Update adds up elapsed time and spawns one effect
 * each time it passes the next scheduled time. Positions come from the RandomPoint objects, taken
 * in order or at random. With no points set, they come from a Width by Height rectangle, and a
 * random offset is then added.
 */
using System.Collections.Generic;
using UnityEngine;

public class FxRandom : MonoBehaviour {
    [SerializeField][Header("长")]
    public float Width = 12.4f;
    [SerializeField][Header("宽")]
    public float Height = 7.7f;
    [SerializeField][Header("特效出现频率 n次每秒")]
    public float Duration = 5f;
    [SerializeField][Header("特效出现频率偏移值")]
    public float RandomOffsetDuration = 0.1f;
    [SerializeField][Header("随机特效名")]
    public List<string> RandomFxNames;
    [SerializeField][Header("随机位置点")]
    public List<GameObject> RandomPoint;
    [SerializeField][Header("是否按顺序播放(随机位置点)")]
    public bool RandomPointShunXuPlay;
    [SerializeField][Header("位置偏移值")]
    public float RandomOffsetValue;

    private float _nextTime;
    private float _timing;
    private bool _using;
    private int _index;
    [SerializeField]
    [Header("特效出现频率偏移值")]
    private float AllTime = 5;
    private Vector3 _result;

    public void Trigger() {
        _using = true;
        _timing = 0;
        _nextTime = 0;
        CalNextFxTime();
        _index = -1;
    }

    void Update() {
        if (!_using) {
            return;
        }

        _timing += Time.deltaTime;
        if (_timing >= _nextTime) {
            _createFx();
            CalNextFxTime();
        }

        if (_timing >= AllTime) {
            _using = false;
        }
    }

    private void End() {
    }

    private FxBase _createFx() {
        string name = RandomFxNames[Random.Range(0, RandomFxNames.Count)];
        FxUtilData fxUtilData = new FxUtilData();
        fxUtilData.Pos = Vector3.zero;
        fxUtilData.space = Space.Self;
        fxUtilData.FxType = FxType.Normal;
        fxUtilData.ParentTrans = transform;
        fxUtilData.Pos = GetRandomPos();
        var ret = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(name, fxUtilData) as FxBase;
        return ret;
    }

    private Vector3 GetRandomPos() {
        if (RandomPoint.Count != 0) {
            // _index starts at -1 after Trigger, so ordered play begins at the first point, and
            // the modulo wraps it round.
            _index++;
            if (RandomPointShunXuPlay) {
                _result = RandomPoint[_index % RandomPoint.Count].transform.localPosition;
            } else {
                _result = RandomPoint[Random.Range(0, RandomPoint.Count)].transform.localPosition;
            }
        } else {
            // Random spots lie on the local XZ plane, centred on this transform, with Width along
            // X and Height along Z.
            _result = new Vector3(Random.Range(-Width / 2, Width / 2), 0, Random.Range(-Height / 2, Height / 2));
        }

        _result += new Vector3(Random.Range(-RandomOffsetValue, RandomOffsetValue), 0, Random.Range(-RandomOffsetValue, RandomOffsetValue));
        return _result;
    }

    private void CalNextFxTime() {
        // Duration is a rate per second, not an interval. With Duration 5 and an offset of 0.1,
        // each gap is 0.2 ± 0.1 s, which gives about 25 effects over the default 5 s. At most one
        // effect spawns per frame, so a schedule that falls behind catches up over the following
        // frames.
        _nextTime += 1f / Duration + Random.Range(-RandomOffsetDuration, RandomOffsetDuration);
    }
}
