/*
 * Shows one reward node of a weekly task track and handles clicks on it. SetData stores the task
 * and loads its two icons, then UpdateUI switches the visuals by the task's status. A click then
 * branches on the same status: it claims the reward, reports that it is already claimed, or shows
 * what the reward holds.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskWeekItem : MonoBehaviour
{

    public Image Icon;
    public Image FinishIcon;
    public Text Value;
    public GameObject FinishObj;
    [Header("可领取时显示")]
    public GameObject LightObj;

    public int TargetVal
    {
        get
        {
            // Falls back to 0 before SetData has run, so the label and detail text can be built
            // without a task.
            return this._task != null ? this._task.Config.iConValue : 0;
        }
    }
    private Task _task;

    public void SetData(Task task)
    {
        _task = task;
        this.Icon.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_Prop", task.Config.reward_icon);
        // The finished icon uses the same sprite name with "_1" appended, from the same atlas.
        this.FinishIcon.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_Prop", task.Config.reward_icon+"_1");
        UpdateUI();

    }
    public void UpdateUI()
    {
        // The three statuses map to the visuals as follows: Over hides the normal icon and shows
        // the finished marker, and Reward lights the highlight.
        this.Icon.gameObject.SetActive(_task.Status != TaskStatus.Over);
        this.LightObj.SetActive(_task.Status == TaskStatus.Reward);
        this.FinishObj.SetActive(_task.Status == TaskStatus.Over);
        Value.text = string.Format(TextUtil.AllowGet, TargetVal);
    }

    public void Invoke_Click()
    {
        if (this._task != null)
        {
            if (this._task.Status == TaskStatus.Reward)	//未领取状态
            {
                // Sends a claim request keyed by the task's config id.
                Singleton<ProxyTask>.Instance.GetRewardReq(_task.Config.id);
            }
            else if (this._task.Status == TaskStatus.Over) //已领取
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip,TextUtil.Get_WeekActiveReward);
            }
            else	//未完成
            {
                RewardDetailUI.Create(this._task.GetAwardItems(), TextUtil.RewardDetail,string.Format(TextUtil.WeekActivityAllowGet,TargetVal));
            }

        }
    }

}
