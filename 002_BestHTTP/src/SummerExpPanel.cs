/*
 * Animates the player's experience gain. It shows the head, name and level, then tweens a bar from
 * the previous level and exp recorded in ProxyUser to the current ones. OnLoad must create the
 * head item before Init uses it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SummerExpPanel : UISinglePanel
{
    public Transform HeadParent;
    public Image CurBar;
    public Image LastBar;
    public Text Name;
    public Text Lv;
    public Text Exp;
    public Text AddExp;
    public Text AddLevel;
    private HeadAndFrameItem HeadAndFrameItem;
    [Header("动画播放时间")]
    public float PlayTime = 2.0f;

    private MSG.SyncCharMsg _syncharMsg;
    private int _levelLast = 1;
    private int _expLast = 1;

    public override void Init()
    {
        base.Init();
        _levelLast = Singleton<ProxyUser>.Instance.LevelRecord;
        _expLast = Singleton<ProxyUser>.Instance.ExpRecord;
        _syncharMsg = Singleton<ProxyUser>.Instance.SyncCharMsg;

        HeadAndFrameItem.SetData(_syncharMsg.icon, _syncharMsg.head_frame,Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
        Name.text = _syncharMsg.name;
        Lv.text = "Lv." + _syncharMsg.level;

        PlayExpAni(_levelLast, _syncharMsg.level, _expLast, _syncharMsg.exp);
    }


    void PlayExpAni(int _last, int _cur, int _expLast, int _expCur)
    {
        RENMERIODebuger.LogError("_last: " + _last + " _cur: " + _cur + "_expLast: " + _expLast + "_expCur: " + _expCur);
        AddLevel.gameObject.SetActive(!(_last == _cur));
        SummonerExpConfig.summonerexp _summonerExp = SummonerExpConfig.FindsummonerexpById(_cur, true);
        if(_summonerExp != null)
        {
            Exp.text = _expCur + "/" + _summonerExp.exp;
            // CurBar jumps straight to the current fraction; only LastBar is tweened.
            CurBar.fillAmount = (_expCur * 1.0f) / _summonerExp.exp;
        }

        if (!(_last == _cur))
        {
            SummonerExpConfig.summonerexp _summonerExpLast = SummonerExpConfig.FindsummonerexpById(_last);
            if (_summonerExp != null)
            {
                LastBar.fillAmount = (_expLast * 1.0f) / _summonerExpLast.exp;
                // On a level-up, LastBar starts at the old fraction and fills to full in half of
                // PlayTime, then restarts from 0 and fills to the new fraction in the other half.
                LastBar.DOFillAmount(1, PlayTime/2).OnComplete(() =>
                {
                    LastBar.DOKill();
                    LastBar.fillAmount = 0;
                    LastBar.DOFillAmount((_expCur * 1.0f) / _summonerExp.exp, PlayTime/2);
                });
            }

            AddLevel.text = "+" + Mathf.Abs(_cur - _last);
            // The gain is the rest of the old level plus the new exp: an old max of 100, old exp
            // 80 and new exp 30 shows +50.
            int C_heroNum = Mathf.Abs(_summonerExpLast.exp - _expLast) + _expCur;
            AddExp.text = "+" + C_heroNum;
            AddLevel.DOFade(0, PlayTime);
        }
        else
        {
            if (_summonerExp != null)
            {
                LastBar.fillAmount = (_expLast * 1.0f) / _summonerExp.exp;
                // At the same level, a single tween runs from the old to the new fraction over
                // PlayTime: with a max of 200, going from 50 to 120 moves 0.25 to 0.6 and shows
                // +70.
                LastBar.DOFillAmount((_expCur * 1.0f) / _summonerExp.exp, PlayTime);
            }

            AddExp.text = "+" + Mathf.Abs(_expCur - _expLast);
        }
        
    }        
    

    public override void OnLoad()
    {
        base.OnLoad();
        // Created once under HeadParent and reused on every Init.
        if (HeadAndFrameItem == null)
        {
            HeadAndFrameItem = ToolUtils.CreateItem<HeadAndFrameItem>(HeadParent.gameObject, string.Empty);
        }
    }

    public override void AddListener()
    {
        base.AddListener();
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
    }
}
