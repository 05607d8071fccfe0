/*
 * Renders one activity task row: title, description, a progress bar with text, reward icons up to
 * the slot count, and one of four state widgets. SetData looks up live task progress and the
 * owning activity through ProxyActivity. It picks the widget by comparing server time with the
 * activity start and by reading the task state. The button handlers re-check the stored task state
 * before sending a reward request or broadcasting a go-to message, so SetData must first have run
 * with a task that was found.
 */
using MSG;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ActivityTaskItem : UIItemBase<msg_ActTaskConfig>
{
    public Text _title;   // 标题

    public Text _activity;	// 活跃度

    public Text _content;	// 任务内容

    public Slider _slider;	// 任务进度Value

    public Text _sliderVal;	// 任务进度Value

    public Button _getBtn;	// 领取按钮

    public Button _goBtn;	// 前往按钮

    public Button _unGoBtn;  //未开启按钮

    public Image _alreadyImage;		// 已经完成的图片

    public TextMeshProUGUI GetBtnTxt;
    public TextMeshProUGUI GoBtnTxt;

    public Transform awardTrans;    // 奖励父物体
    TaskData _task;	// 任务数据

    /// <summary>
    /// Reward slots found under awardTrans; OnLoad creates four when none exist.
    /// </summary>
    KnapsackItem[] awardItems;    // 奖励物品UI，长度应为4


    List<ItemModel> _awardList;	// 奖励列表

    protected override void OnLoad()
    {
        base.OnLoad();
        _getBtn.onClick.AddListener(Invoke_Get);
        _goBtn.onClick.AddListener(Invoke_Go);
        if (_unGoBtn != null)
        {
            _unGoBtn.onClick.AddListener(Invoke_Go);
            transform.Find("UnGoBtn/Text").GetComponent<Text>().text = TextUtil.UnGo;
        }
        if (GetBtnTxt)
        {
            GetBtnTxt.text = TextUtil.GetReward;
        }
        if (GoBtnTxt)
        {
            GoBtnTxt.text = TextUtil.Go;
        }

        // Includes inactive slots, so slots hidden by an earlier SetData are still found.
        awardItems = awardTrans.GetComponentsInChildren<KnapsackItem>(true);
        if (awardItems == null || awardItems.Length <= 0)
        {
            for (int j = 0; j < 4; j++)
            {
                ToolUtils.CreateItem<KnapsackItem>(awardTrans.gameObject, "KnapSmallItem");
            }
            awardItems = awardTrans.GetComponentsInChildren<KnapsackItem>(true);
        }
    }


    public override void SetData(msg_ActTaskConfig data)
    {
        base.SetData(data);

        // Every state widget is hidden first, so the branches below turn on just one.
        _getBtn.gameObject.SetActive(false);
        _goBtn.gameObject.SetActive(false);
        _alreadyImage.gameObject.SetActive(false);
        if (_unGoBtn)
        {
            _unGoBtn.gameObject.SetActive(false);
        }


        TaskData task = Singleton<ProxyActivity>.Instance.GetTaskDatabyId(data.id);
        msg_ActivityData at = Singleton<ProxyActivity>.Instance.getActivityDataById(data.activity_id);
        // With no task data nothing below runs, and the texts and slots from the previous binding
        // remain.
        if (task != null)
        {
            _task = task;
            // The progress bar is hidden for tasks whose iType is 1.
            _slider.gameObject.SetActive(data.iType != 1);
            _title.text = data.name;

            // Fraction of the goal, e.g. progress 3 of iConValue 10 gives 0.3.
            _slider.value = ((float)_task.progress * 1f) / (float)data.iConValue;
            _sliderVal.text = TextUtil.NumFormat1((int)_task.progress, (int)data.iConValue);
            _content.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.ActivityTaskConfig, (int)data.id, true));
            List<ItemModel> awardModels = GetItemModel();
            // Slots beyond the reward count are hidden, and rewards beyond the slot count are not
            // shown, e.g. 4 slots and 2 rewards show only slots 0 and 1.
            for (int i = 0, j = awardItems.Length; i < j; i++)
            {
                bool isInArray = (i < awardModels.Count);
                awardItems[i].gameObject.SetActive(isInArray);
                if (isInArray)
                {
                    awardItems[i].Set(awardModels[i]);
                }
            }
            DateTime t1 = Singleton<ProxyLogin>.Instance.GetServerTime();
            DateTime t2 = ToolUtils.GetDataTime(at.start_time);
            // A server time at or before the activity start counts as not started, and only the
            // not-started button is shown.
            int com = DateTime.Compare(t1, t2);
            if (com <= 0)
            {
                if (_unGoBtn != null)
                {
                    _unGoBtn.gameObject.SetActive(true);
                }
            }
            else
            {
                // After the start, an in-progress task shows Go, a claimable task shows Get, and
                // any other state shows the completed image.
                if (_task.state == (uint)Task.Task_state.doing)
                {
                    _goBtn.gameObject.SetActive(true);
                }
                else if (_task.state == (uint)Task.Task_state.canReward)
                {
                    _getBtn.gameObject.SetActive(true);
                }
                else
                {
                    _alreadyImage.gameObject.SetActive(true);
                }
            }





            // This runs after the branch above, so the not-started button stays hidden once the
            // activity has started.
            if (_unGoBtn != null && com > 0)
            {
                _unGoBtn.gameObject.SetActive(false);
            }
        }


    }

    public void Invoke_Get()
    {
        // Sends the claim request only while the stored task is claimable.
        if (_task.state == (uint)Task.Task_state.canReward)
        {
            Singleton<ProxyActivity>.Instance.GetRewardReq((int)_data.id);
        }
    }
    public void Invoke_Go()
    {
        // Broadcasts skip_page on MSG_TASK_GOTO only while the task is in progress; ActivityUI
        // subscribes to that message.
        if (_task.state == (uint)Task.Task_state.doing)
        {
            Messenger.Broadcast<string>(MSG_TASK.MSG_TASK_GOTO.ToString(), _data.skip_page);
        }
    }
    public List<ItemModel> GetItemModel()
    {
        // Converted without sorting, so item rewards stay ahead of money rewards, in the order
        // built below.
        _awardList = ItemHelper.ConvertToItemModelsNoSort(_BuildRewardStr());
        return _awardList;
    }
    string _BuildRewardStr()
    {
        // Joins award_item and then award_money into one award string through
        // ToolUtils.AppendAwardString.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        ToolUtils.AppendAwardString(sb, _data.award_item);
        ToolUtils.AppendAwardString(sb, _data.award_money);
        return sb.ToString();
    }

}
