/*
 * Shows the ranked match result. Init reads the battle end response and the rank sync, then
 * UpdateGrade sets the win or lose title, rank name, point ring and protect-point marker.
 * UpdateGrade also starts a coroutine that animates the ring and counter from pre-match to
 * post-match points before switching the grade display. The match behaviour's RankRecord,
 * StarRecord and PointRecord give the before state, and SyncRankMsg gives the after state.
 * TextByLanguage fills the localized texts and reruns on language change. For a flagged first
 * daily win, reward items appear one every half second; closing cancels that chain and opens
 * AwardUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using NorlaLix;
using MSG;

public class ResultUI : BaseUI
{
    [Header("段位名称")]
    /// <summary>
    /// 段位名称
    /// </summary>
    public Text LevelName;

    /// <summary>
    /// 图片显示
    /// </summary>
    public Image FigureImage;
    /// <summary>
    /// 胜败称号
    /// </summary>
    public Image TitleImage;

    /// <summary>
    /// 保点提示
    /// </summary>
    public Text ProtectPointText;
    public Text ProtectPointTipTxt;
    /// <summary>
    /// 段位显示
    /// </summary>
    public Image Icon;

    /// <summary>
    /// 段位蒙版显示
    /// </summary>
    public Image IconMaskImage;

    /// <summary>
    /// 按任意地方跳
    /// </summary>
    public Text HintText;

    /// <summary>
    /// 积分
    /// </summary>
    public Text ValueText;

    /// <summary>
    /// 积分
    /// </summary>
    public Text IntergralText;

    /// <summary>
    /// 奖励
    /// </summary>
    public Text HonorText;

    /// <summary>
    /// 加成系数
    /// </summary>
    public Text JoinText;

    /// <summary>
    /// 当前显示段位 和等级
    /// </summary>
    public GradeController gradeController;

    public Button Btn;

    public Text HonorName;


    /// <summary>
    /// 首胜奖励
    /// </summary>
    [Header("首胜奖励")]
    public GameObject FirstAwardObj;
    public Transform AwardParent;
    /// <summary>
    /// Reward item prefab, loaded once in OnLoad and reused for every reward entry.
    /// </summary>
    private GameObject prefab;
    /// <summary>
    /// Pending rewards; CreateAward consumes them from the front.
    /// </summary>
    List<ResultFirstAward> _awards = new List<ResultFirstAward>();

    /// <summary>
    /// Rank, star and point before the match, copied from BattleTypeMatch; left unchanged when the
    /// mode is not a match.
    /// </summary>
    private int rank_record;
    private int star_record;
    private int point_record;

    /// <summary>
    /// Rank, star and point after the match, from SyncRankMsg.
    /// </summary>
    private int rank;
    private int star;
    private int point;

    /// <summary>
    /// 匹配结果
    /// </summary>
    private msg_BattleEndRes BattleEndRes;
    /// <summary>
    /// 排位数据
    /// </summary>
    private SyncRankMsg SyncRankMsg;
    /// <summary>
    /// 表格数据
    /// </summary>
    TournamentConfig.tournament tournament;
    private TournamentConfig.tournament tournament_record;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_RESULTUI.MSG_JIEMIAN_CLOSE.ToString(), MSG_JIEMIAN_CLOSE);
        Messenger.AddListener(MSG_LANGUAGE.MSG_LOCAL_CHANGE.ToString(), TextByLanguage);

    }
    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_RESULTUI.MSG_JIEMIAN_CLOSE.ToString(), MSG_JIEMIAN_CLOSE);
        Messenger.RemoveListener(MSG_LANGUAGE.MSG_LOCAL_CHANGE.ToString(), TextByLanguage);
    }
    public override void OnLoad()
    {
        base.OnLoad();
        if(prefab == null)
        {
            prefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/ResultAwardItem");
        }

    }
    public override void Init()
    {
        base.Init();
        // The button stays disabled until MSG_JIEMIAN_CLOSE arrives, or until UpdateGrade finds no
        // battle result.
        Btn.enabled = false;
        HintText.gameObject.SetActive(false);
        LevelName.text = string.Empty;
        BattleEndRes = Singleton<ProxyBattle>.Instance.BattleEndRes;
        SyncRankMsg = Singleton<ProxyRank>.Instance.SyncRankMsg;
        // The reward panel shows only for a win with day_win equal to 1. UpdateGrade later reads
        // this state through activeInHierarchy.
        FirstAwardObj.SetActive(SyncRankMsg.day_win == 1 && BattleEndRes != null && BattleEndRes.is_win);      
        UpdateGrade();
    }
    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    //初始化段位显示
    void UpdateGrade()
    {
        if (BattleEndRes == null)
        {
            Btn.enabled = true;
            return;
        }
        // The as cast gives null for non-match modes, and the record fields then keep their
        // current values.
        BattleTypeMatch type = Singleton<BattleManager>.Instance.BattleMode.BattleTypeBehaviour as BattleTypeMatch;
        if (type != null)
        {
            rank_record = type.RankRecord;
            star_record = type.StarRecord;
            point_record = type.PointRecord;
        }
        rank = SyncRankMsg.now_rank;
        star = SyncRankMsg.star;
        point = SyncRankMsg.point;

        if (BattleEndRes.is_win)
        {
            TitleImage.sprite = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadSprite("Picture/BG/pass_txt_win");
        }
        else
        {
            TitleImage.sprite = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadSprite("Picture/BG/pass_txt_lose");
        }
        // Resets the mask rotation because the protect-point step below rotates it relative to its
        // current rotation.
        IconMaskImage.transform.rotation = new Quaternion(0, 0, 0, 1);
        //显示信息
        tournament = TournamentConfig.FindtournamentById(rank);
        LevelName.text = tournament != null ? tournament.szName : string.Empty;
        tournament_record = TournamentConfig.FindtournamentById(rank_record);
        if (tournament_record != null)
        {
            // The ring starts at the pre-match share, e.g. 30 of 100 points gives a fill of 0.3.
            Icon.fillAmount = 1f * point_record / tournament_record.uplevel_point;
            ValueText.text = string.Format("{0}/{1}", point_record, tournament_record.uplevel_point);
        }

        // Animates only when both ranks are above 0. Otherwise the grade display is set to rank 1
        // with 0 stars, and the ring keeps its pre-match fill.
        if (rank_record > 0 && rank > 0)
        {
            StartCoroutine(FillAmountAnim(rank_record, rank, point_record, point));
        }
        else
        {
            gradeController.InitRankType(1, 0);
        }

        //段位保点
        if (tournament != null)
        {
            // Places the marker on the ring edge, with a radius of half the Icon width and an
            // angle of PI times (1 + num). Example: protect_point 25 and uplevel_point 100 give
            // num = 50 % 100 / 100 = 0.5, an angle of 1.5·PI, an offset of (−radius, 0) and a
            // rotation of 90 − 0.25·360 = 0 degrees.
            float distance = Icon.GetComponent<RectTransform>().sizeDelta.x / 2f;
            float num = (2 * tournament.protect_point) % tournament.uplevel_point * 1f / tournament.uplevel_point;
            Vector2 dis = new Vector2(Mathf.Sin(Mathf.PI + num * Mathf.PI) * distance, Mathf.Cos(Mathf.PI + num * Mathf.PI) * distance);

            IconMaskImage.GetComponent<RectTransform>().anchoredPosition = Icon.GetComponent<RectTransform>().anchoredPosition + dis;

            IconMaskImage.transform.Rotate(new Vector3(0, 0, 90 - (tournament.protect_point * 1f / tournament.uplevel_point) * 360));
            // The marker is hidden for tiers with no protect points, but the tip text is still
            // set.
            IconMaskImage.gameObject.SetActive(tournament.protect_point > 0);
            ProtectPointTipTxt.text = string.Format("{0}", tournament.protect_point);
        }

        HonorText.text = "+" + BattleEndRes.award_point;
        // Figure art comes from the equipped skin's config row, which must exist here.
        SummonerFigureConfig.summonerfigure info = SummonerFigureConfig.FindsummonerfigureById(Singleton<ProxyUser>.Instance.SyncCharMsg.skin);
        FigureImage.sprite = UIPathDefines.GetSpriteByPath("Picture/Figure/" + info.ico);
        TextByLanguage();
        Singleton<SummerExpManager>.Instance.PopUI();
        //是否有胜利奖励
        if (FirstAwardObj.activeInHierarchy)
        {
            GetAward();
        }
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
        // Cancels the pending reward chain by method name, so no item is added after closing.
        CancelInvoke("CreateAward");
        Singleton<UIManager>.Instance.OpenUI(UIType.AwardUI);
    }

    /// <summary>
    /// Plays the ring and counter from pre-match to post-match points over about 0.3 seconds. It
    /// then switches the grade display to the new rank and star and reveals the hint. The
    /// parameters shadow the fields with the same names.
    /// </summary>
    IEnumerator FillAmountAnim(int rank_record, int rank, int point_record, int point)
    {
        // 在底层改变段位
        gradeController.InitRankType(rank_record, star_record);
        RENMERIODebuger.LogError("初始化： rank_record: " + rank_record + "  start_record: " + star_record);


        // Short pause after the old rank is shown, before counting starts.
        yield return new WaitForSeconds(0.1f);
        int i = point_record;
        if (BattleEndRes.is_win)
        {
            // A win with a point gain stays in one tier. The fill tweens to the new share in 0.3 s
            // while the counter steps through each value, waiting 0.3 divided by the gain per
            // step. Example: 40 to 50 shows 11 values about 0.03 s apart.
            if (point_record < point)//赢了还要涨星
            {
                Icon.DOFillAmount(1f * point / tournament.uplevel_point, 0.3f);
                while (i <= point)
                {
                    yield return new WaitForSeconds(0.3f / (point - point_record));
                    ValueText.text = string.Format("{0}/{1}", i, tournament.uplevel_point);
                    i++;
                }
            }
            else
            {
                // A win without a point gain is treated as a tier-up, and the 0.3 s is split per
                // point across both tiers. Example: an old tier of 100, 90 points before and 20
                // after gives a divisor of 30. That makes 0.01 s per step, a 0.1 s first tween to
                // full and a 0.2 s second tween.
                Icon.DOFillAmount(1f, 0.3f / (tournament_record.uplevel_point - point_record + point) * (tournament_record.uplevel_point - point_record));
                while (i <= tournament_record.uplevel_point)
                {
                    yield return new WaitForSeconds(0.3f / (tournament_record.uplevel_point - point_record + point));
                    ValueText.text = string.Format("{0}/{1}", i, tournament_record.uplevel_point);
                    i++;
                }
                // The counter restarts at 0 in the new tier, and ring and label are reset before
                // the second tween.
                i = 0;
                Icon.fillAmount = 0;
                ValueText.text = string.Format("{0}/{1}", 0, tournament.uplevel_point);
                Icon.DOFillAmount(1f * point / tournament.uplevel_point, 0.3f / (tournament_record.uplevel_point - point_record + point) * point);
                while (i <= point)
                {
                    yield return new WaitForSeconds(0.3f / (tournament_record.uplevel_point - point_record + point));
                    ValueText.text = string.Format("{0}/{1}", i, tournament.uplevel_point);
                    i++;
                }
            }

        }
        else
        {
            RENMERIODebuger.Log("失败！");
            // A loss with a point gain still counts upward; the wait divides by the absolute gain.
            if (point_record < point)
            {
                Icon.DOFillAmount(1f * point / tournament.uplevel_point, 0.3f);
                while (i <= point)
                {
                    yield return new WaitForSeconds(0.3f / Mathf.Abs(point - point_record));
                    ValueText.text = string.Format("{0}/{1}", i, tournament.uplevel_point);
                    i++;
                }
            }
            else
            {
                // The fill tweens straight to the post-match share in 0.3 s while the counter runs
                // down.
                Icon.DOFillAmount(1f * point / tournament.uplevel_point, 0.3f);
                // Loss with fewer points: counts down to the new value. When old equals new, the
                // divisor is kept at one so the wait stays finite.
                while (i >= point)
                {
                    yield return new WaitForSeconds(0.3f / Mathf.Max(1, Mathf.Abs(point_record - point)));
                    ValueText.text = string.Format("{0}/{1}", i, tournament.uplevel_point);
                    i--;
                }

            }
        }
        // Uses rank 1 when no pre-match rank was recorded. The hint appears only after the
        // counters finish.
        gradeController.ChangeRankDisplay(rank_record > 0 ? rank_record : 1, star_record, rank, star);
        HintText.gameObject.SetActive(true);
    }

    void TextByLanguage()
    {
        // The tier texts depend on tournament, so they stay unchanged when the rank has no config
        // row.
        if (tournament != null)
        {
            IntergralText.text = tournament.uplevel_point + LanguageConfig.Get("B1315");
            ShowProcterTxt(tournament.protect_point <= SyncRankMsg.point);
        }
        // Streak bonus text: none for a streak of 0 or 1, parameter row 101 + streak (102 to 104)
        // for streaks of 2 to 4, and row 106 from 5 up. The early return also skips the dynamic
        // post and honor name below.
        if (SyncRankMsg.wi_streak <= 1)
        {
            JoinText.text = string.Empty;
            return;
        }
        else if (SyncRankMsg.wi_streak <= 4 && SyncRankMsg.wi_streak >= 2)
        {
            ParameterConfig.parameter parameterCfg = ParameterConfig.FindparameterById(101 + SyncRankMsg.wi_streak);
            JoinText.text = SyncRankMsg.wi_streak + LanguageConfig.Get("B1325") + "+" + parameterCfg.value;
        }
        else if (SyncRankMsg.wi_streak >= 5)
        {
            ParameterConfig.parameter parameterCfg = ParameterConfig.FindparameterById(106);
            JoinText.text = SyncRankMsg.wi_streak + LanguageConfig.Get("B1325") + "+" + parameterCfg.value;
        }
        int count = SyncRankMsg.wi_streak;
        // Streaks of exactly 3, 5 or 10 send a dynamic post with the count. Because this method
        // reruns on language change, the post is sent again then.
        if (count == 3 || count == 10 || count == 5)
        {
            Singleton<ProxyDynamic>.Instance.httpdynamicSend(string.Format(TextUtil.TournamentDynamic, count), 5);
        }
        //text by language
        if (SyncRankMsg != null && SyncRankMsg.use_cards_honor != null && SyncRankMsg.use_cards_honor.Count > 0)
        {
            // The glory type is clamped to 1–6 and used as a 1-based index, so use_cards_honor
            // needs at least that many entries.
            int typeValue = (int)Singleton<ProxyRank>.Instance.JudeGolryTypeChange();
            typeValue = Mathf.Clamp(typeValue, 1, 6);
            HonorName.text = ToolUtils.GetGloryName(SyncRankMsg.use_cards_honor[typeValue - 1], typeValue);
        }
    }

    /// <summary>
    /// 显示保点提示
    /// </summary>
    /// <param name="isShow"></param>
    private void ShowProcterTxt(bool isShow)
    {
        if (isShow)
        {
            ProtectPointText.text = LanguageConfig.Get("B1323");
        }
        else
        {
            ProtectPointText.text = LanguageConfig.Get("B1323");
        }
    }

    public override void Open(System.Action<BaseUI> mgrOpenComplete)
    {
        base.Open(mgrOpenComplete);
        Messenger.Broadcast(MSG_TEST.MSG_TEST_OPEN_RESULT_UI.ToString());
        
    }

    private void MSG_JIEMIAN_CLOSE()
    {
        // Enables the continue button once the close message arrives.
        Btn.enabled = true;
    }

    #region 首胜奖励
    private void GetAward()
    {
        // Collects parameter rows 157 and 158 as rewards, in the dictionary's enumeration order.
        Dictionary<int, ParameterConfig.parameter> parameterCfgs = ParameterConfig.GetDict();
        foreach (var item in parameterCfgs.Values)
        {
            if (item.id == 157 || item.id == 158)
            {
                ResultFirstAward data = new ResultFirstAward(item);
                _awards.Add(data);
            }
        }

        //清除
        ToolUtils.DestroyChildren(AwardParent);
        Invoke("CreateAward", 0.5f);
    }

    private void CreateAward()
    {
        // The chain ends when the queue is empty. Each call adds the front entry, removes it and
        // schedules itself again.
        if (_awards.Count <= 0)
        {
            return;
        }
        ResultAwardItem item =  ToolUtils.AddChild<ResultAwardItem>(AwardParent.gameObject, prefab);
        item.SetData(_awards[0]);
        _awards.RemoveAt(0);
        Invoke("CreateAward", 0.5f);
    }
    #endregion 
}
