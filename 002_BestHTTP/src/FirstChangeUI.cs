/*
 * Shows a single activity popup for one msg_ActivityData. Init plays a scale-in tween, binds the
 * buttons and calls UpdateUI, which places the buttons from "x~y" strings and then lets the task
 * state decide whether the link button or the reward button shows. The reward list is built from
 * the task's item and money awards. It is drawn either in fixed KnapsackItem slots or in a scroll
 * view, and UpdateShow relies on the slots that OnLoad gathers. A task-update message refreshes
 * the state and closes the popup once the activity has left the pop list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using MSG;
using System;
using DG.Tweening;
public class FirstChangeUI : BaseUI
{
    public Button linkBtn;
    public Button RewardBtn;
    public Button closeBtn;
    List<msg_ActivityData> _datalist;
    msg_ActivityData _msgdata;
    public DynamicInfinityScrollView InfinityScrollView;
    public GameObject ItemParent;
    private KnapsackItem[] _knapItems;
    /// <summary>
    /// Up to this many rewards use the fixed slots; larger lists use the scroll view. It is also
    /// the number of slots created when ItemParent has none.
    /// </summary>
    [Header("奖励<=几个居中")]public int ContainCount;
    /// <summary>
    /// Stays -1 until the task state is read. A value of 1 makes a click request the reward; 0
    /// makes a click follow the link.
    /// </summary>
    int _state = -1;
    public override void AddListener()
    {
        base.AddListener();

        Messenger.AddListener(MSG_TASK.MSG_ACTIVITY_TASK_UPDATE.ToString(), MSG_ACTIVITY_TASK_UPDATE);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();

        Messenger.RemoveListener(MSG_TASK.MSG_ACTIVITY_TASK_UPDATE.ToString(), MSG_ACTIVITY_TASK_UPDATE);
    }

    public void Init(msg_ActivityData msgdata)
    {
        base.Init();

        Transform tf = transform.Find("Root");
        // Root starts at 30% scale and eases to full size over 0.35 seconds with the OutBack
        // overshoot.
        tf.localScale = new Vector3(0.3f, 0.3f, 1);
        tf.DOScale(Vector3.one, 0.35f).SetEase(Ease.OutBack);
        _msgdata = msgdata;
        linkBtn.onClick.AddListener(OnClicklink);
        // Both buttons share OnClicklink, which branches on _state.
        RewardBtn.onClick.AddListener(OnClicklink);
        closeBtn.onClick.AddListener(OnClickclose);
        UpdateUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();

        _datalist = Singleton<ProxyActivity>.Instance.getMsgActivitylist;
        linkBtn.gameObject.SetActive(false);
        RewardBtn.gameObject.SetActive(false);
        closeBtn.gameObject.SetActive(false);
        _knapItems = ItemParent.GetComponentsInChildren<KnapsackItem>();
        // Slots are created only when ItemParent has none, then collected again so that _knapItems
        // holds the new ones.
        if(_knapItems==null||_knapItems.Length<=0)
        {
            for (int i = 0; i < ContainCount; i++)
            {
                ToolUtils.CreateItem<KnapsackItem>(ItemParent, "KnapItem");
            }
            _knapItems = ItemParent.GetComponentsInChildren<KnapsackItem>();
        }
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        if (linkBtn && RewardBtn)
        {
            // A click_pos of "0" hides these buttons. For the link and reward buttons,
            // MSG_ACTIVITY_TASK_UPDATE below overrides this and activates exactly one of them.
            linkBtn.gameObject.SetActive(!_msgdata.click_pos.Equals("0"));
            RewardBtn.gameObject.SetActive(!_msgdata.click_pos.Equals("0"));
        }
        if (closeBtn)
        {
            closeBtn.gameObject.SetActive(!_msgdata.click_pos.Equals("0"));
        }
        // Positions are "x~y" strings; a position with fewer than two parts is not applied, and
        // text that is not a number throws here.
        string[] pos = _msgdata.click_pos.Split(new string[] { "~" }, StringSplitOptions.RemoveEmptyEntries);
        if (linkBtn && pos.Length > 1)
        {
            linkBtn.transform.localPosition = new Vector2(float.Parse(pos[0]), float.Parse(pos[1]));
        }
        if (RewardBtn)
        {
            // The reward button takes linkBtn's position. For example, a click_pos of "120~-80"
            // puts both buttons at (120, -80).
            RewardBtn.transform.localPosition = linkBtn.transform.localPosition;
        }
        pos = _msgdata.close_pos.Split(new string[] { "~" }, StringSplitOptions.RemoveEmptyEntries);
        if (closeBtn && pos.Length > 1)
        {
            closeBtn.transform.localPosition = new Vector2(float.Parse(pos[0]), float.Parse(pos[1])); ;
        }
        
        MSG_ACTIVITY_TASK_UPDATE();
        // Both reward containers are hidden first, and UpdateShow re-enables only the one it uses.
        InfinityScrollView.ScrollRect.gameObject.SetActive(false);
        ItemParent.SetActive(false);
        UpdateShow();
    }

    void MSG_ACTIVITY_TASK_UPDATE()
    {
        if (_msgdata == null)
            return;
        // The first activity parameter is passed as the task id. Any nonzero state shows the
        // reward button.
        if (Singleton<ProxyActivity>.Instance.getTaskState(_msgdata.param_list[0]) != 0u)
        {
            RewardBtn.gameObject.SetActive(true);
            linkBtn.gameObject.SetActive(false);
            _state = 1;
        }
        else
        {
            linkBtn.gameObject.SetActive(true);
            RewardBtn.gameObject.SetActive(false);
            _state = 0;
        }
        List<msg_ActivityData> activitylist = Singleton<ProxyActivity>.Instance.getMsgPoplist();
        // Closes the popup once this activity is no longer in the pop list.
        if (!activitylist.Contains(_msgdata))
        {
            Singleton<UIManager>.Instance.CloseUI(global::UIType.FirstChangeUI);
        }
    }
    void OnClicklink()
    {
        if (_state == 1)
        {
            Singleton<ProxyActivity>.Instance.GetRewardReq((int)_msgdata.param_list[0]);
            Invoke_Close();
            return;
        }
        ActivityUI activityui = Singleton<UIManager>.Instance.GetCurUI(global::UIType.ActivityUI) as ActivityUI;
        if (activityui != null)
            Singleton<UIManager>.Instance.CloseUI(global::UIType.ActivityUI);
        // Records the activity id before navigating; ActivityUI is closed first if it is open.
        Singleton<ProxyActivity>.Instance._activityInfo.Add(_msgdata.activity_id);
        GoTo(_msgdata.link);
        OnClickclose();
    }
    public override void GoTo(string param)
    {
        base.GoTo(param);
    }
    void UpdateShow()
    {
        List<ItemModel> _list=null;
       MSG.msg_ActTaskConfig _acktask= Singleton<ProxyActivity>.Instance.getAcktask( _msgdata.param_list[0]);
        if(_acktask!=null)
        {
            System.Text.StringBuilder iteminfo = new System.Text.StringBuilder();
            // Item and money awards go into one builder, so both end up in a single model list.
            ToolUtils.AppendAwardString(iteminfo, _acktask.award_item);
            ToolUtils.AppendAwardString(iteminfo, _acktask.award_money);
            _list = ItemHelper.ConvertToItemModels(iteminfo.ToString());
        }
        if (_list == null)
            return;
        if (_list.Count <= ContainCount)
        {
            ItemParent.SetActive(true);
            // Loops over every slot, not over the list. For example, 3 rewards in 4 slots shows
            // slots 0 to 2 and hides slot 3.
            for (int i = 0, length = _knapItems.Length; i < length; i++)
            {
                bool setactive = i < _list.Count;
                _knapItems[i].gameObject.SetActive(setactive);
                if (setactive)
                {
                    _knapItems[i].SetData(_list[i]);
                }
            }
        }
        else
        {
            InfinityScrollView.ScrollRect.gameObject.SetActive(true);
            InfinityScrollView.SetDataProvider(_list);
            InfinityScrollView.ResetUI();
        }
    }

    void OnClickclose()
    {
        Invoke_Close();
    }
}
