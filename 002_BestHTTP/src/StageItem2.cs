/*
 * Renders one stage card with its title, name, background art, a locked or unlocked panel, a star
 * progress bar, three reward chests and the round items below. SetData does all of this. It fills
 * the panels, hands the stage's levels to the infinite scroll view, collects the StageRoundItem
 * children and reveals them one after another, then sets up the chests. The MSG_STAGE_REWARD
 * message reruns the chest setup, so rewards refresh without a new SetData. Chest clicks come back
 * through Invoke_Award, which sends the reward request for this stage.
 */
using UnityEngine;
using UnityEngine.UI;
using NorlaLix;
public class StageItem2 : UIItemBase<Stage>
{
    public Text Title;
    public Text StageName;
    public Image[] StageImgs;

    public GameObject UnlockObj;
    public Image UnFinishImg;
    public Image FinishImg;
    public Text Progress;

    public GameObject LockObj;
    public Text LockTip;

    [Header("宝箱父节点")]
    public GameObject ChestItemParent;

    [Header("时间间隔")]
    public float DelayTime;

    public DynamicInfinityScrollView InfinityScrollView;
    /// <summary>
    /// Filled in SetData from the scroll view's children; PlayFly walks through it using _index.
    /// </summary>
    private StageRoundItem[] stageRoundItemArray;
    public ChestItem[] ChestItems;

    /// <summary>
    /// Position of the next round item PlayFly reveals; PlayAnimation resets it to 0.
    /// </summary>
    private int _index;

    protected override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_STAGE.MSG_STAGE_REWARD.ToString(), _UpdateChestItem);
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_STAGE.MSG_STAGE_REWARD.ToString(), _UpdateChestItem);
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        // Sprites loaded in SetData are released when the card is disabled, so an inactive card
        // holds no background sprite.
        for (int i = 0; i < StageImgs.Length; i++)
        {
            StageImgs[i].sprite = null;
        };

    }

    public override void SetData(Stage data)
    {
        base.SetData(data);
        Title.text = string.Format(TextUtil.StageName, data.Index);
        StageName.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.BattleConfig, data.Config.id));

        for (int i = 0; i < StageImgs.Length; i++)
        {
            // Every image in StageImgs gets the same background sprite, taken from the stage
            // config's pic path.
            StageImgs[i].sprite = UIPathDefines.GetSpriteByPath("Picture/BG/" + base.Data.Config.pic);
        };

        bool isOpen = data.IsOpen();
        UnlockObj.SetActive(isOpen);
        // activeInHierarchy is also false when a parent is inactive, so the progress setup is
        // skipped in that case even when isOpen is true.
        if (UnlockObj.activeInHierarchy)
        {
            Progress.text = string.Format(TextUtil.StageSchedule, base.Data.Schedule);

            Progress.gameObject.SetActive(false);

            // A Schedule of 100 or more counts as finished: the finished image shows, and the fill
            // bar is neither shown nor recomputed.
            bool finsh = base.Data.Schedule >= 100;
            UnFinishImg.enabled = !finsh;
            if (UnFinishImg.enabled)
            {
                UpdateProgress();
            }
            FinishImg.enabled = finsh;
        }
        LockObj.SetActive(!isOpen);
        if (LockObj.activeInHierarchy)
        {
            var preName = base.Data.GetPreStageName();
            // An empty or null previous-stage name is written as it is, rather than being
            // formatted into the unlock hint.
            LockTip.text = string.IsNullOrEmpty(preName) ? preName : string.Format(TextUtil.StageUnlock, preName);
        }
        InfinityScrollView.SetDataProvider(data.GetStageLevels());
        // The round items are collected after the data provider is set, so the array holds the
        // children created for this stage's levels; this overload returns only active components.
        stageRoundItemArray = InfinityScrollView.GetComponentsInChildren<StageRoundItem>();
        PlayAnimation();
        _UpdateChestItem();
    }

    /// <summary>
    /// Hides every round item and restarts the reveal at the first one.
    /// </summary>
    private void PlayAnimation()
    {
        for (int i = 0, length = stageRoundItemArray.Length; i < length; i++)
        {
            stageRoundItemArray[i].gameObject.SetActive(false);
        }

        _index = 0;
        PlayFly();
    }

    /// <summary>
    /// Shows the item at _index, advances _index and schedules itself again after DelayTime seconds
    /// through MonoBehaviour.Invoke by method name. It stops once _index reaches the array length.
    /// With four items and a DelayTime of 0.2, the first item appears at once and the last about
    /// 0.6 seconds later.
    /// </summary>
    private void PlayFly()
    {
        if (_index >= stageRoundItemArray.Length)
        {
            return;
        }

        stageRoundItemArray[_index].gameObject.SetActive(true);
        _index++;
        this.Invoke("PlayFly", DelayTime);
    }

    private void _UpdateChestItem()
    {
        _InitChestItes();
    }

    /// <summary>
    /// Needs ChestItems to hold at least three entries, one per star tier, each given its star
    /// threshold, award and tier number 1 to 3. A stage with no first-tier award hides UnlockObj
    /// and leaves the chests untouched. Does nothing while Data is null.
    /// </summary>
    private void _InitChestItes()
    {
        if (Data != null)
        {
            if (string.IsNullOrEmpty(Data.Config.star_award_1))
            {
                UnlockObj.SetActive(false);
                return;
            }
            int needStar = Data.Config.need_star_1;
            string award = Data.Config.star_award_1;
            ChestItems[0].InitRewardData(Data, needStar, award, 1);
            needStar = Data.Config.need_star_2;
            award = Data.Config.star_award_2;
            ChestItems[1].InitRewardData(Data, needStar, award, 2);
            needStar = Data.Config.need_star_3;
            award = Data.Config.star_award_3;
            ChestItems[2].InitRewardData(Data, needStar, award, 3);

            _ResetChestItem(Data.IsOpen());
        }
    }

    /// <summary>
    /// Points every chest's callback at Invoke_Award and sets UnlockObj to the given state;
    /// _InitChestItes passes the stage's open state.
    /// </summary>
    private void _ResetChestItem(bool active = true)
    {
        if (ChestItems != null)
        {
            for (int i = 0; i < ChestItems.Length; i++)
            {
                ChestItems[i].callback = Invoke_Award;
            }
        }
        UnlockObj.SetActive(active);
    }

    /// <summary>
    /// Index is the chest tier reported by the ChestItem; the request pairs it with this stage's
    /// config id.
    /// </summary>
    public void Invoke_Award(int Index = 0)
    {
        if (base.Data != null)
        {
            Singleton<ProxyStage>.Instance.MSG_GET_BATTLE_REWARD_REQ(base.Data.Config.id, Index);
        }
    }

    /// <summary>
    /// Finds the star band that StartCount falls in and maps it onto a third of the bar. Up to
    /// need_star_1 fills 0 to 0.33, up to need_star_2 fills 0.33 to 0.66, and up to need_star_3
    /// fills 0.66 to 1. Beyond need_star_3 the bar is full.
    /// </summary>
    private void UpdateProgress()
    {
        if (Data.StartCount <= Data.Config.need_star_1)
        {
            computeProgress(Data.StartCount, 0, 0.33f, 0, Data.Config.need_star_1);
        }
        else if (Data.StartCount > Data.Config.need_star_1 && Data.StartCount <= Data.Config.need_star_2)
        {
            computeProgress(Data.StartCount, 0.33f, 0.66f, Data.Config.need_star_1, Data.Config.need_star_2);
        }
        else if (Data.StartCount > Data.Config.need_star_2 && Data.StartCount <= Data.Config.need_star_3)
        {
            computeProgress(Data.StartCount, 0.66f, 1.0f, Data.Config.need_star_2, Data.Config.need_star_3);
        }
        else
        {
            UnFinishImg.fillAmount = 1;
        }
    }

    /// <summary>
    /// Linear map from the star range need1..nedd2 onto the fill range progress1..progress2, with
    /// slope changeindex and intercept reduceNumber, so need1 gives progress1 and nedd2 gives
    /// progress2. Example in the second band with thresholds 3 and 6: the slope is 0.33/3 = 0.11
    /// and the intercept is 0.66 − 6×0.11 = 0, so 4 stars give a fill of 0.44.
    /// </summary>
    private void computeProgress(float trialprogress, float progress1, float progress2, int need1, int nedd2)
    {
        float first = progress2 - progress1;   //分子一

        // Held as an int, but dividing the float numerator by it below still gives a float slope.
        int last = nedd2 - need1;  //分母一

        float changeindex = first / last; //改变量

        float reduceNumber = progress2 - nedd2 * changeindex;  //减少量

        UnFinishImg.fillAmount = trialprogress * changeindex + reduceNumber;

    }
}
