/*
 * Shows two player rankings, a GameType list and a WorldType list, in a recycled scroll view, with
 * one DivisionGridItem per PlayerInfo row and a summary of the local player below. ToggleGame
 * writes the chosen mode into the shared ProxyLevelRank singleton and picks key 70 or 77 into its
 * playerDict and rankTimeDict. It then either reuses the cached list or requests a fresh one,
 * whose callback reaches GetData and then SetData. Each row and MyselfData read that same
 * singleton mode when asking GetRank for a position, so the mode has to be set before rows are
 * bound. SyncData broadcasts a notification that makes each subscribed row recompute its position.
 */
using System.Collections.Generic;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Row for one PlayerInfo: SetData fills the tier image and the rank and star labels, then
/// GetGameDatas fills position, portrait, name, level and server from _data.
/// </summary>
public class DivisionGridItem : UIItemBase<PlayerInfo>
{
    public Image RankIco;
    public Image RankBg;
    public Text RankTxt;

    public Transform HeadAndFrameParent;
    public Text PlayerName;
    public Text PlayerLevel;
    public Image PlayerRankImage;
    public Text PlayerRankTxt;
    public Text PlayerStarTxt;
    public Text ServerName;
    /// <summary>
    /// Portrait widget created on first use under HeadAndFrameParent and reused when the row is
    /// rebound to another player.
    /// </summary>
    private HeadAndFrameItem headAndframeItem;

    /// <summary>
    /// Local player's record, loaded in OnLoad; SetData and GetGameDatas compare its player_id with
    /// the row's id to tint the local player's own row, so OnLoad has to run before any binding.
    /// </summary>
    private DBPlayerData bPlayerData;
    protected override void AddListener()
    {
        base.AddListener();
        // GetGameDatas is subscribed here and removed with the same handler in ReleaseListener, so
        // a DivisionPanel.SyncData broadcast redraws each subscribed row.
        Messenger.AddListener(Define.Rank_Sync_Date_Notify.ToString(), GetGameDatas);
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(Define.Rank_Sync_Date_Notify.ToString(), GetGameDatas);
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        bPlayerData = Singleton<ProxyLogin>.Instance.GetDbPlayerData();
    }

    public override void SetData(PlayerInfo data)
    {
        base.SetData(data);

        // dan_lv is a numeric string and int.Parse throws on anything else; with no matching
        // tournament entry the tier image and the rank and star texts keep what they last showed.
        TournamentConfig.tournament rankData = TournamentConfig.FindtournamentById(int.Parse(data.dan_lv));
        if (rankData != null)
        {
            PlayerRankImage.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" + rankData.rankType);

            // The star count gets a trailing star glyph, e.g. dan_star "3" becomes "3★".
            string startNum = data.dan_star + "★";
            // Ids are compared as strings; on the local player's own row both labels are wrapped
            // in a rich-text colour tag.
            if (_data.id == bPlayerData.player_id)
            {
                PlayerRankTxt.text = "<color='#14B9E6FF'>" + LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.TournamentConfig, rankData.id)) + " </color>";
                PlayerStarTxt.text = "<color='#14B9E6FF'>" + startNum + " </color>";
            }
            else
            {
                PlayerRankTxt.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.TournamentConfig, rankData.id));
                PlayerStarTxt.text = startNum;
            }
        }
        GetGameDatas();
         
    }

    //设置排名
    private void GetGameDatas()
    {
        // Guards the broadcast path, which can reach a row that has no bound data.
        if (_data == null)
        {
            return;
        }
        // The position is looked up by numeric player id together with the product of the two
        // ProxyLevelRank mode values that ToggleGame sets, so it follows whichever tab is active.
        int index = Singleton<ProxyLevelRank>.Instance.GetRank(int.Parse(_data.id), (int)Singleton<ProxyLevelRank>.Instance.gameGolryType * (int)Singleton<ProxyLevelRank>.Instance.gameRankType, GolryType.None);

        // Positions up to 3 use a medal icon whose file suffix is index + 1, e.g. position 1 loads
        // icon_c(2)_02; larger positions show the number over a background.
        if (index <= 3)
        {
            RankBg.gameObject.SetActive(false);
            RankTxt.gameObject.SetActive(false);
            RankIco.gameObject.SetActive(true);

            RankIco.sprite = NorlaLix.UIPathDefines.GetSpriteByPath(string.Format("Picture/BattleRecord/icon_c(2)_0{0}", index + 1));
        }
        else
        {
            RankBg.gameObject.SetActive(true);
            RankIco.gameObject.SetActive(false);
            RankTxt.gameObject.SetActive(true);
            RankTxt.text = index.ToString();
        }
        if (headAndframeItem == null)
        {
            headAndframeItem = ToolUtils.CreateItem<HeadAndFrameItem>(HeadAndFrameParent.gameObject, string.Empty);
            headAndframeItem.transform.localScale = Vector3.one * 0.6f;
        }
        if (headAndframeItem != null)
        {
            headAndframeItem.SetData(int.Parse(_data.icon), int.Parse(_data.head_frame), _data.id);
        }

        if (_data.id == bPlayerData.player_id)
        {
            PlayerName.text = "<color='#14B9E6FF'>" + _data.player_name + " </color>";
        }
        else
        {
            PlayerName.text = _data.player_name;
        }
        PlayerLevel.text = "Lv." + _data.level;
        // The first server whose server_id equals the row's server_id supplies the label; with no
        // match the label keeps its earlier text.
        List<Server> servers = Singleton<ProxyLogin>.Instance.ServerListMsg.server_list;
        for (int i = 0; i < servers.Count; i++)
        {
            if (servers[i].server_id == _data.server_id)
            {
                ServerName.text = servers[i].name;
                break;
            }
        }
        // The server name is hidden in GameType mode and shown in WorldType mode.
        if (Singleton<ProxyLevelRank>.Instance.gameRankType == GameRankType.GameType)
        {
             ServerName.gameObject.SetActive(false);
        }
        else
        {
            ServerName.gameObject.SetActive(true);
        }
    }

    //玩家信息
    public void Invoke_OnPointerClick()
    {
        // Opens the friend info view for this row's numeric id in the Rank social state.
        if (_data != null)
        {
            FriendInfoUI.Instance.Show(int.Parse(_data.id),false,(int)SocialFriendsState.Rank);
        }
    }
}

/// <summary>
/// Its lists live in ProxyLevelRank's dictionaries, which ToggleGame references rather than copies.
/// </summary>
public class DivisionPanel : UISinglePanel
{
    public Image _rankIco;
    public Text _ranktext;
    public Text _myName;
    public Text _myLevel;
    public Text _severName;
    public Image duanwei;
    public Transform itemParents;
    public Toggle GameToggle;
    public Toggle WorldToggle;
    public Image GameIco;
    public Text GameText;
    public Image WorldIco;
    public Text WorldText;
    public Transform AnimationParent;
    public Animator animator;
    public Text _grade;
    public Text StarTxt;
    public Sprite noSelectSprite;
    public Sprite selectSprite;
    public GameObject MyRecordObj;
    private DBPlayerData DBPlayerData;
    private HeadAndFrameItem myheadAndFrame;
    private MSG.SyncCharMsg SyncCharMsg;
    /// <summary>
    /// List given to the scroll view; it is replaced by a list taken from playerDict, so SetData
    /// has to register it again with SetDataProvider each time.
    /// </summary>
    private List<PlayerInfo> playerInfoDatas = new List<PlayerInfo>();


    /// <summary>
    /// These start as empty local dictionaries; ToggleGame swaps them for the ProxyLevelRank
    /// instances, so the request callbacks see the lists the proxy stores.
    /// </summary>
    private Dictionary<int, List<PlayerInfo>> playerDict = new Dictionary<int, List<PlayerInfo>>();
    private Dictionary<int, DateTime> matchTimeDict = new Dictionary<int, DateTime>();
    public DynamicInfinityScrollView DivisionDy;
    /// <summary>
    /// TimeDictkey and CurrentRankIndex both hold the active tab key: 70 for GameType, 77 for
    /// WorldType.
    /// </summary>
    private int TimeDictkey = -1;
    private string uid;
    private int CurrentRankIndex;

    [Header("游戏本服更新时间")]
    public int gameUpdateTime = 10;
    [Header("游戏全服更新时间")]
    public int worldUpdateTime = 1800;
    public override void AddListener()
    {
        base.AddListener();
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();

    }

    public override void Init()
    {
        base.Init();

        DivisionDy.SetDataProvider(playerInfoDatas);
        DivisionDy.ResetUI();
        DBPlayerData = Singleton<ProxyLogin>.Instance.GetDbPlayerData();
        SyncCharMsg = Singleton<ProxyUser>.Instance.SyncCharMsg;
        uid = Singleton<ProxyLogin>.Instance.LoginMsg.uid;
        // Forcing GameToggle on makes ToggleGame run its GameType branch, because the branch is
        // chosen by the toggles' isOn state. That branch either binds the cached list or sends the
        // first request.
        GameToggle.isOn = true;
        AnimationParent.gameObject.SetActive(true);
        ToggleGame(true);
    }
    public override void OnLoad()
    {
        base.OnLoad();

    }
    public void SetData()
    {
        // Hides the object that ToggleGame shows while a list is pending, then rebinds the scroll
        // view to the current playerInfoDatas.
        AnimationParent.gameObject.SetActive(false);
        DivisionDy.SetDataProvider(playerInfoDatas);
        DivisionDy.ResetUI();
        NoRankTip();
        MyselfData();
    }

    public void SyncData()
    {
        Messenger.Broadcast(Define.Rank_Sync_Date_Notify.ToString());
    }
    public void GetData()
    {
        // The request callbacks call this only when their own key is still the current one and
        // its list has been stored.
        playerInfoDatas = playerDict[CurrentRankIndex];//服务器传来的数据
        SetData();
    }

    //切换开关
    public void ToggleGame(bool isGame)
    {

        // Each branch sets the shared mode, picks the key and chooses between a request and the
        // cache; switching the other toggle off keeps both branches from running in one call.
        if (GameToggle.isOn)
        {
            Singleton<ProxyLevelRank>.Instance.gameRankType = GameRankType.GameType;
            Singleton<ProxyLevelRank>.Instance.gameGolryType = GolryType.RankColor;
            CurrentRankIndex = 70;

            AnimationParent.gameObject.SetActive(true);
            WorldToggle.isOn = false;
            playerDict = Singleton<ProxyLevelRank>.Instance.playerDict;
            matchTimeDict = Singleton<ProxyLevelRank>.Instance.rankTimeDict;
            TimeDictkey = 70;
            //首次登陆或数据从创线上超过规定时间,
            if (!matchTimeDict.ContainsKey(TimeDictkey) || ToolUtils.GetTimeStamp(Singleton<ProxyLogin>.Instance.GetServerTime()) - ToolUtils.GetTimeStamp(Singleton<ProxyLevelRank>.Instance.rankTimeDict[TimeDictkey]) > gameUpdateTime || !playerDict.ContainsKey(TimeDictkey))
            {

                // A request is sent when no fetch time is stored for the key, when the stored time
                // is older than gameUpdateTime, or when no list is stored. ContainsKey is tested
                // first, so the rankTimeDict lookup cannot throw. E.g. with gameUpdateTime 10, a
                // list fetched 12 units ago is fetched again. The callback binds only if GameType
                // is still current and its list has arrived, so a late reply after a tab switch is
                // ignored.
                Singleton<ProxyLevelRank>.Instance.GetHonorRankList(() => { if (CurrentRankIndex == 70 && playerDict.ContainsKey(70)) GetData(); }, DBPlayerData.player_id, ((int)SocialFriendsState.Rank).ToString(), uid);
                DivisionDy.ResetUI();
            }
            else
            {
                playerInfoDatas = playerDict[CurrentRankIndex];
                SetData();
            }
            // The selected tab gets selectSprite and white label text, the other one
            // noSelectSprite and the other tint.
            GameIco.sprite = selectSprite;
            WorldIco.sprite = noSelectSprite;
            GameText.text = "<color='#FFFFFFFF'>" + LanguageConfig.Get("A1073") + "</color>";
            WorldText.text = "<color='#4279D6FF'>" + LanguageConfig.Get("A1074") + "</color>";
        }
        if (WorldToggle.isOn)
        {
            Singleton<ProxyLevelRank>.Instance.gameRankType = GameRankType.WorldType;
            Singleton<ProxyLevelRank>.Instance.gameGolryType = GolryType.RankColor;
            // WorldType uses key 77 and the worldUpdateTime limit; otherwise it mirrors the
            // GameType branch.
            CurrentRankIndex = 77;

            AnimationParent.gameObject.SetActive(true);
            GameToggle.isOn = false;
            playerDict = Singleton<ProxyLevelRank>.Instance.playerDict;
            matchTimeDict = Singleton<ProxyLevelRank>.Instance.rankTimeDict;
            TimeDictkey = 77;
            //首次登陆或数据从创线上超过规定时间,
            if (!matchTimeDict.ContainsKey(TimeDictkey) || ToolUtils.GetTimeStamp(Singleton<ProxyLogin>.Instance.GetServerTime()) - ToolUtils.GetTimeStamp(Singleton<ProxyLevelRank>.Instance.rankTimeDict[TimeDictkey]) > worldUpdateTime || !playerDict.ContainsKey(TimeDictkey))
            {

                // The reply binds only if WorldType is still the current tab and key 77 holds a
                // list.
                Singleton<ProxyLevelRank>.Instance.GetWorldHonorRankList(() => { if (CurrentRankIndex == 77 && playerDict.ContainsKey(77)) GetData(); }, DBPlayerData.player_id, ((int)SocialFriendsState.Rank).ToString(), uid);
                DivisionDy.ResetUI();
            }
            else
            {
                playerInfoDatas = playerDict[CurrentRankIndex];
                SetData();
            }
            GameIco.sprite = noSelectSprite;
            WorldIco.sprite = selectSprite;
            GameText.text = "<color='#4279D6FF'>" + LanguageConfig.Get("A1073") + "</color>";
            WorldText.text = "<color='#FFFFFFFF'>" + LanguageConfig.Get("A1074") + "</color>";
        }

    }

    public void MyselfData()
    {
        // Tier, stars, portrait, name and level come from the proxies' sync messages for the local
        // player, not from the ranking list.
        TournamentConfig.tournament rankData = TournamentConfig.FindtournamentById(Singleton<ProxyRank>.Instance.SyncRankMsg.now_rank);

        if (rankData != null)
        {
            string startNum = Singleton<ProxyRank>.Instance.SyncRankMsg.star + "★";

            _grade.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.TournamentConfig, rankData.id));
            StarTxt.text = startNum;
            duanwei.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" + rankData.rankType);
        }
        if (myheadAndFrame == null)
        {
            myheadAndFrame = ToolUtils.CreateItem<HeadAndFrameItem>(itemParents.gameObject, string.Empty);
            myheadAndFrame.transform.localScale = Vector3.one * 0.6f;
        }
        if (myheadAndFrame != null)
        {
            myheadAndFrame.SetData((int)SyncCharMsg.icon, (int)SyncCharMsg.head_frame, DBPlayerData.player_id);
        }

        _myName.text = SyncCharMsg.name;
        _myLevel.text = "Lv." + SyncCharMsg.level;

        // Same GetRank query the rows use, with the local player's id.
        int index = Singleton<ProxyLevelRank>.Instance.GetRank(int.Parse(DBPlayerData.player_id), (int)Singleton<ProxyLevelRank>.Instance.gameGolryType * (int)Singleton<ProxyLevelRank>.Instance.gameRankType, GolryType.None);
        Debug.LogError("rankid: " +index);
        // A position of 0 or below, or above 200, shows the A1172 text; 1 to 3 load the medal icon
        // with suffix index + 1; 4 to 200 show the number.
        if (index<=0||index>200)
        {
            _rankIco.gameObject.SetActive(false);
            _ranktext.gameObject.SetActive(true);
            _ranktext.text = LanguageConfig.Get("A1172");

        }
        else if (0 < index && index <= 3)
        {
            _rankIco.gameObject.SetActive(true);
            _ranktext.gameObject.SetActive(false);
            _rankIco.sprite = NorlaLix.UIPathDefines.GetSpriteByPath(string.Format("Picture/BattleRecord/icon_c(2)_0{0}", index + 1));
        }
        else
        {
            _rankIco.gameObject.SetActive(false);
            _ranktext.gameObject.SetActive(true);
            _ranktext.text = index.ToString();
        }
        // The server name comes from the last server data and, as on the rows, is visible only in
        // WorldType mode.
        _severName.text = Singleton<ProxyLogin>.Instance.GetLastServerData().name;
        _severName.gameObject.SetActive(Singleton<ProxyLevelRank>.Instance.gameRankType == GameRankType.WorldType);
    }

    private void NoRankTip()
    {
        // Expects the owning UI to be a RankUI: an empty list shows its no-rank tip and hides
        // MyRecordObj, and any entries do the reverse.
        RankUI rankUI = _baseUI as RankUI;
        rankUI.ShowNoRankTip(playerInfoDatas.Count <= 0);
        MyRecordObj.SetActive(playerInfoDatas.Count > 0);
    }
}
