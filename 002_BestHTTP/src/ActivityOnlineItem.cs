/*
 * Shows one online-reward slot of an activity: description text, award slots, and one of three
 * states (claimable button, disabled image, or claimed image). UpdateUI takes the slot's time
 * window from the item data and compares it with the current time of day. The claimed flag is a
 * bit of the activity's sign_state, indexed by the config id modulo 10. Invoke_Get sends the claim
 * only when the current time lies inside the window; otherwise it shows a tip.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
public class ActivityOnlineItem : UIItemBase<OnlineItemData> {

    public Text _title;
    public Text _activity;
    public Text _content;
    public Button _getBtn;
    public Image _unGoBtn;
    public Image _alreadyImage;
    public Transform awardTrans;
    private MSG.TaskData _task;
    private KnapsackItem[] awardItems;
    private List<ItemModel> _awardList;
    private OnlineItemData _activityData;
    private DailySignConfig.dailysign _curState;
    private int Index;
    /// <summary>
    /// These hold the seconds-of-day window from the first two entries of the item's time list;
    /// they keep the values from an earlier SetData when that list has fewer than two entries.
    /// </summary>
    private int minTime;
    private int maxTime;
    
    protected override void OnLoad()
    {
        base.OnLoad();
        awardItems = awardTrans.GetComponentsInChildren<KnapsackItem>(true);
        if (awardItems == null ||  awardItems.Length <= 0)
        {
            // When the prefab has no award slots, four small item slots are created and then
            // fetched again, inactive ones included.
            for(int i = 0; i < 4; i++)
            {
                ToolUtils.CreateItem<KnapsackItem>(awardTrans.gameObject, "KnapSmallItem");
            }
            awardItems = awardTrans.GetComponentsInChildren<KnapsackItem>(true);
        }
    }

    public override void SetData(OnlineItemData data)
    {
        base.SetData(data);
        _activityData = data;
        // For example, config id 23 gives index 3, which selects bit 1 << 3 = 8 of sign_state and
        // is sent in the claim request.
        Index = _data.onlinedata.id % 10;
        _curState = null;
        _content.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.DailySignConfig, _data.onlinedata.id));
        if (_getBtn)
        {
            _getBtn.gameObject.SetActive(false);
        }

        UpdateUI();
    }

    public void Invoke_Get()
    {
        int curTime = Singleton<ProxyLogin>.Instance.GetTotalSeconds();
        // Reduces total seconds to seconds of the day, adds 28800 seconds (eight hours) and wraps
        // once: 70000 becomes 98800 and then 12400.
        curTime %= 86400;
        curTime += 28800;
        if (curTime > 86400)
        {
            curTime -= 86400;
        }
        if(minTime <= curTime && curTime <= maxTime)
        {
            MSG.msg_IntValues data = new MSG.msg_IntValues();
            data._value.Add((int)_data.activitydata.activity_id);
            data._value.Add(Index);
            Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_ONLINE_REQ, data);
        }else 
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.ActivityOnlineTps);
        }
      
    }

    private void UpdateUI()
    {
        // Removing the listener first keeps exactly one Invoke_Get listener when a pooled item is
        // bound again.
        _getBtn.onClick.RemoveListener(Invoke_Get);
        _getBtn.onClick.AddListener(Invoke_Get);

        _awardList = ItemHelper.ConvertToItemModels(_data.onlinedata.award_item);


        for (int i = 0, length = awardItems.Length; i < length; i++)
        {
            bool isMatch = (i < _awardList.Count);
            awardItems[i].gameObject.SetActive(isMatch);
            if (isMatch)
            {
                awardItems[i].Set(_awardList[i]);
            }
        }

        int curTime = Singleton<ProxyLogin>.Instance.GetTotalSeconds();
        curTime %= 86400;
        curTime += 28800;
        if (curTime > 86400)
        {
            curTime -= 86400;
        }
        for (int i = 0, length = _activityData.time.Count; i < length; ++i)
        {
            if(_activityData.time.Count > 1)
            {
                minTime =  _activityData.time[0];
                maxTime = _activityData.time[1];
            }
           
        }
        
        var signinfo = Singleton<ProxyActivity>.Instance.GetSignDatabyId(_activityData.activitydata.activity_id);
        if (signinfo != null)
        {
           var issign =  signinfo.sign_state & (1 << Index);
            // The slot is claimable when the time of day has not passed maxTime and the bit is
            // clear; minTime is checked only in Invoke_Get.
            if (curTime <= maxTime && issign == 0)//当前天可领取物品
            {
                GetState();
            }
            else
            { 
                unGetState();
                // A set bit shows the claimed image after unGetState has hidden the other two.
                if(issign !=  0)
                {
                    alreadyState();
                }
            }
        }
        else
        {
            // Without sign data, only the end of the window decides between claimable and
            // disabled.
            if (curTime <= maxTime)//当前天可领取物品
            {
                GetState();
            }
            else
            {
                unGetState();
            }
           
        }
    }

    //不能领状态
    private void unGetState()
    {
        _getBtn.gameObject.SetActive(false);
        _unGoBtn.gameObject.SetActive(true);
        _alreadyImage.gameObject.SetActive(false);
    }
    //可以领状态
    private void GetState()
    {
        _getBtn.gameObject.SetActive(true);
        _unGoBtn.gameObject.SetActive(false);
        _alreadyImage.gameObject.SetActive(false);
    }
    //已经领取了
    private void alreadyState()
    {
        _getBtn.gameObject.SetActive(false);
        _unGoBtn.gameObject.SetActive(false);
        _alreadyImage.gameObject.SetActive(true);
    }
}
