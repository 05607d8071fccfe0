/*
 * Drives the popularity leaderboard tab, whose list ProxyLevelRank stores under the fixed key 100.
 * Init draws the local player's record at once and resets the shared rank and glory types to None.
 * It then uses the cached list if it is fresh enough, or calls GetPopularityRankList with GetData
 * as the callback. Both GetData and the cached path end in SetData, which rebinds the scroll view,
 * updates the empty tip and redraws the local record.
 */
using System;
using System.Collections.Generic;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class PopularityPanel : UISinglePanel
{
    public Image RankIco;
    public Text RankTxt;
    public Text PlayerName,SeverName, Lv, PraiseTxt;
    public Transform HbParent;
    public DynamicInfinityScrollView PopDy;
    public Transform AnimationParent;
    List<PlayerInfo> playerInfoDatas = new List<PlayerInfo>();

    Dictionary<int, List<PlayerInfo>> playerDict = new Dictionary<int, List<PlayerInfo>>();
    Dictionary<int, DateTime> matchTimeDict= new Dictionary<int, DateTime>();
    DBPlayerData DBPlayerData;
    HeadAndFrameItem myHead;
    MSG.SyncCharMsg SyncCharMsg;
    string uid;
    [Header("游戏本服更新时间")]
    public int gameUpdateTime = 1800;

    /// <summary>
    /// The key for both the time and list dictionaries. The list reads elsewhere use the literal
    /// 100, so the two must stay equal.
    /// </summary>
    int TimeDictkey = 100;
    public override void Init()
    {
        base.Init();
        PopDy.SetDataProvider(playerInfoDatas);
        PopDy.ResetUI();
        DBPlayerData = Singleton<ProxyLogin>.Instance.GetDbPlayerData();
        SyncCharMsg = Singleton<ProxyUser>.Instance.SyncCharMsg;
        uid = Singleton<ProxyLogin>.Instance.LoginMsg.uid;
        AnimationParent.gameObject.SetActive(true);
        // Drawn before any list is loaded, so the rank shown comes from whatever the singleton
        // holds at that point.
        MySelfData();
        playerDict = Singleton<ProxyLevelRank>.Instance.playerDict;//字典数据
        matchTimeDict = Singleton<ProxyLevelRank>.Instance.rankTimeDict;
        // Replaces the selection that GloryPanel.ReqRank published, overwriting whatever board was
        // last chosen there.
        Singleton<ProxyLevelRank>.Instance.gameRankType = GameRankType.None;
        Singleton<ProxyLevelRank>.Instance.gameGolryType = GolryType.None;
        // Refetches when no time or list is cached for key 100, or when the cached time is older
        // than gameUpdateTime. With a stored stamp of 1000 and a server stamp of 1801, the age is
        // 801, which is below 1800, so the cache is used.
        if (!matchTimeDict.ContainsKey(TimeDictkey) || ToolUtils.GetTimeStamp(Singleton<ProxyLogin>.Instance.GetServerTime()) - ToolUtils.GetTimeStamp(Singleton<ProxyLevelRank>.Instance.rankTimeDict[TimeDictkey]) > gameUpdateTime||!playerDict.ContainsKey(TimeDictkey))
        {
            AnimationParent.gameObject.SetActive(true);
            Singleton<ProxyLevelRank>.Instance.GetPopularityRankList(GetData,DBPlayerData.player_id,uid);
            PopDy.ResetUI();
        }
        else
        {
            playerInfoDatas = playerDict[100];
            SetData();
            AnimationParent.gameObject.SetActive(false);
        }

    }


    public void GetData()
    {
        // Re-read from the singleton before indexing; key 100 must be present when the callback
        // fires, or the dictionary lookup throws.
        playerDict = Singleton<ProxyLevelRank>.Instance.playerDict;
        playerInfoDatas = playerDict[100];
        SetData();
        AnimationParent.gameObject.SetActive(false);
    }
    public void SetData()
    {
        PopDy.SetDataProvider(playerInfoDatas);
        PopDy.ResetUI();
        NoRankTip();
        MySelfData();
    }
    public void MySelfData()
    {
        SeverName.text = Singleton<ProxyLogin>.Instance.GetLastServerData().name;
        if (myHead == null)
        {
            myHead = ToolUtils.CreateItem<HeadAndFrameItem>(HbParent.gameObject, string.Empty);
            myHead.transform.localScale = Vector3.one * 0.6f;
        }
        if (myHead != null)
        {
            myHead.SetData(SyncCharMsg.icon, SyncCharMsg.head_frame, DBPlayerData.player_id);
        }
        PlayerName.text = SyncCharMsg.name;
        Lv.text = "Lv." + SyncCharMsg.level;
        // Same unranked rule as the glory panel: 0 or below, or above 200, shows A1172; 1 to 3
        // shows a badge; any other rank shows its number.
        int rank = Singleton<ProxyLevelRank>.Instance.GetRank(int.Parse(DBPlayerData.player_id), 100, GolryType.None, true);
        if (rank <= 0 || 200 < rank)
        {
            MyInterfaceUI(false);
            RankTxt.text = LanguageConfig.Get("A1172");
        }
        else if (0< rank && rank <= 3)
        {
            MyInterfaceUI(true);
            RankIco.sprite = UIPathDefines.GetSpriteByPath(string.Format("Picture/BattleRecord/icon_c(2)_0{0}", rank + 1));

        }
        else
        {
            MyInterfaceUI(false);
            RankTxt.text = rank + string.Empty;
        }
        // The praise count comes from ProxyLevelRank.SelfPraise rather than from the list.
        PraiseTxt.text =  Singleton<ProxyLevelRank>.Instance.SelfPraise;
    }

    void MyInterfaceUI(bool isShow)
    {
        RankIco.gameObject.SetActive(isShow);
        RankTxt.gameObject.SetActive(!isShow);
    }
    void NoRankTip()
    {
        // _baseUI must be a RankUI. Unlike the glory panel, no local record object is hidden when
        // the list is empty.
        RankUI panel = _baseUI as RankUI;
        panel.ShowNoRankTip(playerInfoDatas.Count <= 0);
    }
}
