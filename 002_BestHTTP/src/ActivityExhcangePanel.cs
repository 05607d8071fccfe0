/*
 * Shows an exchange activity: its date range, description and language-specific background, plus a
 * scroll list with one ExchangeItemData per offer id in the activity's param_list. Init stores the
 * activity data, registers the exchange-reward listener and opens the panel, which fills the
 * static texts through UpdateUI. RefreshUI rebuilds the list and the cost-item counters; it runs
 * again each time the reward message arrives, until OnDestroy removes the listener. The activity's
 * param is read as an item id whose daily limit and icon feed the counter area.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ActivityExchangePanel : UISinglePanel
{

    public Text titleTime;
    public Text Content;
    public Text ExchangeItem;
    public Text ExchangeCurItem;
    public Image icon;
    public Image icon2;
    public Image Background;
    public GameObject TitleObj;

    public DynamicInfinityScrollView MainTaskSV;


    private MSG.msg_ActivityData _activitydata;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_UI.MSG_UI_EXCHANGE_REWARD.ToString(), RefreshReward);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_UI.MSG_UI_EXCHANGE_REWARD.ToString(), RefreshReward);
    }
    private void OnDestroy()
    {
        ReleaseListener();
    }

    void RefreshReward()
    {
        RefreshUI();
    }

    public void Init(MSG.msg_ActivityData activitydata)
    {
        base.Init();
        AddListener();
        _activitydata = activitydata;
        OpenPanel();
    }


    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);
        UpdateUI();
        MainTaskSV.ResetUI();
    }

    void UpdateUI()
    {
      if (titleTime != null)
        {
            string timeStart = ToolUtils.GetDataTime(_activitydata.start_time).ToString("yyyy.MM.dd");
            // An end_time of 0 or less leaves the end date empty in the formatted title.
            string timeEnd = (_activitydata.end_time <= 0) ? string.Empty : ToolUtils.GetDataTime(_activitydata.end_time).ToString("yyyy.MM.dd");
            titleTime.text = string.Format(TextUtil.ActvityTimeFormat, timeStart, timeEnd);
        }
        if (Content != null)
        {
            Content.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.ActivityConfig, (int)_activitydata.activity_id));
        }

        if(Background)
        {
            // The background sprite name is the activity pic with "_1" appended.
            string sprite_des = string.Format("{0}{1}", _activitydata.pic, "_1");
            Background.sprite = ToolUtils.SpriteByLanguage(sprite_des, 2);
        }
   
        RefreshUI();
    }
    void RefreshUI()
    {
        // Reward messages that arrive while this panel's object is inactive are ignored; the next
        // OpenPanel rebuilds everything.
        if (!gameObject.activeSelf)
        {
            return;
        }
        List<ExchangeItemData> _itemList = new List<ExchangeItemData>();
        int length = _activitydata.param_list.Count;
        if (length > 0)
        {
            for (int i = 0; i < length; ++i)
            {
                var mdl = ActivityExchangeConfig.FindactivityexchangeById((int)_activitydata.param_list[i]);
                ExchangeItemData item = new ExchangeItemData();
                item.exchangedata = mdl;
                item.activitydata = _activitydata;
                _itemList.Add(item);
            }
        }

        MainTaskSV.SetDataProvider(_itemList);

        if (TitleObj)
        {
            // The title block shows only when the activity param, cast to int, is positive.
            TitleObj.SetActive( ((int)_activitydata.param>0) );
        }


        // These placeholder texts remain when the first offer's cost item is not found in the
        // inventory.
        ExchangeItem.text = "0/10";
        ExchangeCurItem.text = "0";

        int dayLimitCount = 0;
        ItemConfig.item item_info = ItemConfig.FinditemById((int)_activitydata.param);
        // A param of 0, or an item id with no config, leaves the daily limit at 0; the icons are
        // still set from the same lookup result.
        if (_activitydata.param != 0 && item_info != null)
        {
            dayLimitCount = item_info.daily_limit;
        }

        if (icon)
        {
            icon.sprite = ItemHelper.GetItemSprite(item_info);
        }
        if (icon2)
        {
            icon2.sprite = ItemHelper.GetItemSprite(item_info);
        }
        

        // The counts shown come from the first offer's cost item; with no offers the placeholders
        // stay.
        if (_itemList.Count == 0)
        {
            return;
        }
        string[] need = _itemList[0].exchangedata.exchange_need.Split(new string[1] { "~"}, StringSplitOptions.RemoveEmptyEntries);
        int needItemId = int.Parse(need[0]);
        int needItemCount = Singleton<ProxyItem>.Instance.GetItemNum(needItemId);

        MSG.ItemData item_ = Singleton<ProxyItem>.Instance.GetItem(needItemId);
        if (item_ != null)
        {
            int daily_num = (int)item_.daily_num;
            // Shows today's used count against the param item's daily limit, for example 4/10,
            // followed by the held count of the cost item.
            ExchangeItem.text = string.Format("{0}/{1}", daily_num, dayLimitCount);
            ExchangeCurItem.text = ((int)item_.num).ToString();
        }

    }
}

public class ExchangeItemData
{
    public ActivityExchangeConfig.activityexchange exchangedata;
    public MSG.msg_ActivityData activitydata;
}
