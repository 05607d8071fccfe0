/*
 * Pooled effect component that rebuilds its state on each OnInit. It copies inspector settings
 * into the shared FxUtilData and sets layer, parent, rotation and mirroring. It then picks a
 * normal or bullet behaviour from FxUtilData.FxType and lets an attached BuffDataBase do the final
 * placement. Update adds up elapsed time against LiftTime, returns the object to its pool when
 * time runs out, and drives the behaviour every frame. OnSpawn activates the object; OnUnSpawn
 * deactivates it, detaches it and ends the behaviour. When no battle mode is active, OnEnable
 * initializes once with no data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;

[ExecuteInEditMode]
public class FxBase : MonoBehaviour, IPoolObject
{
    public string 注释;
    
    [SerializeField]
    [Header("受击延迟时间(如果是受击特效)")]
    public float DelayHitWhenHit;

    /// <summary>
    /// A value of -1 turns off the timeout in Update. Any other value is compared against the
    /// seconds stored in _timing.
    /// </summary>
    [SerializeField]
    [Header("生命周期(-1为理论上永久)")]
    public int LiftTime = -1;

    [HideInInspector]
    public bool RandomRotate;

    [HideInInspector]
    public int RotateValue;

    [SerializeField]
    [Header("如果是敌方则镜像")]
    public bool MirrorWhenOppo;

    [SerializeField]
    [Header("消失过程时间_如果是子弹")]
    public float DisappearTimeIfBullet = 0.5f;

    [SerializeField]
    [Header("改变场景效果_开始值")]
    public Color ChangeScene_StartColor;

    [SerializeField]
    [Header("改变场景效果_结束值")]
    public Color ChangeScene_EndColor;

    [SerializeField]
    [Header("改变场景效果_改变时间")]
    public float ChangeScene_ChangeTime;

    [SerializeField]
    [Header("改变场景效果_中间持续时间")]
    public float ChangeScene_LastTime;

    public POOLOBJ_TYPE PoolType { get; set; }
    public FxUtilData FxUtilData;
    
    private float _timing;

    public float Timing
    {
        get => _timing;
        set => _timing = value;
    }
    
    private PoolBase _pool;
    
    public PoolBase Pool
    {
        get => _pool;
        set => _pool = value;
    }

    private FxBehaviourBase _fxBehaviour;
    private BuffDataBase _buffDataBase;
    public BuffDataBase BuffDataBase
    {
        get => _buffDataBase;
        set => _buffDataBase = value;
    }
    private FxRandom _fxRandom;

    private void OnEnable()
    {
        // Only outside a battle mode, and only once per instance, because _onInit blocks repeats
        // on later enables.
        if (Singleton<BattleManager>.Instance.BattleMode == null && !_onInit)
        {
            OnInit(null, null);
            _onInit = true;
        }
    }

    private bool _onInit = false;
    public int seed;

    public virtual void OnInit(FxUtilData fxUtilData, PoolBase pool)
    {
        FxUtilData = fxUtilData;
        // The lookup happens once; later calls keep this result or any value assigned through the
        // BuffDataBase property.
        if (_buffDataBase == null)
        {
            _buffDataBase = GetComponent<BuffDataBase>();
        }
        
        // 设置层级
        InitOldLayer();
        if (fxUtilData == null || fxUtilData.ChangeLayer == -1)
        {
            ChangeLayer(_oldLayer);
        }
        else
        {
            ChangeLayer(fxUtilData.ChangeLayer);
        }
        

        // Copies this prefab's inspector values into the shared data object so later readers of
        // FxUtilData see them.
        if (FxUtilData != null)
        {
            FxUtilData.RandomRotate = RandomRotate;
            FxUtilData.RotateValue = RotateValue;
            FxUtilData.LiftTime = LiftTime;
            FxUtilData.DelayHitWhenHit = DelayHitWhenHit;
            FxUtilData.MirrorWhenOppo = MirrorWhenOppo;
            FxUtilData.SetDynamicsData(this);
        }

        // A null pool keeps the one stored earlier, as happens in the OnEnable path.
        if (pool != null)
        {
            _pool = pool;
        }
        _timing = 0;

        if (FxUtilData != null)
        {
            if (FxUtilData.ParentTrans != null)
            {
                transform.SetParent(FxUtilData.ParentTrans);
            }
            if (FxUtilData.RandomRotate)
            {
                transform.localEulerAngles = new Vector3(0, 0, 0);
            }
            else
            {
                transform.localEulerAngles = new Vector3(0, 0, 0);
            }
            // A character whose GroupId differs from the local player's camp_id gets a flipped X
            // scale. With no character, or with mirroring off, the scale is one.
            if (FxUtilData.MirrorWhenOppo)
            {
                if (FxUtilData.Character != null)
                {
                    if (FxUtilData.Character.CharacterUtilData.GroupId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id)
                    {
                        transform.localScale = Vector3.one;
                    }
                    else
                    {
                        transform.localScale = new Vector3(-1, 1, 1);
                    }
                }
                else
                {
                    transform.localScale = Vector3.one;
                }
            }
            else
            {
                transform.localScale = Vector3.one;
            }

            // Any FxType other than Normal gets the bullet behaviour.
            if (FxUtilData.FxType == FxType.Normal)
            {
                _fxBehaviour = new FxNormalBehaviour();
            }
            else
            {
                _fxBehaviour = new FxBulletBehaviour();
            }

            // The optional MoveParamMono runs Init first so its move type is set before the
            // behaviour receives it.
            MoveParamMono moveParamMono = GetComponent<MoveParamMono>();
            if (moveParamMono != null)
            {
                moveParamMono.Init();
            }
            _fxBehaviour.Init(this, FxUtilData.MoveBehaviorType, moveParamMono);
            _fxBehaviour.Trigger();
        }

        // Runs after the parenting and scaling above, so the buff placement overrides them.
        if (_buffDataBase != null)
        {
            _buffDataBase.OnInit(this);
        }
        
        _fxRandom = GetComponent<FxRandom>();
        if (_fxRandom != null)
        {
            _fxRandom.Trigger();
        }
        
        // A ChangeScene_ChangeTime of zero skips the scene colour change.
        if (ChangeScene_ChangeTime != 0 && SceneModelMono.Instance != null)
        {
            SceneModelMono.Instance.ChangeSceneColor(ChangeScene_StartColor, ChangeScene_EndColor, ChangeScene_ChangeTime,
                ChangeScene_LastTime, 0, true);
        }

        // 显示属性
        foreach (var v in FxScripts)
        {
            // Null entries are skipped. An entry is refreshed for the character and then for the
            // grid when both are set.
            if (FxUtilData != null && FxUtilData.Character != null && v != null)
            {
                v.UpdateDisplay(FxUtilData.Character);
            }
            if (fxUtilData != null && fxUtilData.SceneGrid != null && v != null)
            {
                v.UpdateDisplay(FxUtilData.SceneGrid);
            }
        }
    }

    public void OnSpawn()
    {
        // The seed is chosen once, from 9999 up to but not including 999999, and kept across pool
        // reuse.
        if (seed == 0)
        {
            seed = UnityEngine.Random.Range(9999, 999999);
        }
        
        this.gameObject.SetActive(true);
        if (_buffDataBase != null)
        {
            _buffDataBase.OnSpawn();
        }
    }
    
    public void OnUnSpawn()
    {
        this.gameObject.SetActive(false);
        // Once detached, the pooled object is no longer destroyed along with its former parent.
        this.transform.SetParent(null);
        
        if (_fxBehaviour != null)
        {
            _fxBehaviour.End();
        }

        if (_buffDataBase != null)
        {
            _buffDataBase.OnUnSpawn();
        }
    }

    public List<FxScript> FxScripts;

    public virtual void Update()
    {
        // In edit mode, Update skips the lifetime and behaviour updates.
        if (!Application.isPlaying)
        {
            // 在编辑器下运行
            HandleLookAtCamera();
            return;
        }
        
        if (FxUtilData != null && FxUtilData.LiftTime != -1)
        {
            _timing += Time.deltaTime;
            // With LiftTime 2, the object goes back to the pool on the first frame after more than
            // 2 seconds have passed.
            if (_timing > FxUtilData.LiftTime)
            {
                _pool.UnSpawn(this);
            }
        }
        
        if (_fxBehaviour != null)
        {
            _fxBehaviour.Update();
        }
    }

    public void HandleLookAtCamera()
    {
    }

    public void OnClear()
    {
        GameObject.Destroy(this.gameObject);
    }

    public bool OnClick(bool reallyClick = true, uint playerId = 0)
    {
        return true;
    }

    public void OnTouch(uint playerId)
    {

    }

    public void OnClick(uint playerId)
    {

    }

    public void OnHold(uint playerId)
    {

    }

    public virtual void OnAttackOver()
    {
        // The callback is cleared after it is invoked, so it fires at most once per assignment.
        if (FxUtilData.OnAttackOver != null)
        {
            FxUtilData.OnAttackOver.Invoke(null);
            FxUtilData.OnAttackOver = null;
        }
    }

    private void OnDestroy()
    {
        // Destroying a pooled effect still reports it to its pool.
        if (_pool != null)
        {
            _pool.UnSpawn(this);
        }
    }

    public void OnRemoveBuff()
    {
        if (_buffDataBase != null)
        {
            _buffDataBase.OnRemoveBuff();
        }
    }

    private bool _initOldLayer = false;
    private int _oldLayer;
    private int _curLayer;
    private void InitOldLayer()
    {
        if (_initOldLayer)
        {
            return;
        }

        _initOldLayer = true;
        _oldLayer = gameObject.layer;
        _curLayer = _oldLayer;
    }

    /// <summary>
    /// Calls ToolUtils.SetLayer only when the layer differs from the last one applied.
    /// </summary>
    public void ChangeLayer(int layer)
    {
        if (_curLayer == layer)
        {
            return;
        }

        ToolUtils.SetLayer(gameObject, layer);
        _curLayer = layer;
    }

    /// <summary>
    /// Maps the pool interface's name onto the Unity object name.
    /// </summary>
    string IPoolObject.name
    {
        get => name;
        set => name = value;
    }
}
