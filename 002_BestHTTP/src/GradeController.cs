/*
 * Plays the rank trophy display and its change animations. InitRankType stores the rank and star
 * count and schedules ShowStar, which loads the tier's trophy icon from GradePool.
 * ChangeRankDisplay runs a coroutine that first snaps to the starting rank. It then steps tier by
 * tier up or down, starting the star, big-rank and effect coroutines and waiting a set time sized
 * to each one. At the end it broadcasts MSG_JIEMIAN_CLOSE. Every step overwrites the shared fields
 * _curIPoolObj, tournament and isZanting, so only one change sequence should run at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GradeController : MonoBehaviour
{
    /// <summary>
    /// 是否显示段位名称
    /// </summary>
    [Header("是否显示段位名称")]
    public bool DuanWeiName = true;
    /// <summary>
    /// 升降动画起始速度
    /// </summary>
    [Header("初始速度")]
    public float StartSpeed = 0.1f;
    /// <summary>
    /// 升降动画的比增量速度 线性加速度
    /// </summary>
    [Header("线性加速度")]
    public float PlaySpeed = 0.05f;
    /// <summary>
    /// 当前星星
    /// </summary>
    private int _curStar;
    /// <summary>
    /// 奖杯对象池
    /// </summary>
    private GradePool _nextPool = new GradePool();
    /// <summary>
    /// 段位对象池
    /// </summary>
    private GradePool _pool = new GradePool();
    /// <summary>
    /// 特效对象池
    /// </summary>
    private FxPool _fxPool = new FxPool();
    /// <summary>
    /// 当前段位
    /// </summary>
    private int _curRankType = 2;
    /// <summary>
    /// 当前段位item
    /// </summary>
    private IPoolObject _curIPoolObj;
    /// <summary>
    /// 下一段位item
    /// </summary>
    private IPoolObject _nextIPoolObj;
    /// <summary>
    /// 特效
    /// </summary>
    private IPoolObject _fxresult;

    /// <summary>
    /// When set to 1, ShowStar hides the trophy's black stars and child objects after it
    /// initialises the icon.
    /// </summary>
    public int QuickType = 2;
    /// <summary>
    /// 段位配置表集合
    /// </summary>
    private TournamentConfig.tournament tournament;
    /// <summary>
    /// 段位奖杯集合
    /// </summary>
    List<GradeBase> _allGrade = new List<GradeBase>();

    /// <summary>
    /// Set by ChangeRankTypeDisplay before each tier step. It picks the longer 1.8 s pause, rather
    /// than 0.5 s, used both by the waits and by _triggerSmallRankUp.
    /// </summary>
    public bool isZanting;

    public List<GradeBase> ALLGrade
    {
        get { return _allGrade; }
        set { _allGrade = value; }
    }

    public void Clear()
    {
        _pool.Clear();
        _fxPool.Clear();
        _allGrade.Clear();
    }

    /// <summary>
    ///排位初始化
    /// </summary>
    public void InitRankType(int rankType, int star)
    {
        _curRankType = rankType;
        _curStar = star;

        // ShowStar is deferred by 0.1 s instead of being called directly. ChangeRankTypeDisplay
        // cancels this deferral and calls ShowStar at once.
        Invoke("ShowStar", 0.1f);
    }

    public void ShowStar()
    {
        // A rank type of 0 shows nothing and leaves the current icon alone.
        if (_curRankType == 0)
        {
            return;
        }
        tournament = TournamentConfig.FindtournamentById(_curRankType);
        var iPoolObj = SpwanItem(tournament.rankType);
        GameObject obj = (iPoolObj as GradeBase).gameObject;
        _curIPoolObj = iPoolObj;
        IconLvItem iconLvItem = obj.GetComponent<IconLvItem>();
        iconLvItem.InitData(_curRankType, _curStar);
        if (QuickType == 1)
        {
            obj.GetComponent<GradeBase>().CloseBlackStar();
        }
    }

    #region 排位变化动画
    /// <summary>
    /// 排位变化表现总结
    /// </summary>
    public void ChangeRankDisplay(int rankTypeForm, int starForm, int rankTypeTo, int starTo)
    {
        RENMERIODebuger.LogError("传递参数：rankTypeForm: " + rankTypeForm + "starForm: " +
            starForm + "rankTypeTo: " + rankTypeTo + "starTo: " + starTo);
        StartCoroutine(ChangeRankTypeDisplay(rankTypeForm, starForm, rankTypeTo, starTo));
    }
    IEnumerator ChangeRankTypeDisplay(int rankTypeForm, int starForm, int rankTypeTo, int starTo)
    {
        // If the shown state differs from the starting point, the display snaps to it right away.
        // Cancelling the pending ShowStar stops a second refresh 0.1 s later.
        if (rankTypeForm != _curRankType || starForm != _curStar)
        {
            InitRankType(rankTypeForm, starForm);
            CancelInvoke("ShowStar");
            ShowStar();
        }

        //升级 
        if (rankTypeTo > rankTypeForm)
        {
            //这次是升级
            for (int i = rankTypeForm; i <= rankTypeTo; i++)
            {
                TournamentConfig.tournament _tournament = TournamentConfig.FindtournamentById(i);
                //如果是开始升级 从多少升到几都是满星的 
                if (i == rankTypeForm)
                {
                    isZanting = false;
                    StartCoroutine(_triggerSmallRankUp(i, starForm, _tournament.star, isZanting, false));
                    // isZanting was just set to false, so the wait matches the coroutine's 0.5 s
                    // pause. For example, a tier maximum of 5 stars from starForm 2 waits
                    // 3*0.3+0.15+0.5 = 1.55 s before the next tier.
                    yield return new WaitForSeconds(Mathf.Abs(_tournament.star - starForm) * 0.3f + 0.15f + (isZanting ? 1.8f : 0.5f));
                }
                //如果是到达目标段位  从1升到几都是满星的
                else if (i == rankTypeTo)
                {
                    isZanting = true;
                    // Middle and target tiers first play the 2.8 s level-up effect. They then
                    // refill stars from 0 with the icon hidden for the first 0.2 s (isFirst =
                    // true).
                    StartCoroutine(_triggerBigRank(i, true));
                    yield return new WaitForSeconds(2.8f);
                    StartCoroutine(_triggerSmallRankUp(i, 0, starTo, true, true));
                    yield return new WaitForSeconds(starTo * 0.3f + 0.15f + (isZanting ? 1.8f : 0.5f));
                }
                //中间段位状态 从1升到几都是满星的
                else
                {
                    isZanting = true;
                    StartCoroutine(_triggerBigRank(i, true));
                    yield return new WaitForSeconds(2.8f);
                    StartCoroutine(_triggerSmallRankUp(i, 0, _tournament.star, isZanting, true));
                    yield return new WaitForSeconds(_tournament.star * 0.3f + 0.15f + (isZanting ? 1.8f : 0.5f));
                }
            }
        }
        //星星变化 
        else if (rankTypeTo == rankTypeForm)
        {
            if (starTo >= starForm)
            {
                StartCoroutine(_triggerSmallRankUp(rankTypeTo, starForm, starTo, false, false));
            }
            else
            {
                StartCoroutine(_triggerSmallRankDown(rankTypeTo, starForm, starTo));
            }
        }
        //掉段 
        else
        {
            // Going down walks from rankTypeForm to rankTypeTo inclusive. The starting tier drains
            // to 0 stars. Each lower tier fades in its icon, then drains from its maximum to 0, or
            // to starTo at the target tier.
            for (int i = rankTypeForm; i >= rankTypeTo; i--)
            {
                TournamentConfig.tournament _tournament = TournamentConfig.FindtournamentById(i);
                if (i == rankTypeForm)
                {
                    StartCoroutine(_triggerSmallRankDown(i, starForm, 0));
                    // The wait is one second per star plus 0.5, so starForm 3 waits 3.5 s. With
                    // the default speeds the drain itself takes 0.1+0.2+0.3 = 0.6 s.
                    yield return new WaitForSeconds(starForm * 1.0f + 0.5f);
                }
                else if (i == rankTypeTo)
                {
                    StartCoroutine(_triggerDownBigRank());
                    DownDuanwei(i);
                    yield return new WaitForSeconds(2.0f);
                    CloseDownDuanWei();
                    StartCoroutine(_triggerSmallRankDown(i, _tournament.star, starTo));
                    yield return new WaitForSeconds(Mathf.Abs(_tournament.star - starTo) * 1.0f + 0.5f);
                }
                else
                {
                    StartCoroutine(_triggerDownBigRank());
                    DownDuanwei(i);
                    yield return new WaitForSeconds(2.0f);
                    CloseDownDuanWei();
                    StartCoroutine(_triggerSmallRankDown(i, _tournament.star, 0));
                    yield return new WaitForSeconds(_tournament.star * 1.0f + 0.5f);
                }
            }
        }

        // Sent only after every yielded wait has passed. For a star change within one tier no wait
        // is yielded, so it goes out right away while the star coroutine is still running.
        Messenger.Broadcast(MSG_RESULTUI.MSG_JIEMIAN_CLOSE.ToString());
    }
    /// <summary>
    /// 段位升级
    /// </summary>
    private IEnumerator _triggerBigRank(int rankType, bool isUp)
    {
        _fxresult = SpwanFxItem("fx_Ui_Lv_up");
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_shengduan");
        yield return new WaitForSeconds(2.5f);

        // The effect is returned to _fxPool 4 s after it spawns (2.5 + 1.5). CloseBigRank returns
        // whatever _fxresult holds at that moment.
        Invoke(nameof(CloseBigRank), 1.5f);
    }
    //段位升级，降级
    private void CloseBigRank()
    {
        if (_fxresult != null)
        {
            _fxPool.UnSpawn(_fxresult);
        }
    }

    /// <summary>
    /// 段位降级（只有大段位降级才有特效  1s）
    /// </summary>
    private IEnumerator _triggerDownBigRank()
    {
        // The downgrade sound and DownRank animation need an icon already on show. The 2 s wait
        // runs either way.
        if (_curIPoolObj != null)
        {
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_jiangduan");
            IconLvItem iconLvItem = (_curIPoolObj as GradeBase).gameObject.GetComponent<IconLvItem>();
            iconLvItem.DownRank();
        }
        yield return new WaitForSeconds(2.0f);
    }

    /// <summary>
    /// 小段位升级
    /// 中间动效的持续时间0.2s + 每个亮回什么的时间0.3s
    /// </summary>
    private IEnumerator _triggerSmallRankUp(int rankType, int curStar, int toStar = 0, bool isZanting = false, bool isFirst = false)
    {
        tournament = TournamentConfig.FindtournamentById(rankType);
        int curRankType = tournament.rankType;

        _curIPoolObj = SpwanItem(curRankType); //根据当前段位找到对应的图片  
        IconLvItem _iconLvItem = (_curIPoolObj as GradeBase).gameObject.GetComponent<IconLvItem>();

        // With isFirst the icon stays hidden for 0.2 s, then becomes visible. Otherwise it is
        // visible throughout.
        _iconLvItem.gameObject.SetActive(!isFirst);
        _iconLvItem.InitData(rankType, curStar);

        //一个亮一个灭
        yield return new WaitForSeconds(0.2f);

        _iconLvItem.gameObject.SetActive(true);
        yield return new WaitForSeconds(isZanting ? 1.8f : 0.5f);
        for (int i = curStar + 1; i <= toStar; i++)
        {
            _iconLvItem.OpenAsending(i);
            // Each lit star waits longer than the one before. With StartSpeed 0.1 and PlaySpeed
            // 0.05 from curStar 0, the delays are 0.1, 0.125 and 0.15 s for stars 1 to 3. If
            // toStar is not above curStar, no stars light.
            yield return new WaitForSeconds(StartSpeed + PlaySpeed * ((i - curStar - 1) / 2.0f));
        }
    }


    /// <summary>
    /// 小段位降级(现在只用到1-0)
    /// </summary>
    private IEnumerator _triggerSmallRankDown(int rankType, int curStar, int toStar = 1)
    {
        tournament = TournamentConfig.FindtournamentById(rankType);
        int curRankType = tournament.rankType;
        _curIPoolObj = SpwanItem(curRankType);
        IconLvItem _iconLvItem = (_curIPoolObj as GradeBase).gameObject.GetComponent<IconLvItem>();
        _iconLvItem.InitData(rankType, curStar);
        // Stars are removed from curStar down to toStar+1, and the delay grows by 2*PlaySpeed each
        // step. From 3 to 0 that is DownStar(3), (2), (1) with waits of 0.1, 0.2 and 0.3 s.
        for (int i = curStar; i > toStar; i--)
        {
            _iconLvItem.DownStar(i);
            yield return new WaitForSeconds(StartSpeed + 2 * PlaySpeed * (curStar - i));
        }
    }

    /// <summary>
    /// 段位掉落
    /// </summary>
    private void DownDuanwei(int rankType)
    {
        tournament = TournamentConfig.FindtournamentById(rankType, true);
        // This icon comes from _pool directly and is held in _nextIPoolObj, apart from
        // _curIPoolObj. SetAsFirstSibling draws it behind the current icon while it fades in over
        // 1 s, filled to that tier's star count.
        _nextIPoolObj = _pool.Spawn(string.Format("Icon_Lv{0}", tournament.rankType));
        IconLvItem _iconLvItem = (_nextIPoolObj as GradeBase).GetComponent<IconLvItem>();
        GameObject _gradeObj = (_nextIPoolObj as GradeBase).gameObject;
        ToolUtils.SetParentAndReset(_gradeObj.transform, this.transform);
        _gradeObj.transform.SetAsFirstSibling();
        _iconLvItem.InitData(rankType, tournament.star);
        _gradeObj.GetComponent<Graphic>().CrossFadeAlpha(1, 1.0f, true);
    }
    /// <summary>
    /// 降级
    /// </summary>
    private void CloseDownDuanWei()
    {
        // Clearing the field after unspawning makes a second call do nothing.
        if (_nextIPoolObj != null)
        {
            _pool.UnSpawn(_nextIPoolObj as GradeBase);
            _nextIPoolObj = null;
        }
    }
    /// <summary>
    /// 池子获取
    /// </summary>
    private IPoolObject SpwanItem(int curRankType)
    {
        IPoolObject _enterAnimationObj;
        // The current icon is reused only if its name matches the Icon_Lv prefab for this rank
        // type. Otherwise it goes back to the pool before the new one spawns. This method does not
        // update _curIPoolObj itself; its callers store the result there.
        if (_curIPoolObj != null && _curIPoolObj.name == string.Format("Icon_Lv{0}", curRankType))
        {
            _enterAnimationObj = _curIPoolObj;
        }
        else
        {
            if (_curIPoolObj != null)
            {
                _pool.UnSpawn(_curIPoolObj as GradeBase);
            }
            _enterAnimationObj = _pool.Spawn(string.Format("Icon_Lv{0}", curRankType));
        }
        GameObject _gradeObj = (_enterAnimationObj as GradeBase).gameObject;
        ToolUtils.SetParentAndReset(_gradeObj.transform, this.transform);
        return _enterAnimationObj;
    }

    /// <summary>
    /// 池子获取
    /// </summary>
    private IPoolObject SpwanFxItem(string name)
    {
        IPoolObject _fxresult = _fxPool.Spawn(name);
        GameObject _fxObj = (_fxresult as FxBase).gameObject;
        ToolUtils.SetParentAndReset(_fxObj.transform, this.transform);
        return _fxresult;
    }
    #endregion
}
