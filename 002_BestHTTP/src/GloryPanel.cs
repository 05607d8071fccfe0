/*
 * Drives the glory leaderboard tab. Two mode toggles (game or world) and a set of color toggles
 * pick the board to show, and every change ends in ReqRank. ReqRank publishes the current
 * selection to ProxyLevelRank and builds the board key from the two enums. It then either uses the
 * cached list in ProxyLevelRank.playerDict or asks for a fresh one when the cached time is too
 * old. A fetched or cached list goes through SetData, which rebinds the scroll view, toggles the
 * empty tip and redraws the local player's own record, and the loading indicator is hidden once a
 * list is applied.
 */
using System;
using System.Collections.Generic;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class GloryPanel : UISinglePanel
{
    public Text _rankText;
    public Image _rankImg;
    public Text _myName;
    public Text _myLevel;
    public Text _severName;
    public Text goloryName;
    public Image _cardHonor;
    public Text _pointHonor;
    public Transform _itemParents;
    public DynamicInfinityScrollView gloryDy;
    public Transform LoadingTransform;
    public Toggle GameToggle;
    public Toggle WorldToggle;
    public List<Toggle> colorToggleList;
    public Image GameIco;
    public Text GameText;
    public Image WorldIco;
    public Text WorldText;
    public Sprite noSelectSprite;
    public Sprite selectSprite;

    /// <summary>
    /// SetTextColor recolors each label so that the selected color reads white and the rest use the
    /// highlight tag.
    /// </summary>
    public Text AllText, RedText, WhiteText, GreenText, BlueText, BlackText, MixColorText;

    public GameObject MyRecordObj;

    private HeadAndFrameItem myHeadAndFrameItem;
    /// <summary>
    /// The current color board; Init replaces this Red default with AllColor through ToggleAll.
    /// </summary>
    private GolryType golryType = GolryType.Red;

    private MSG.SyncCharMsg SyncCharMsg;
    private MSG.SyncRankMsg SyncRankMsg;
    private DBPlayerData DBPlayer;
    private List<PlayerInfo> playerDatas = new List<PlayerInfo>();
    /// <summary>
    /// Both dictionaries are swapped for ProxyLevelRank's own instances on each ReqRank, so reads
    /// here see what that singleton stores.
    /// </summary>
    private Dictionary<int, DateTime> rankTime = new Dictionary<int, DateTime>();
    private Dictionary<int, List<PlayerInfo>> playerDict = new Dictionary<int, List<PlayerInfo>>();
    /// <summary>
    /// The maximum age of a cached game-mode board, in the units ToolUtils.GetTimeStamp returns,
    /// before ReqRank fetches again.
    /// </summary>
    [Header("游戏本服更新时间")]
    public int gameUpdateTime = 10;
    /// <summary>
    /// The same age limit for world-mode boards.
    /// </summary>
    [Header("游戏全服更新时间")]
    public int worldUpdateTime = 1800;
    private GameRankType gameRankType = GameRankType.GameType;
    /// <summary>
    /// The key of the board currently selected; request callbacks compare against it to drop
    /// answers for an older selection.
    /// </summary>
    private int rankTimekey;
    private int reqrank_type;
    /// <summary>
    /// Binds the scroll view to the empty list first. It then sets the default toggle states and
    /// requests the all-color board through ToggleAll(true).
    /// </summary>
    public override void Init()
    {
        base.Init();
        gloryDy.SetDataProvider(playerDatas);
        gloryDy.ResetUI();
        LoadingTransform.gameObject.SetActive(true);
        SyncCharMsg = Singleton<ProxyUser>.Instance.SyncCharMsg;
        SyncRankMsg = Singleton<ProxyRank>.Instance.SyncRankMsg;
        DBPlayer = Singleton<ProxyLogin>.Instance.GetDbPlayerData();
        // Setting isOn fires a toggle's onValueChanged when the value changes, so any handlers
        // bound to these toggles may run here as well.
        DealToggle();
        ToggleAll(true);
    }
    void MyData()
    {
        // Created once under _itemParents and reused on every later redraw.
        if (myHeadAndFrameItem == null)
        {
            myHeadAndFrameItem = ToolUtils.CreateItem<HeadAndFrameItem>(_itemParents.gameObject, string.Empty);
            myHeadAndFrameItem.transform.localScale = Vector3.one * 0.6f;
        }
        if (myHeadAndFrameItem != null)
        {
            myHeadAndFrameItem.SetData(SyncCharMsg.icon, SyncCharMsg.head_frame, DBPlayer.player_id);
        }
        _myName.text = SyncCharMsg.name;
        _myLevel.text = "<color='#14B9E6FF'>Lv."+SyncCharMsg.level+"</color>";
        _severName.text= Singleton<ProxyLogin>.Instance.GetLastServerData().name;
        // Reads the rank type held by ProxyLevelRank, which ReqRank set from this panel's field.
        _severName.gameObject.SetActive(Singleton<ProxyLevelRank>.Instance.gameRankType == GameRankType.WorldType);
        // Passes false, where the grid rows pass true. The key uses this panel's own fields, so it
        // matches rankTimekey.
        int rank = Singleton<ProxyLevelRank>.Instance.GetRank(int.Parse(DBPlayer.player_id), (int)golryType * (int)gameRankType, golryType,false);
        // Ranks of 0 or below, or above 200, count as unranked and show the A1172 text. Ranks 1 to
        // 3 show a badge image (rank 1 loads icon_c(2)_02), and any other rank shows its number.
        if (rank <= 0 || 200 < rank)
        {
            MyInterfaceUI(false);
            _rankText.text = LanguageConfig.Get("A1172");
        }else if(0 < rank && rank <= 3)
        {
            MyInterfaceUI(true);
            _rankImg.sprite = UIPathDefines.GetSpriteByPath(string.Format("Picture/BattleRecord/icon_c(2)_0{0}", rank+1));
            
        }else
        {
            MyInterfaceUI(false);
            _rankText.text = rank + string.Empty;
        }
        // The honor array is indexed by the GetGlory value minus one, so that value must be at
        // least 1; a value of 1 reads element 0.
        _pointHonor.text = SyncRankMsg.use_cards_honor[(int)ToolUtils.GetGlory(golryType)-1] + string.Empty;
        goloryName.text = ToolUtils.GetGloryName(SyncRankMsg.use_cards_honor[(int)ToolUtils.GetGlory(golryType) - 1], (int)ToolUtils.GetGlory(golryType));
        _cardHonor.sprite = UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" + SpritePath(ToolUtils.GetGlory(golryType)));

    }
    /// <summary>
    /// true shows the badge image and false shows the rank text; exactly one of the two is visible.
    /// </summary>
    void MyInterfaceUI(bool isShow)
    {
        _rankImg.gameObject.SetActive(isShow);
        _rankText.gameObject.SetActive(!isShow);
    }

    /// <summary>
    /// The scroll view is rebound each time because ReqRank and GetData replace playerDatas with
    /// the cached list object instead of filling the old one.
    /// </summary>
    void SetData()
    {
        gloryDy.SetDataProvider(playerDatas);
        gloryDy.ResetUI();
        NoRankTip();
        MyData();
    }


    void DealToggle()
    {

        GameToggle.isOn = true;
        WorldToggle.isOn = false;

        // Only the first color toggle starts on; the rest are cleared.
        for (int i = 0; i < colorToggleList.Count; i++)
        {
            if (i == 0)
            {
                Debug.LogError(colorToggleList[i].name + "   colorToggleList: " + colorToggleList.Count);
                colorToggleList[i].isOn = true;
            }
            else
            {
                colorToggleList[i].isOn = false;
            }
        }
    }
    /// <summary>
    /// Broadcasts the notify that GloryGridItem listens for, so every loaded row reruns its own
    /// rank and detail lookup.
    /// </summary>
    public void SyncData()
    {
        Messenger.Broadcast(Define.Rank_Sync_Date_Notify.ToString());
    }
    /// <summary>
    /// Each color handler acts only on the switch-on call, so the off call from the toggle being
    /// left does not send a second request.
    /// </summary>
    public void ToggleAll(bool isAll)
    {
        if (isAll)
        {
            LoadingTransform.gameObject.SetActive(true);
            golryType = GolryType.AllColor;
            SetTextColor(golryType);
            ReqRank();
        }
    } 
    public void ToggleRed(bool isRed)
    {
        if (isRed)
        {
            LoadingTransform.gameObject.SetActive(true);
            golryType = GolryType.Red;
            SetTextColor(golryType);
            ReqRank();
        }
    }
    public void ToggleWhite(bool isWhite)
    {
        if (isWhite)
        {
            LoadingTransform.gameObject.SetActive(true);
            golryType = GolryType.White;
            SetTextColor(golryType);
            ReqRank();
        }
        
    }
    public void ToggleGreen(bool isGreen)
    {
        if (isGreen)
        {
            LoadingTransform.gameObject.SetActive(true);
            golryType = GolryType.Green;
            SetTextColor(golryType);
            ReqRank();
        }
    }
    public void ToggleBlue(bool isBlue)
    {
        if (isBlue)
        {
            LoadingTransform.gameObject.SetActive(true);
            golryType = GolryType.Blue;
            SetTextColor(golryType);
            ReqRank();
        }
     
    }
    public void ToggleBlack(bool isBlack)
    {
        if (isBlack)
        {
            LoadingTransform.gameObject.SetActive(true);
            golryType = GolryType.Black;
            SetTextColor(golryType);
            ReqRank();
        }

    }
    public void ToggleMixtureColor(bool isMixture)
    {
        if (isMixture)
        {
            LoadingTransform.gameObject.SetActive(true);
            golryType = GolryType.MixtureColor;
            SetTextColor(golryType);
            ReqRank();
        }
    }
    /// <summary>
    /// Reads both toggles instead of the argument. If World is on, its block runs last and decides
    /// the final mode, and each matching block sends its own request.
    /// </summary>
    public void ToggleGame(bool isGame)
    {
        if (GameToggle.isOn)
        {
            gameRankType = GameRankType.GameType;
            SetGameRankeType(gameRankType);
        }
        if (WorldToggle.isOn)
        {
            gameRankType = GameRankType.WorldType;
            SetGameRankeType(gameRankType);
        }
    }

    /// <summary>
    /// Unlike the row version, unlisted types such as AllColor give an empty name, so the sprite
    /// path ends at the folder.
    /// </summary>
    string SpritePath(GolryType golryType)
    {
        string spritePath = string.Empty;
        switch (golryType)
        {
            case GolryType.Red:
                spritePath = "matching_icon_10";
                break;
            case GolryType.White:
                spritePath = "matching_icon_01";
                break;
            case GolryType.Green:
                spritePath = "matching_icon_04";
                break;
            case GolryType.Blue:
                spritePath = "matching_icon_03";
                break;
            case GolryType.Black:
                spritePath = "matching_icon_09";
                break;
            case GolryType.MixtureColor:
                spritePath = "matching_icon_08";
                break;
            default:
                break;
        }
        return spritePath;

    }

    /// <summary>
    /// Resets every label to the highlight tag, then paints only the selected one white. A type
    /// with no label logs an error and leaves every label highlighted.
    /// </summary>
    void SetTextColor(GolryType _golryType)
    {
        RedText.text = "<color='#14B9E6FF'>" + LanguageConfig.Get("A1075") + "</color>";
        WhiteText.text = "<color='#14B9E6FF'>" + LanguageConfig.Get("A1076") + "</color>";
        GreenText.text = "<color='#14B9E6FF'>" + LanguageConfig.Get("A1077") + "</color>";
        BlueText.text = "<color='#14B9E6FF'>" + LanguageConfig.Get("A1078") + "</color>";
        BlackText.text = "<color='#14B9E6FF'>" + LanguageConfig.Get("A1079") + "</color>";
        MixColorText.text = "<color='#14B9E6FF'>" + LanguageConfig.Get("A1080") + "</color>";
        AllText.text = "<color='#14B9E6FF'>" + LanguageConfig.Get("A1468") + "</color>";

        if (_golryType == GolryType.Red)
        {
            RedText.text = "<color=white>" + LanguageConfig.Get("A1075") + "</color>";
        }
        else if (_golryType == GolryType.White)
        {
            WhiteText.text = "<color=white>" + LanguageConfig.Get("A1076") + "</color>";
        }
        else if (_golryType == GolryType.Green)
        {
            GreenText.text = "<color=white>" + LanguageConfig.Get("A1077") + "</color>";
        }
        else if (_golryType == GolryType.Blue)
        {
            BlueText.text = "<color=white>" + LanguageConfig.Get("A1078") + "</color>";
        }
        else if (_golryType == GolryType.Black)
        {
            BlackText.text = "<color=white>" + LanguageConfig.Get("A1079") + "</color>";
        }
        else if (_golryType == GolryType.MixtureColor)
        {
            MixColorText.text = "<color=white>" + LanguageConfig.Get("A1080") + "</color>";
        }
        else if (_golryType == GolryType.AllColor)
        {
            AllText.text = "<color=white>" + LanguageConfig.Get("A1468") + "</color>";
        }
        else
        {
            RENMERIODebuger.LogError("找不到这个类型 _golryType: " + _golryType);
        }
    }
    /// <summary>
    /// Shows loading, swaps the selected and unselected sprites and label colors between the two
    /// tabs, then requests the board for the new mode.
    /// </summary>
    void SetGameRankeType(GameRankType _gameRankType)
    {
        LoadingTransform.gameObject.SetActive(true);
        GameIco.sprite= _gameRankType == GameRankType.GameType ? selectSprite : noSelectSprite;
        WorldIco.sprite = _gameRankType == GameRankType.GameType ? noSelectSprite : selectSprite;
        if (_gameRankType==GameRankType.GameType)
        {
           GameText.text = "<color='#FFFFFFFF'>" + LanguageConfig.Get("A1073") + "</color>";
           WorldText.text = "<color='#4279D6FF'>" + LanguageConfig.Get("A1074") + "</color>";
        }else
        {
           GameText.text = "<color='#4279D6FF'>" + LanguageConfig.Get("A1073") + "</color>";
           WorldText.text = "<color='#FFFFFFFF'>" + LanguageConfig.Get("A1074") + "</color>";
        }
        ReqRank();
    }
    /// <summary>
    /// Called only from the request callback, after that callback has confirmed the key is present
    /// in playerDict.
    /// </summary>
    void GetData()
    {
        LoadingTransform.gameObject.SetActive(false);
        playerDatas = playerDict[rankTimekey];
        SetData();
    }
    public void ReqRank()
    {
        // Both dictionaries are the singleton's own, so entries it writes when a response arrives
        // are visible here.
        rankTime = Singleton<ProxyLevelRank>.Instance.rankTimeDict;
        playerDict = Singleton<ProxyLevelRank>.Instance.playerDict;//字典数据
        // Published so that grid rows and MyData compute the same board key.
        Singleton<ProxyLevelRank>.Instance.gameRankType = gameRankType;
        Singleton<ProxyLevelRank>.Instance.gameGolryType = golryType;
        // The board key is the product of the two enum values; the popularity board uses 100
        // directly.
        rankTimekey =(int)gameRankType * (int)golryType;//字典key
        if (gameRankType == GameRankType.GameType)
        {
            reqrank_type = (int)golryType;
            // Fetches when no timestamp is stored, when the list is missing, or when the cached
            // time is older than gameUpdateTime. With a stored stamp of 1000, a server stamp of
            // 1011 gives 11 > 10 and refetches, while 1010 reuses the cache.
            if (!rankTime.ContainsKey(rankTimekey) || ToolUtils.GetTimeStamp(Singleton<ProxyLogin>.Instance.GetServerTime()) - ToolUtils.GetTimeStamp(rankTime[rankTimekey]) > gameUpdateTime|| !playerDict.ContainsKey(rankTimekey))
            {
                LoadingTransform.gameObject.SetActive(true);
                // The key is captured so the callback applies the response only if the selection
                // is unchanged and the list has arrived; a late answer for another board is
                // dropped.
                int reqKey = rankTimekey;
                Singleton<ProxyLevelRank>.Instance.GetHonorRankList(() => { if (reqKey == rankTimekey && playerDict.ContainsKey(reqKey)) GetData(); }, DBPlayer.player_id, reqrank_type.ToString(), Singleton<ProxyLogin>.Instance.LoginMsg.uid);
            }
            else
            {
                LoadingTransform.gameObject.SetActive(false);
                playerDatas = playerDict[rankTimekey];
                SetData();
            }
        }
        else if (gameRankType == GameRankType.WorldType)
        {
            reqrank_type = (int)golryType;
            // Same rule as the game branch, with worldUpdateTime as the limit.
            if (!rankTime.ContainsKey(rankTimekey) || ToolUtils.GetTimeStamp(Singleton<ProxyLogin>.Instance.GetServerTime()) - ToolUtils.GetTimeStamp(rankTime[rankTimekey]) > worldUpdateTime|| !playerDict.ContainsKey(rankTimekey))
            {
                LoadingTransform.gameObject.SetActive(true);
                int reqKey = rankTimekey;
                Singleton<ProxyLevelRank>.Instance.GetWorldHonorRankList(() => { if (reqKey == rankTimekey && playerDict.ContainsKey(reqKey)) GetData(); }, DBPlayer.player_id, reqrank_type.ToString(), Singleton<ProxyLogin>.Instance.LoginMsg.uid);
            }
            else
            {
                LoadingTransform.gameObject.SetActive(false);
                playerDatas = playerDict[rankTimekey];
                SetData();
            }
        }
    }

    void NoRankTip()
    {
        // _baseUI must be a RankUI. The tip shows for an empty list, and the local record is
        // hidden along with it.
        RankUI panel = _baseUI as RankUI;
        panel.ShowNoRankTip(playerDatas.Count <= 0);
        MyRecordObj.SetActive(playerDatas.Count > 0);
    }

}
