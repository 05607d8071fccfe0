/*
 * Ranked-match panel. UpdateUI reads the shared ProxyRank messages and fills the season name, win
 * and total counts, season dates and max win streak. It also fills the tier badge through
 * GradeController and a circular points meter with a protect-point marker. It creates or refreshes
 * the chosen deck view. UpdateUI runs on open and whenever a deck delete, deck update or weekly
 * deck message arrives. AddListener and ReleaseListener must be called in pairs so the Messenger
 * handlers are removed.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using NorlaLix;

public class MatchingPanel : UISinglePanel
{
    //赛季名
    public Text SeasonTitle;
    //胜场
    public Text SeasonWin;
    //总场
    public Text SeasonTotal;

    public GameObject selectCardGroup;
    //分数
    public Text ValueText;
    //赛季时间
    public Text SeasonTime;
    //显示段位
    public Image IconImage;
    //显示seasonText
    public Text IntegralText;
    

    //保护分数
    public Text IntegralProtectText;
    //进度条遮罩
    public Image IconMaskImage;
    //最大连胜数
    public Text MaxWinStreak;
    //保护分
    public Text IconMaskText;
    //奖励说明
    public Text AwardHintText;
    //赛制控制脚本
    public GradeController GradeController;

    public Text TipTxt;

    /// <summary>
    /// Created under selectCardGroup on the first UpdateUI; later calls only pass it new group
    /// data.
    /// </summary>
    CardGroupEquipItem _createGroupEquipItem;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_CARD.MSG_CARD_GROUP_DEL.ToString(), OnUpdateGroup);
        Messenger.AddListener(MSG_CARD.MSG_CARD_GROUP_UPDATE.ToString(), OnUpdateGroup);
        Messenger.AddListener(MSG_CARD.MSG_WEEKLY_CARDGROUP.ToString(), UpdateUI);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_GROUP_DEL.ToString(), OnUpdateGroup);
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_GROUP_UPDATE.ToString(), OnUpdateGroup);
        Messenger.RemoveListener(MSG_CARD.MSG_WEEKLY_CARDGROUP.ToString(), UpdateUI);
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        // Resets the marker to no rotation, because the Rotate call below adds to the current
        // rotation on every refresh.
        IconMaskImage.transform.rotation = new Quaternion(0, 0, 0,1);
       int _cardgroup = Singleton<ProxyRank>.Instance.GetRankCardGroup();
        if (_createGroupEquipItem == null)
        {
            _createGroupEquipItem = CardGroupEquipItem.Create(selectCardGroup, _cardgroup);
        }
        else
        {
            _createGroupEquipItem.SetData(Singleton<ProxyCard>.Instance.GetGroupData(_cardgroup));
        }
        _createGroupEquipItem.transform.localScale = Vector3.one * 1f;
        //赛季名
        TournamentSeason.tournamentseason _season = TournamentSeason.FindtournamentseasonById(Singleton<ProxyRank>.Instance.SyncSeasonMsg.season_id, true);
        if (_season != null)
        {
            SeasonTitle.text = LanguageConfig.Get(string.Format("TournamentSeason_season_name_{0}", _season.id));
            AwardHintText.text = string.Format(LanguageConfig.Get("B1357"), LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.TournamentConfig, _season.tournament_id2)));

        }
        //胜场
        SeasonWin.text = Singleton<ProxyRank>.Instance.SyncRankMsg.season_win.ToString();
        // The total is wins plus losses, e.g. 12 and 8 show "20".
        SeasonTotal.text = (Singleton<ProxyRank>.Instance.SyncRankMsg.season_win + Singleton<ProxyRank>.Instance.SyncRankMsg.season_lose).ToString();

        // start_time and over_time are seconds values converted to local dates by
        // GradeRank.GetTime.
        DateTime staTime = GradeRank.GetTime(Singleton<ProxyRank>.Instance.SyncSeasonMsg.start_time.ToString());
        DateTime endTime = GradeRank.GetTime(Singleton<ProxyRank>.Instance.SyncSeasonMsg.over_time.ToString());
        //时间
        SeasonTime.text = staTime.ToString("yyyy/MM/dd") + "-" + endTime.ToString("yyyy/MM/dd");
        //最大连胜数
        MaxWinStreak.text = Singleton<ProxyRank>.Instance.SyncRankMsg.max_wi_streak.ToString();

         GradeController.enabled = true;

        GradeController.InitRankType(Singleton<ProxyRank>.Instance.SyncRankMsg.now_rank, Singleton<ProxyRank>.Instance.SyncRankMsg.star);

        //分数计算
        int id = Singleton<ProxyRank>.Instance.SyncRankMsg.now_rank;
        TournamentConfig.tournament curIntegral = TournamentConfig.FindtournamentById(id, true);
        if (curIntegral != null)
        {
            // Negative points display as 0, but fillAmount uses the raw point, e.g. 30 of 100
            // shows "30/100" and fills 0.3. An uplevel_point of 0 is expected not to occur, since
            // the int modulo below would throw.
            ValueText.text = (Singleton<ProxyRank>.Instance.SyncRankMsg.point > 0 ? Singleton<ProxyRank>.Instance.SyncRankMsg.point : 0) + "/" + curIntegral.uplevel_point;
            IconImage.fillAmount = Singleton<ProxyRank>.Instance.SyncRankMsg.point * 1f / curIntegral.uplevel_point;
            IntegralText.text = TextUtil.Fillup + curIntegral.uplevel_point + TextUtil.FillupStar;
        }

        // The marker orbits at half the meter's width.
        float r = IconImage.GetComponent<RectTransform>().sizeDelta.x / 2;
        if (curIntegral != null)
        {
            // a_k is the fraction of a half turn. For example, protect 25 and uplevel 100 give
            // 50/100 = 0.5, an angle of 1.5π, so pos is (-r, 0).
            float a_k = (2 * curIntegral.protect_point % curIntegral.uplevel_point) * 1f / curIntegral.uplevel_point;
            Vector2 pos = new Vector2(Mathf.Sin(Mathf.PI + a_k * Mathf.PI) * r, Mathf.Cos(Mathf.PI + a_k * Mathf.PI) * r);
            IconMaskImage.GetComponent<RectTransform>().anchoredPosition = IconImage.GetComponent<RectTransform>().anchoredPosition + pos;
            // With the same numbers, the rotation is 90 - 0.25 * 360 = 0 degrees.
            IconMaskImage.transform.Rotate(new Vector3(0, 0, 90 - curIntegral.protect_point * 1f / curIntegral.uplevel_point * 360));
            IconMaskImage.gameObject.SetActive(curIntegral.protect_point > 0);
            IconMaskText.text = curIntegral.protect_point + string.Empty;

            // Points at or below protect_point show the closed text; otherwise the open text is
            // shown.
            if (Singleton<ProxyRank>.Instance.SyncRankMsg.point <= curIntegral.protect_point)
            {
                IntegralProtectText.text = TextUtil.InteralProtect_Close;
            }
            else
            {
                IntegralProtectText.text = TextUtil.InteralProtect_Open;
            }
        }

        TipContent();
    }

    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);
        UpdateUI();
    }

    private void OnUpdateGroup()
    {
        UpdateUI();
    }

    /// <summary>
    /// 局数
    /// </summary>
    private void TipContent()
    {
        // The tip is filled only when both parameter rows 157 and 158 exist.
        ParameterConfig.parameter parameter1 = ParameterConfig.FindparameterById(157, false);
        ParameterConfig.parameter parameter2 = ParameterConfig.FindparameterById(158, false);
        if (parameter1 != null && parameter2 != null)
        {
            TipTxt.text = string.Format(LanguageConfig.Get("B1577"), parameter1.value, parameter2.value);
        }
    }
}
