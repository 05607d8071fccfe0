/*
 * Builds reward rows, and the window that lists them, for two reward tables: timed treasure boxes
 * and tournament rank rewards. AwardDetailUI opens through Create for the box table or through
 * Load for the tournament table. It hands every config entry of that table to the matching scroll
 * view and hides the other section. Each row turns its config's award strings into item models and
 * fills pooled KnapsackItem slots. It also picks a box icon tier from the entry id, and tests one
 * bit of a server reward mask to show a check mark and the opened-box icon.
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
/// Row for one timed-treasure entry; the slot pool is built once in OnLoad and reused by every
/// later SetData.
/// </summary>
internal class AwardDetailItem : UIItemBase<TimeTreasureConfig.timetreasure>
{
    /// <summary>
    /// Number of reward slots created when ItemParent has none, and the largest reward count this
    /// row will fill.
    /// </summary>
    [Header("奖励<=几个居中")] public int ContainCount;

    public Image icon;
    public Text value;

    public GameObject ItemParent;
    private KnapsackItem[] _knapItems;


    public Image Hook;

    protected override void OnLoad()
    {
        // The true flag includes inactive children, so slots hidden by an earlier SetData are
        // still found.
        _knapItems = ItemParent.GetComponentsInChildren<KnapsackItem>(true);
        // Only an empty parent gets ContainCount new slots; slots already placed in the prefab are
        // used as they are.
        if (_knapItems.Length <= 0)
        {
            for (int i = 0; i < ContainCount; i++)
            {
                ToolUtils.CreateItem<KnapsackItem>(ItemParent, "KnapItem");
            }
            _knapItems = ItemParent.GetComponentsInChildren<KnapsackItem>(true);
        }
    }

    public override void SetData(TimeTreasureConfig.timetreasure data)
    {
        base.SetData(data);
        this.Config = data;
        
        // Two entries share each icon tier, and tiers stop at 5: id 7 gives ceil(3.5) = 4, so
        // icon_box_04; id 11 gives 6, capped to 5.
        double ind = Math.Ceiling(data.id / 2f);
        ind = ind > 5 ? 5 : ind;
        icon.sprite = UIPathDefines.GetSpriteByPath("Atlas_Prop", string.Format("icon_box_0{0}", ind));
        value.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.TimeTreasureConfig, data.id, true));
        string str = _BuildRewardStr();

        List<ItemModel> awardList = new List<ItemModel>();
        StringBuilder sb = new StringBuilder();
        // The string built from the config is passed through AppendAwardString a second time
        // before it becomes item models.
        ToolUtils.AppendAwardString(sb, str);
        awardList = ItemHelper.ConvertToItemModels(sb.ToString());

        // Slots are filled only when every reward fits; slots past the reward count are hidden so
        // the visible ones stay centred.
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

        MSG.msg_ActTimeBox data1 = Singleton<ProxyActivity>.Instance.GetTimeBoxData;
        // Bit id of reward_state marks this box as claimed: id 3 tests mask 8.
        int reward_state = data1.reward_state & (1 << data.id);
        if (Hook != null)
        {
            Hook.gameObject.SetActive(reward_state == 0 ? false : true);
            // A claimed box also switches to the _1 variant of the same tier icon.
            if (reward_state != 0)
            {
                icon.sprite = UIPathDefines.GetSpriteByPath("Atlas_Prop", string.Format("icon_box_0{0}_1", ind));
            }
        }
    }

    /// <summary>
    /// Joins the item awards and then the money awards into one award string.
    /// </summary>
    private string _BuildRewardStr()
    {
        StringBuilder sb = new StringBuilder();
        ToolUtils.AppendAwardString(sb, Config.award_item);
        ToolUtils.AppendAwardString(sb, Config.award_money);

        return sb.ToString();
    }

    public TimeTreasureConfig.timetreasure Config { get; private set; }
}


internal class AwardDetailUI : BaseUI
{
    public GameObject TimeParent;
    public GameObject RankParent;

    public DynamicInfinityScrollView TimeScrollView;
    public DynamicInfinityScrollView RANKScrollView;
    private KnapsackItem[] _knapItems;

    public override void OnLoad()
    {
        base.OnLoad();

    }

    /// <summary>
    /// Opens the window on the timed-treasure list; Load below opens it on the tournament list.
    /// </summary>
    public static void Create()
    {
        BaseUI ui = Singleton<UIManager>.Instance.OpenUI(UIType.AwardDetailUI);
        (ui as AwardDetailUI).SetData(ScrollViewType.Time);
    }
    public static void Load()
    {
        BaseUI ui = Singleton<UIManager>.Instance.OpenUI(UIType.AwardDetailUI);
        (ui as AwardDetailUI).SetData(ScrollViewType.Rank);
    }

    /// <summary>
    /// Each branch fills its scroll view and hides the other section only when its table has
    /// entries; an empty table leaves both sections as they were.
    /// </summary>
    private void SetData( ScrollViewType type)
    {
        // time / Rank
        if (type==ScrollViewType.Time)
        {
            Dictionary<int, TimeTreasureConfig.timetreasure> timetreasure = TimeTreasureConfig.GetDict();
            List<TimeTreasureConfig.timetreasure> datalist = timetreasure.Values.ToList();
            if (datalist.Count > 0)
            {
                TimeScrollView.SetDataProvider(datalist);
                TimeScrollView.ResetUI();
                RankParent.SetActive(false);
            }

        }
        else if (type== ScrollViewType.Rank)
        {
            Dictionary<int, TournamentConfig.tournament> tourDic = TournamentConfig.GetDict();

            List<TournamentConfig.tournament> datalist = tourDic.Values.ToList();
            if (datalist.Count > 0)
            {
                RANKScrollView.SetDataProvider(datalist);
                RANKScrollView.ResetUI();
                TimeParent.SetActive(false);
            }
        }
    }

}



internal class AwardTournamentItem : UIItemBase<TournamentConfig.tournament>
{
    [Header("奖励<=几个居中")] public int ContainCount;

    public Image icon;
    public Text value;

    public GameObject ItemParent;
    private KnapsackItem[] _knapItems;


    public Image Hook;

    protected override void OnLoad()
    {
        _knapItems = ItemParent.GetComponentsInChildren<KnapsackItem>(true);
        if (_knapItems.Length <= 0)
        {
            for (int i = 0; i < ContainCount; i++)
            {
                ToolUtils.CreateItem<KnapsackItem>(ItemParent, "KnapItem");
            }
            _knapItems = ItemParent.GetComponentsInChildren<KnapsackItem>(true);
        }
    }

    public override void SetData(TournamentConfig.tournament data)
    {
        base.SetData(data);
        this.Config = data;

        // Five tournament ids share each icon tier, capped at 5: ids 1 to 5 give icon_box_01, and
        // id 12 gives ceil(2.4) = 3.
        double ind = Math.Ceiling(data.id / 5f);
        ind = ind >= 5 ? 5 : ind;
        icon.sprite = UIPathDefines.GetSpriteByPath("Atlas_Prop", string.Format("icon_box_0{0}", ind));
        value.text = string.Format(TextUtil.TournamentAward , data.szName);
        string str = _BuildRewardStr();

        List<ItemModel> awardList = new List<ItemModel>();
        StringBuilder sb = new StringBuilder();
        ToolUtils.AppendAwardString(sb, str);
        // The NoSort conversion keeps the rewards in config order.
        awardList = ItemHelper.ConvertToItemModelsNoSort(sb.ToString());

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

        MSG.SyncRankMsg data1 = Singleton<ProxyRank>.Instance.SyncRankMsg;
        // Unlike the timed boxes, this mask is zero-based: id 1 tests bit 0 (mask 1), and id 4
        // tests mask 8.
        int reward_state = data1.career_rank_reward & (1 << (data.id -1));
        if (Hook != null)
        {
            Hook.gameObject.SetActive(reward_state == 0 ? false : true);
            if (reward_state != 0)
            {
                icon.sprite = UIPathDefines.GetSpriteByPath("Atlas_Prop", string.Format("icon_box_0{0}_1", ind));
            }
        }
    }

    private string _BuildRewardStr()
    {
        StringBuilder sb = new StringBuilder();
        // Tournament rows show only the max-rank award.
        ToolUtils.AppendAwardString(sb, Config.max_rank_award);

        return sb.ToString();
    }

    public TournamentConfig.tournament Config { get; private set; }
}
