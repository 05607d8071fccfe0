/*
 * Drives the screens for a weekly boss trial: the day's boss carousel, each boss card with its
 * ranking and reward milestones, a reference book of all bosses, a reward list and the post-battle
 * result. The current weekday comes from server time shifted back five hours, so the day turns
 * over at 05:00 server time. ProxyTrial supplies the bosses for that day, the per-boss progress
 * records and the Trial milestone list built from a config entry. Milestone boxes read a
 * claimed-bit mask and the progress value to choose between in progress, claimable and claimed,
 * and a claim sends a request to the game server. Refresh messages sent through Messenger make
 * open cards, boxes and screens read ProxyTrial again.
 */
using MSG;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One reward milestone: award string, boss type, threshold value, a one-based Index that picks
/// both the box icon and the claimed bit, and the trial Id used to look up server progress.
/// </summary>
public class Trial
{
    public string itemModels;
    /// <summary>
    /// Compared with 2 elsewhere to choose round wording instead of combat wording.
    /// </summary>
    public int boosType;
    public int value;
    public int Index;
    public int Id;

    public Trial(string itemModels, int bossType, int value, int Index, int Id)
    {
        this.itemModels = itemModels;
        this.boosType = bossType;
        this.value = value;
        this.Index = Index;
        this.Id = Id;
    }

    public TrialConfig.trial Config { get; private set; }
}


internal class TrialAwardUI : BaseUI
{
    public DynamicInfinityScrollView InfinityScrollView;
    public GameObject ItemParent;
    private KnapsackItem[] _knapItems;

    /// <summary>
    /// Opens the reward list for one trial config; the rows come from ProxyTrial.getCurrentReward.
    /// </summary>
    public static void Create(TrialConfig.trial data)
    {
        BaseUI ui = Singleton<UIManager>.Instance.OpenUI(UIType.TrialAwardUI);
        (ui as TrialAwardUI).SetData(data);


    }

    public override void OnLoad()
    {
        base.OnLoad();

    }

    private void SetData(TrialConfig.trial data)
    {

        List<Trial> CurTrialbeand = Singleton<ProxyTrial>.Instance.getCurrentReward(data);

        InfinityScrollView.SetDataProvider(CurTrialbeand);
        InfinityScrollView.ResetUI();

    }

}





/// <summary>
/// Book page for one boss, showing its name, its open weekdays and a 3D model placed under par.
/// </summary>
public class TrialBookItem : UIItemBase<TrialConfig.trial>
{
    [SerializeField] private Image Pic;
    [SerializeField] private Text BossName;
    public Image Icon;
    public Text week;
    private TrialConfig.trial _data;
    public Transform par;
    private GameObject _bossModel;
    public override void SetData(TrialConfig.trial data)
    {
        base.SetData(data);
        _data = data;
        int monstergroupid = data.stage_id;
        // Removing the handler before adding it keeps exactly one click handler when a pooled item
        // receives SetData again.
        EventTriggerListener.Get(Icon.gameObject).onClick -= Invoke_Click;
        EventTriggerListener.Get(Icon.gameObject).onClick += Invoke_Click;
        BattleStageConfig.battlestage config = BattleStageConfig.FindbattlestageById(monstergroupid ,false);
        if (config != null)
        {
            BossName.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.BattleStageConfig, config.id));
        }
        //截取
        string[] str = data.week.Split(new string[] { "~" }, StringSplitOptions.RemoveEmptyEntries);
        // week holds day numbers joined by ~. Each is parsed with int.Parse, turned into text by
        // numtoString and joined with 、 between a prefix and a suffix, so 1~3 gives prefix, day 1,
        // 、, day 3, suffix. A non-numeric part makes int.Parse throw.
        week.text = TextUtil.TrialWeek;
        for (int i = 0; i < str.Length; i++)
        {
            if (i>0)
            {
                week.text += "、";
            }
            week.text += Singleton<ProxyTrial>.Instance.numtoString(int.Parse(str[i]));
        }
        week.text += TextUtil.TrialBossOpen;

        GameObject bossmodel = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject(string.Format("Prefabs/Character/{0}", data.boss_model), true);

        // The previous model is destroyed before a new one is made, so a reused item holds one
        // model at a time.
        if (_bossModel != null)
        {
            GameObject.Destroy(_bossModel);
        }
        GameObject go = GameObject.Instantiate(bossmodel);
        _bossModel = go;
        ToolUtils.SetParentAndReset(go.transform, par.transform);

        // Fixed pose under par: scaled 180 times, turned 180 degrees about Y, lowered 180 units,
        // then moved to the UI_Model layer.
        go.transform.localScale = new Vector3(180, 180, 180);
        go.transform.localRotation = Quaternion.Euler(0, 180, 0);
        go.transform.localPosition = new Vector3(0, -180, 0);
        ToolUtils.SetLayer(go, LayerMask.NameToLayer("UI_Model"));

    }


    /// <summary>
    /// Clicking the boss icon opens this boss's reward list.
    /// </summary>
    void Invoke_Click(GameObject go)
    {
        TrialAwardUI.Create(_data);
    }
}
internal class TrialBookUI : BaseUI
{
    [SerializeField] private UIScrollFlow ScrollFlow;
    List<TrialConfig.trial> _listdata;
    public override void OnLoad()
    {
        base.OnLoad();
    }
    /// <summary>
    /// The book lists every trial config, not just the bosses open today.
    /// </summary>
    public override void Init()
    {
        base.Init();
        _listdata = TrialConfig.GetDict().Values.ToList();
        UpdateUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        ScrollFlow.SetData(_listdata);
    }

    public override void Close(Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
    }
}
/// <summary>
/// One reward milestone box. Its state is recomputed from ProxyTrial each time the trial reward
/// refresh message arrives.
/// </summary>
public class TrialBoxItem : UIItemBase<Trial>
{
    public Text Value;
    public Image Icon;
    public Image FinishIcon;

    [Header("可领取时显示")] public GameObject LightObj;
    [Header("完成时显示")] public GameObject FinishObj;


    private Trial _Trial_data;

    /// <summary>
    /// Set by State and read by the click handler to choose between sending a claim and showing
    /// details.
    /// </summary>
    private TrialStatus _status;
    private int _State;
    protected override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_UI.MSG_UI_REFRESH_TRIAL_REWARD.ToString(), State);
    }
    protected override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_UI.MSG_UI_REFRESH_TRIAL_REWARD.ToString(), State);
    }
    public override void SetData(Trial data)
    {
        EventTriggerListener.Get(Icon.gameObject).onClick -= Invoke_Click;
        EventTriggerListener.Get(Icon.gameObject).onClick += Invoke_Click;
        base.SetData(data);
        _Trial_data = data;
        // boosType 2 uses round wording; any other value uses combat wording, and both are
        // formatted with the threshold value.
        string s = TextUtil.TrialBattleCombat;
        if (data.boosType == 2)
        {
            s = TextUtil.TrialBattleRound;
        }
        Value.text = string.Format(s, data.value);

        string iconName = string.Format("icon_box_0{0}",data.Index);
        Icon.sprite = UIPathDefines.GetSpriteByPath("Atlas_Prop", iconName);
        Icon.gameObject.SetActive(true);
        UpdateUI();
    }
    /// <summary>
    /// Both overlays are hidden before State runs, so a box with no ProxyTrial record stays plain.
    /// </summary>
    public void UpdateUI()
    {
        FinishObj.SetActive(false);
        LightObj.SetActive(false);


        State();
    }
    void Invoke_Click(GameObject go)
    {
        // Boxes without rewards ignore clicks.
        if (string.IsNullOrEmpty(_Trial_data.itemModels))
        {
            return;
        }
        if (_status == TrialStatus.Reward)
        {
            // The claim request carries the trial Id followed by the box Index; the box itself
            // changes only when State next runs.
            MSG.msg_IntValues msg = new MSG.msg_IntValues();
            msg._value.Add(_Trial_data.Id);
            msg._value.Add(_Trial_data.Index);
            Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_TRIAL_REWAED_REQ, msg, GameSocketType.GameServer);

        }
        else
        {
            // A box that is still in progress or already claimed shows a popup listing its
            // rewards, titled with the box's threshold text.
            List<ItemModel> models = ToolUtils.GetItemModels(_Trial_data.itemModels);
            string str = string.Format(TextUtil.TrialAward, Value.text);
            RewardDetailUI.Create(models, TextUtil.RewardDetail, str);
        }
    }
    /// <summary>
    /// Checks the claimed bit first, then progress against the threshold. Index 2 tests mask 2:
    /// with trial_reward 3 that box is claimed, and with trial_reward 1 it becomes claimable once
    /// trial_progress reaches value. With no record, nothing changes.
    /// </summary>
    private void State()
    {
        MSG.msg_TrialData data = Singleton<ProxyTrial>.Instance.GetCurMsgTrial(_Trial_data.Id);
        if (data != null)
        {
            int i = data.trial_reward & (1 << (_Trial_data.Index - 1));
            if (i != 0)
            {
                //完成
                FinishObj.SetActive(true);
                LightObj.SetActive(false);
                Icon.gameObject.SetActive(false);
                _status = TrialStatus.Over;
            }
            else
            {
                if (data.trial_progress < _Trial_data.value)
                {
                    //进行中
                    FinishObj.SetActive(false);
                    LightObj.SetActive(false);
                    Icon.gameObject.SetActive(true);
                    _status = TrialStatus.Doing;
                }
                else
                {
                    //可领取
                    FinishObj.SetActive(false);
                    LightObj.SetActive(true);
                    Icon.gameObject.SetActive(true);
                    _status = TrialStatus.Reward;
                }
            }
        }
    }
}
/// <summary>
/// Boss card for one of the day's trials: boss text and background, open days, milestone boxes, a
/// progress bar, a top-three ranking and the battle button.
/// </summary>
public class TrialItem : UIItemBase<TrialConfig.trial>
{
    public DynamicInfinityScrollView MainTaskSV;

    [SerializeField] private Text Title;
    [SerializeField] private Text LeaveTime;
    [SerializeField] private Text BossDes;
    [SerializeField] private Text FindTime;
    [SerializeField] private Text Result;
    [SerializeField] private Image progressbar;

    private TrialConfig.trial _data;
    /// <summary>
    /// Keeps the Messenger handlers from being registered twice, or removed when they are not
    /// registered.
    /// </summary>
    private bool _addListener = false;
    /// <summary>
    /// Stage id recorded by Invoke_Battle; _selectCardGroup acts only when it matches this card's
    /// stage.
    /// </summary>
    private int _stage_log;

    public Image[] StageImgs;

    public GameObject RankParent;



    private TrialRankItem[] _Ranklist;

    public float MaxLength = 547f;

    public enum CriteriaType
    {
        HURT = 1,
        ROUND = 2,
    }

    protected override void AddListener()
    {
        base.AddListener();
        if (_addListener)
        {
            return;
        }

        Messenger.AddListener<uint>(MSG_CARD.MSG_CARD_GROUP_EQUIP.ToString(), _selectCardGroup);
        Messenger.AddListener(MSG_UI.MSG_UI_REFRESH_TRIAL_REWARD.ToString(), UpdateProgress);

        _addListener = true;
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();
        if (!_addListener)
        {
            return;
        }
        Messenger.RemoveListener<uint>(MSG_CARD.MSG_CARD_GROUP_EQUIP.ToString(), _selectCardGroup);
        Messenger.RemoveListener(MSG_UI.MSG_UI_REFRESH_TRIAL_REWARD.ToString(), UpdateProgress);

        _addListener = false;
    }

    public override void SetData(TrialConfig.trial data)
    {
        base.SetData(data);
        _data = data;
       
        // stage_id serves as the BattleStageConfig id, as the key of the ranking request and as
        // the key of the progress record. The ranking request is sent first, and UpdateRanklist
        // runs as its callback.
        int monstergroupid = data.stage_id;

        //构造一个排行榜界面。

        Singleton<ProxyTrial>.Instance.httpTrialSend(UpdateRanklist, monstergroupid.ToString());

        BattleStageConfig.battlestage config = BattleStageConfig.FindbattlestageById(monstergroupid , false);
        if (config != null)
        {
            BossDes.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.BattleStageConfig, monstergroupid, true));
        }
        if (Title)
        {

            Title.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.BattleStageConfig, monstergroupid));
        }
        foreach (var item in StageImgs)
        {
            // Every stage image gets the same background, picked by the trial's config id rather
            // than its stage id.
            item.sprite = UIPathDefines.GetSpriteByPath("Picture/BG/boss_bg_" + _data.id);
        }



        //截取
        string[] str = data.week.Split(new string[] { "~" }, StringSplitOptions.RemoveEmptyEntries);
        // Uses the same day-list format as the book page, without the trailing suffix.
        FindTime.text = TextUtil.TrialWeek;
        for (int i = 0; i < str.Length; i++)
        {
            if (i > 0)
            {
                FindTime.text += "、";
            }
            FindTime.text += Singleton<ProxyTrial>.Instance.numtoString(int.Parse(str[i]));
        }

        List<Trial> CurTrialbeand = Singleton<ProxyTrial>.Instance.getCurrentReward(data);

        MainTaskSV.SetDataProvider(CurTrialbeand);




        // boss_type 2 switches the daily result text to TrialDayCombat; other types use
        // TrialDayRound.
        string s = TextUtil.TrialDayRound;
        if (data.boss_type == 2)
        {
            s = TextUtil.TrialDayCombat;
        }
        int finish_count = 0;
        MSG.msg_TrialData data1 = Singleton<ProxyTrial>.Instance.GetCurMsgTrial(monstergroupid);
        // With no server record, the count and the bar show zero and UpdateProgress is skipped.
        if (data1 == null)
        {
            finish_count = 0;
            progressbar.fillAmount = 0;
            Result.text = string.Format(s, finish_count);
            return;
        }
        finish_count = data1.trial_progress;
        Result.text = string.Format(s, finish_count);
        UpdateProgress();
    }


    /// <summary>
    /// Card-group selection is broadcast to every listening card, so _stage_log limits it to the
    /// card whose battle button opened the selector.
    /// </summary>
    void _selectCardGroup(uint _groupID)
    {
        if (_stage_log != _data.stage_id)
        {
            return;
        }


        DateTime dt = Singleton<ProxyLogin>.Instance.GetServerTime();
        // Shifting back five hours makes the trial day start at 05:00 server time: Tuesday 03:00
        // counts as Monday, giving DayOfWeek 1, with Sunday as 0.
        DateTime dtt = dt.AddHours(-5);

        int i = Convert.ToInt32(dtt.DayOfWeek);
        bool isToday = Singleton<ProxyTrial>.Instance.getCurrentBossIsToday(i, _data.stage_id);
        if (isToday)
        {

            // The battle request carries the stage and the chosen card group, and the stage id is
            // then stored in ProxyTrial.
            Singleton<ProxyTrial>.Instance.MSG_TRIAL_BATTLE_REQ((uint)_data.stage_id, _groupID);
            Singleton<ProxyTrial>.Instance.SetStageid(_data.stage_id);
        }
        else
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TrialBossIsNull);
        }
    }

    /// <summary>
    /// Maps trial_progress onto the bar piece by piece. Progress up to award_need_1 fills 0 to
    /// progress1, each later span between two needs fills between the matching progress marks, and
    /// anything above award_need_4 fills the bar. The needs are expected to increase.
    /// </summary>
    private void UpdateProgress()
    {
        MSG.msg_TrialData data = Singleton<ProxyTrial>.Instance.GetCurMsgTrial(_data.stage_id);
        if (data == null) return;
        if (data.trial_progress <= _data.award_need_1)
        {
            computeProgress(data.trial_progress, 0, _data.progress1, 0, _data.award_need_1);
        }
        else if (data.trial_progress > _data.award_need_1 && data.trial_progress <= _data.award_need_2)
        {
            computeProgress(data.trial_progress, _data.progress1, _data.progress2, _data.award_need_1, _data.award_need_2);
        }
        else if (data.trial_progress > _data.award_need_2 && data.trial_progress <= _data.award_need_3)
        {
            computeProgress(data.trial_progress, _data.progress2, _data.progress3, _data.award_need_2, _data.award_need_3);
        }
        else if (data.trial_progress > _data.award_need_3 && data.trial_progress <= _data.award_need_4)
        {
            computeProgress(data.trial_progress, _data.progress3, _data.progress4, _data.award_need_3, _data.award_need_4);
        }
        else
        {
            progressbar.fillAmount = 1;
            return;
        }
    }


    /// <summary>
    /// 更新排行榜
    /// </summary>
    private void UpdateRanklist()
    {
        // Without the true flag, only active rank rows are found.
        _Ranklist = RankParent.GetComponentsInChildren<TrialRankItem>();

        // Three rows are created only when the parent has none.
        if (_Ranklist == null || _Ranklist.Length <= 0)
        {
            //按效果配置预置体个数，仅够装下数据，不用多余的
            for (int i = 0; i < 3; i++)
            {
                ToolUtils.CreateItem<TrialRankItem>(RankParent, "TrialRankItem");
            }
            _Ranklist = RankParent.GetComponentsInChildren<TrialRankItem>();
        }

        List<TrialInfos> data = Singleton<ProxyTrial>.Instance.getTrialInfos;
        int length = _Ranklist.Length;
        // Rows past the end of the ranking list get null and show their empty state; entries past
        // the row count are not shown.
        for (int i = 0; i < length; i++)
        {
            bool active = i < data.Count;
            if (!active)
            {
                _Ranklist[i].SetData(i, _data, null);
                continue;
            }
            else
            {
                _Ranklist[i].SetData(i, _data, data[i]);//显示数据
            }
        }
    }


    /// <summary>
    /// Records this card's stage before the card-group selector opens, so only this card's battle
    /// logic answers the equip message.
    /// </summary>
    public void Invoke_Battle()
    {

        UIManager.Instance.OpenUI(UIType.CardGroupSelectUI);
        _stage_log = _data.stage_id;
    }

    /// <summary>
    /// Linear interpolation through (need1, progress1) and (need2, progress2). With progress 0.25
    /// to 0.5 over needs 100 to 300, unit is 0.00125 and the offset is 0.5 − 300 × 0.00125 = 0.125,
    /// so progress 200 gives 0.375. need1 and need2 must differ, as their difference is the
    /// divisor.
    /// </summary>
    void computeProgress(float trialprogress, float progress1, float progress2, int need1, int nedd2)
    {
        float progress = progress2 - progress1;//加载百分比
        int value = nedd2 - need1;//伤害区间
        float unit = progress / value;//每点伤害的百分比
        float progress3 = progress2 - nedd2 * unit;
        float p = trialprogress * unit + progress3;
        progressbar.fillAmount = p;
    }
}
public class TrialRankItem : UIItemBase<TrialInfos>
{

    public GameObject NoneData;
    public GameObject haveData;
    public Text rankIndex;
    public Text playerName;
    public Text ResultValue;

    public Transform HeadFrameParent;
    private HeadAndFrameItem _headFrame;



    /// <summary>
    /// Index is zero-based and shown as rank Index + 1; null data leaves the empty-state object
    /// shown.
    /// </summary>
    public void SetData(int Index, TrialConfig.trial trial, TrialInfos data = null)
    {
        base.SetData(data);
        NoneData.SetActive(true);
        haveData.SetActive(false);
        if (data != null)
        {

            // The head frame is created once and reused. icon and head_frame arrive as strings and
            // go through int.Parse, which throws on non-numeric text.
            if (_headFrame == null)
            {
                _headFrame = ToolUtils.CreateItem<HeadAndFrameItem>(HeadFrameParent.gameObject);
            }

            if (_headFrame != null)
            {
                _headFrame.SetData(int.Parse(data.icon), int.Parse(data.head_frame), data.id);
            }
            NoneData.SetActive(false);
            haveData.SetActive(true);
            if (rankIndex)
            {
                rankIndex.text = (Index + 1).ToString();
            }
            if (playerName)
            {
                playerName.text = data.player_name;
            }
            string s = TextUtil.TrialBattleCombat;
            if (trial.boss_type == 2)
            {
                s = TextUtil.TrialBattleRound;
            }
            ResultValue.text = string.Format(s, data.progress);
        }

    }
}


/// <summary>
/// Battle result screen for a trial: win or lose title, the player's figure, and this run's result
/// next to the stored progress.
/// </summary>
public class TrialResultUI : BaseUI
{
    public Text current_result;
    public Text max_result;
    public Image TitleImg;
    public Image FigureImage;


    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_UI.MSG_UI_REFRESH_TRIAL.ToString(), RefreshUI);
    }
    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_UI.MSG_UI_REFRESH_TRIAL.ToString(), RefreshUI);
    }

    public override void Init()
    {
        base.Init();
        // Shows the win image when the player's camp matches the battle's winner id, and the lose
        // image otherwise.
        if (Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id == Singleton<ProxyBattle>.Instance.NotifyBattleEndMsg.win_id)
        {
            TitleImg.sprite = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadSprite("Picture/BG/pass_txt_win", true);
        }
        else
        {
            TitleImg.sprite = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadSprite("Picture/BG/pass_txt_lose", true);
        }


        // The figure picture comes from the summoner figure config of the current skin.
        SummonerFigureConfig.summonerfigure config = SummonerFigureConfig.FindsummonerfigureById(Singleton<ProxyUser>.Instance.SyncCharMsg.skin, true);
        if (FigureImage)
            this.FigureImage.sprite = UIPathDefines.GetSpriteByPath("Picture/Figure/" + config.ico);
        RefreshUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
        // After the base close, the battle mode is told that the result screen has closed.
        Singleton<BattleManager>.Instance.BattleMode.BattleTypeBehaviour.OnCloseCounterpartResultUI();
    }
    /// <summary>
    /// Shows the record whose trial_id equals ProxyTrial's stored stage id: cur_result as this run
    /// and trial_progress as the max value. If several records match, the last one wins.
    /// </summary>
    private void RefreshUI()
    {
        List<MSG.msg_TrialData> listdata = Singleton<ProxyTrial>.Instance.getTrialData;
        if (listdata != null)
        {
            for (int i = 0; i < listdata.Count; i++)
            {
                if (listdata[i].trial_id == Singleton<ProxyTrial>.Instance.getstage_id)
                {
                    this.current_result.text = listdata[i].cur_result.ToString();
                    this.max_result.text = listdata[i].trial_progress.ToString();
                }
            }
        }
    }
}
/// <summary>
/// Reward row for one milestone. Unlike the award detail rows, it checks and builds the slot pool
/// on every SetData, and finds only active slots.
/// </summary>
public class TrialRewardItem : UIItemBase<Trial>
{
    [Header("奖励<=几个居中")] public int ContainCount;

    public Image icon;
    public Text value;

    public GameObject ItemParent;
    private KnapsackItem[] _knapItems;

    public override void SetData(Trial data)
    {
        base.SetData(data);
        string s = TextUtil.TrialBattleCombat;
        if (data.boosType == 2)
        {
            s = TextUtil.TrialBattleRound;
        }
        value.text = string.Format(s, data.value);

        _knapItems = ItemParent.GetComponentsInChildren<KnapsackItem>();
        if (_knapItems == null || _knapItems.Length <= 0)
        {
            for (int i = 0; i < ContainCount; i++)
            {
                ToolUtils.CreateItem<KnapsackItem>(ItemParent, "KnapItem");
            }
            _knapItems = ItemParent.GetComponentsInChildren<KnapsackItem>();
        }

        string str = data.itemModels;

        List<ItemModel> awardList = new List<ItemModel>();
        StringBuilder sb = new StringBuilder();
        ToolUtils.AppendAwardString(sb, str);
        awardList = ItemHelper.ConvertToItemModels(sb.ToString());

        // Same fitting rule as the award rows: slots are filled only when every reward fits into
        // ContainCount.
        if (awardList.Count <= ContainCount)
        {
            ItemParent.SetActive(true);//要取消，自动转正中

            int length = _knapItems.Length;
            for (int i = 0; i < length; i++)
            {
                bool isActive = i < awardList.Count;
                _knapItems[i].gameObject.SetActive(isActive);
                if (isActive)
                {
                    _knapItems[i].SetData(awardList[i]);
                    _knapItems[i].SetNameActive(false);
                }
            }
        }
    }
}

internal class TrialRewardPanel : UISinglePanel
{
    public override void Init()
    {
        base.Init();
    }

    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);
    }
    public override void ClosePanel(bool forceInit = true)
    {
        base.ClosePanel(forceInit);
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
/// <summary>
/// Main trial screen: a paged carousel of today's bosses with left and right arrows.
/// </summary>
public class TrialUI : BaseUI
{
    [SerializeField] private GameObject LeftObj;
    [SerializeField] private GameObject RightObj;
    [SerializeField] private UIScrollFlow ScrollFlow;

    List<TrialConfig.trial> _listdata;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_UI.MSG_UI_REFRESH_TRIAL.ToString(), RefreshUI);
    }
    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_UI.MSG_UI_REFRESH_TRIAL.ToString(), RefreshUI);
    }
    public override void OnLoad()
    {
        base.OnLoad();
        // Subscribed once on load, so each page change updates which arrows are visible.
        ScrollFlow.PageView.OnPageChanged += OnPageChange;
    }
    public override void Init()
    {
        base.Init();
        UpdateUI();
    }

    void RefreshUI()
    {
        UpdateUI();
    }
    /// <summary>
    /// Reloads today's bosses with the same five-hour day shift as the battle check. Arrows start
    /// visible only when there is more than one boss, then OnPageChange(0) applies the page-based
    /// rules.
    /// </summary>
    public override void UpdateUI()
    {
        DateTime dt = Singleton<ProxyLogin>.Instance.GetServerTime();
        DateTime dtt = dt.AddHours(-5);
        int i = Convert.ToInt32(dtt.DayOfWeek);
        _listdata = Singleton<ProxyTrial>.Instance.getlistByWeek(i);

        LeftObj.SetActive(_listdata.Count > 1 ? true : false);
        RightObj.SetActive(_listdata.Count > 1 ? true : false);
        OnPageChange(0);

        ScrollFlow.SetData(_listdata);

        base.UpdateUI();
    }

    /// <summary>
    /// Returns the carousel to the first page without animation, so the next opening starts there.
    /// </summary>
    public override void Close(Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
        ScrollFlow.PageView.pageTo(0, false);
    }

    /// <summary>
    /// The left arrow hides on the first page and the right arrow on the last.
    /// </summary>
    private void OnPageChange(int index)
    {
        LeftObj.SetActive(index > 0);
        RightObj.SetActive(index < ScrollFlow.PageView.pageCount - 1);
    }

    /// <summary>
    /// Each arrow handler steps one page; because the arrows are hidden at the ends, these steps
    /// stay within range.
    /// </summary>
    public void Invoke_Left()
    {
        ScrollFlow.LocateRenderItemAtIndex(ScrollFlow.PageView.CurPageIndex - 1);
    }
    public void Invoke_Right()
    {
        ScrollFlow.LocateRenderItemAtIndex(ScrollFlow.PageView.CurPageIndex + 1);
    }
    public void Invoke_BossPic()
    {

        UIManager.Instance.OpenUI(UIType.TrialBookUI);
    }

    /// <summary>
    /// Opens the activity screen linked to that activity only when its data is present.
    /// </summary>
    public void Invoke_activitylink()
    {
        MSG.msg_ActivityData data = Singleton<ProxyActivity>.Instance.getActivityDataById(1021);
        if (data != null)
        {
            ActivityUI ui = UIManager.Instance.OpenUI(UIType.ActivityUI) as ActivityUI;
            ui.ActivityPanel.Link(data);
        }
    }
}
