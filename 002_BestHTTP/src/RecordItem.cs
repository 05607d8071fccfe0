/*
 * Renders one battle record row. SetData decides which side is the local player, passes that
 * side's fields first to DisPlay, and shows the win or loss badge, the battle type header and the
 * time. DisPlay fills two portraits, names, fighting values and colour pips unpacked from a packed
 * integer, then sets the download label from whether the replay file exists. Invoke_ReqRecord
 * either requests the replay or, if the file is present, starts playback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using NorlaLix;
using System.Linq;

public class RecordItem : UIItemBase<BattleRecord>
{
    public Image TxtImage;
    public Text _rankType;
    public Transform _selfportrait;
    public Text _selfname;
    public Image[] _selfcolor;
    public Image bg;
    public Text SelfFight;
    public Transform _rivalportrait;         //敌方头像
    public Text _rivalname;                  //敌方名称   
    public Image[] _rivalcolor;               //敌方颜色
    public Text RivalFight;
    public Text _timer;
    public Image _vs;

    /// <summary>
    /// Loaded in OnLoad and compared with first_side in SetData, so OnLoad has to run first.
    /// </summary>
    private DBPlayerData dbPlayerData;  //数据db_character
    private bool isFirst;
    private HeadAndFrameItem fsheadFrameItem = null;
    private HeadAndFrameItem esheadFrameItem = null;

    public Text DownloadStateTxt;
    public GameObject CircleObj;

    /// <summary>
    /// Replay file location, persistentDataPath/BattleRecord/record_key, recomputed on each
    /// SetData.
    /// </summary>
    private string _path;
    private BattleRecordDownloadState _downloadState = BattleRecordDownloadState.UnDownload;

    //下载状态
    public enum BattleRecordDownloadState
    {
        UnDownload = 0,
        Downloading,
        Downloaded
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        dbPlayerData = Singleton<ProxyLogin>.Instance.GetDbPlayerData();

        // If the inspector left TxtImage unassigned, it is taken from the Title_bg child, which
        // must then exist.
        if(TxtImage==null)
        {
            TxtImage = transform.Find("Title_bg").GetComponent<Image>();
        }
    }

    public override void SetData(BattleRecord data)
    {
        base.SetData(data);
        _path = Application.persistentDataPath + "/BattleRecord/" + Data.record_key;
        // All colour pips start hidden, so a reused row shows only the ones ShowColorCard turns
        // on.
        for (int i = 0; i < _selfcolor.Length; i++)
        {
            _selfcolor[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < _rivalcolor.Length; i++)
        {
            _rivalcolor[i].gameObject.SetActive(false);
        }
        //设置自己和敌人的参数
        isFirst = dbPlayerData.player_id == data.first_side;
        // When the local player is the second side, the fs and es fields swap places, so DisPlay
        // always receives self first. win_type 1 counts as a win for the first side and 2 for the
        // second.
        if (isFirst)
        {
            DisPlay(data.fs_name, data.fs_cards_colour, data.fs_head, data.fs_head_frame, data.first_side, data.fs_fighting,
                data.es_name, data.es_cards_colour, data.es_head, data.es_head_frame, data.enmy_side, data.es_fighting);
            ShowWin(int.Parse(_data.win_type) == 1);
        }
        else
        {
            DisPlay(data.es_name, data.es_cards_colour, data.es_head, data.es_head_frame, data.enmy_side, data.es_fighting,
               data.fs_name, data.fs_cards_colour, data.fs_head, data.fs_head_frame, data.first_side, data.fs_fighting);
            ShowWin(int.Parse(_data.win_type) == 2);
        }
    }

    private void DisPlay(string selfName, string selfcardsColour, string selfhead, string selfheadFrame,string selfPlayerId, string selfFighting, string rivalName, string rivalcardsColor, string rivalhead, string rivalheadFrame,string rivalPlayerId, string rivalFighting)
    {
        //自己信息
        if (fsheadFrameItem == null)
        {
            fsheadFrameItem = ToolUtils.CreateItem<HeadAndFrameItem>(_selfportrait.gameObject, string.Empty);
            fsheadFrameItem.transform.localScale = Vector3.one * 0.8f;
        }

        if (fsheadFrameItem != null)
        {
            fsheadFrameItem.SetData(int.Parse(selfhead), int.Parse(selfheadFrame), selfPlayerId);
        }

        _selfname.text = selfName;
        SelfFight.text = selfFighting;
        ShowColorCard(int.Parse(selfcardsColour), _selfcolor);

        //对手信息
        if (esheadFrameItem == null)
        {
            esheadFrameItem = ToolUtils.CreateItem<HeadAndFrameItem>(_rivalportrait.gameObject, string.Empty);
            esheadFrameItem.transform.localScale = Vector3.one * 0.8f;
        }

        if (esheadFrameItem != null)
        {
            esheadFrameItem.SetData(int.Parse(rivalhead), int.Parse(rivalheadFrame), rivalPlayerId);
        }
           
        _rivalname.text = rivalName;
        RivalFight.text = rivalFighting;
        ShowColorCard(int.Parse(rivalcardsColor), _rivalcolor);

        UpdateFileState();
    }

    private void ShowWin(bool isWin)
    {
        if (isWin)
        {
           _vs.sprite=ToolUtils.SpriteByLanguage("word_h(5)_1");
        }
        else
        {
            _vs.sprite = ToolUtils.SpriteByLanguage("word_h(5)_2");
        }
     
        //BattleType 比赛头部的文字
        if ((int.Parse(_data.battle_type)) == (int)BattleType.Normal)
        {
         
        }
        else if ((int.Parse(_data.battle_type)) == (int)BattleType.RealTime)
        {
            // Each non-Normal battle type sets a localized header and a matching image; Normal
            // leaves both as they were.
            _rankType.text = LanguageConfig.Get("A1088");
            TxtImage.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_RankRecordUI", "matching_pic_08");
        }
        else if ((int.Parse(_data.battle_type)) == (int)BattleType.Rank)
        {
            _rankType.text = LanguageConfig.Get("A1099");
            TxtImage.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_RankRecordUI", "matching_pic_07");
        }
        else if ((int.Parse(_data.battle_type)) == (int)BattleType.Tournament)
        {
            _rankType.text = LanguageConfig.Get("A1176");
            TxtImage.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_RankRecordUI", "matching_pic_09");
        }
        // Keeps 11 characters of record_time starting at index 5; Substring throws if the string
        // is shorter than 16 characters.
        _timer.text = _data.record_time.Substring(5,11);
    }

    //count服务器传的总颜色数
    private void ShowColorCard(int count,Image[] images)
    {
        // count packs five 5-bit groups. In each group, bits 0-1 give a pip count and bits 2-4 a
        // colour type; type 0 is skipped, and a repeated type keeps its first count. E.g. 201:
        // group 0 is 9, giving type 2 with count 1, and group 1 is 6, giving type 1 with count 2.
        int index = 0;
        Dictionary<int, int> tempDic = new Dictionary<int, int>();
        for (int i = 0; i < 5; i++)
        {
            int num =( count >> (i*5));   //类型乘个数
            int num1 = num & 3;
            int num2 = num & 28;
            int litType = num2 >> 2;
            if ((!tempDic.ContainsKey(litType)) &&(litType!=0))
            {
                tempDic.Add(litType, num1);
            }
        }

        //根据激活优先级排列
        Dictionary<int, int> sortDic = tempDic.OrderBy(o => o.Key).ToDictionary(p => p.Key, o => o.Value);
        // Types 1 to 5 are drawn in ascending order by this loop, so for 201 two icon_color_1 pips
        // come before one icon_color_2. The loop stops once four or more pips are on after a type.
        for (int i = 1; i <= 5; i++)
        {
            if (sortDic.ContainsKey(i))
            {
                for (int j = 0; j < tempDic[i]; j++)
                {
                    images[index].gameObject.SetActive(true);
                    images[index].sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_CardBoard", string.Format("icon_color_{0}", i));
                    index++;
                }
            }
            if (index >= 4)
            {
                break;
            }
        }
    }

    //此方法用于判断是否已经下载了战斗录像
    public void Invoke_ReqRecord()
    {
        if (_data == null)
            return;
        // With no file, the label switches to Downloading and the record is requested; with the
        // file present, playback starts with TournamentUI passed along.
        if (!System.IO.File.Exists(Application.persistentDataPath + "/BattleRecord/" + _data.record_key))
        {
            OnStartDownloadFile();
            Singleton<ProxyBattleRecord>.Instance.GetBattleDataList(_data.record_key,null);
        }
        else
        {
            RENMERIODebuger.LogError("已经下载好 则需要直接进入战斗");
            Singleton<BattlePlaybackManager>.Instance.StartBattlePlayback(_data.record_key, UIType.TournamentUI);
        }
    }

    public void Inovke_ShareFight()
    {
        if (_data == null)
            return;
        // Only a ShareCardsUI result is initialized with this record; the as cast yields null for
        // any other type.
        ShareCardsUI ui = Singleton<UIManager>.Instance.OpenUI(UIType.ShareCardsUI) as ShareCardsUI;
        if (ui != null)
        {
            ui.Init(_data);
        }
    }
    //举报
    public void Invoke_Feedback()
    {
        FeedbackUI.Open(_data);
    }

    public void OnStartDownloadFile()
    {
        // Only this method produces Downloading; UpdateFileState derives the state from file
        // existence alone.
        _downloadState = BattleRecordDownloadState.Downloading;
        _updateFileStateDisplay();
    }

    public void OnDownloadFileOk()
    {
        // Recomputes from the file on disk, so if the file is still missing the label falls back
        // to UnDownload.
        UpdateFileState();
    }

    private void UpdateFileState()
    {
        if (System.IO.File.Exists(_path))
        {
            _downloadState = BattleRecordDownloadState.Downloaded;
        }
        else
        {
            _downloadState = BattleRecordDownloadState.UnDownload;
        }
        _updateFileStateDisplay();
    }

    private void _updateFileStateDisplay()
    {
        if (_downloadState == BattleRecordDownloadState.UnDownload)
        {
            DownloadStateTxt.text = TextUtil.WeiXiaZai;
            CircleObj.gameObject.SetActive(false);
        }
        else if (_downloadState == BattleRecordDownloadState.Downloading)
        {
            DownloadStateTxt.text = TextUtil.XiaZaiZhong;
            CircleObj.gameObject.SetActive(true);
        }
        else if (_downloadState == BattleRecordDownloadState.Downloaded)
        {
            DownloadStateTxt.text = TextUtil.YiXiaZai;
            CircleObj.gameObject.SetActive(false);
        }
    }
}
