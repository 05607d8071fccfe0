/*
 * Shows the achievement screen: a total-achievement points counter with its reward toggle, a row
 * of cup items, the reward slots under AwardParent, and a scrolling list of normal achievements,
 * all read from the ProxyAchievement singleton. OnLoad gathers the cup and reward item components
 * once. UpdateUI then refreshes every part in a fixed order, and it runs again whenever the
 * achievement-update message is broadcast while listeners are registered. The claim button sends a
 * cup reward request for the current total achievement only when that achievement reports a
 * claimable reward.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AchievementUI : BaseUI
{
	public DynamicInfinityScrollView InfinityScrollView;
	public GameObject CupTrans;
	
	[Header("总成就点数")]
	public Text TotalAchievePoint;
	[Header("奖励父节点")]
	public GameObject AwardParent;
	[Header("领取开关")]
	public Toggle GetRewardToggle;

	//杯子item
	private AchievementCupItem[] _achievementCupItems;
	//奖励item
	private KnapsackItem[] _knapItems;
	
	//当前总成就
	private Achievement _curTotalAchievement;

	public override void AddListener()
	{
		base.AddListener();
		Messenger.AddListener(MSG_ACHIEVEMENT.MSG_ACHIEVEMENT_UPDATE.ToString(), UpdateUI);
	}

	public override void ReleaseListner()
	{
		base.ReleaseListner();
		Messenger.RemoveListener(MSG_ACHIEVEMENT.MSG_ACHIEVEMENT_UPDATE.ToString(), UpdateUI);
	}

	public override void Init()
	{
		base.Init();
		UpdateUI();
		InfinityScrollView.ResetUI();
	}

	public override void OnLoad()
	{
		base.OnLoad();

		_achievementCupItems = CupTrans.GetComponentsInChildren<AchievementCupItem>(true);
		// Without the includeInactive flag, only active reward items are found; when none exist,
		// three small item slots are created under AwardParent and fetched again.
		_knapItems = AwardParent.GetComponentsInChildren<KnapsackItem>();
		if (_knapItems == null || _knapItems.Length <= 0)
		{
			for (int i = 0; i < 3; i++)
			{
				ToolUtils.CreateItem<KnapsackItem>(AwardParent, "KnapSmallItem");
			}
			_knapItems = AwardParent.GetComponentsInChildren<KnapsackItem>();
		}
	}

	public override void UpdateUI()
	{
		base.UpdateUI();
		// This must run first because it sets _curTotalAchievement, which _UpdateKnapItems and
		// Invoke_GetReward read afterwards and which may be null.
		_UpdateAchievePoint();
		_UpdateCupItems();
		_UpdateKnapItems();
		_UpdateAchieveItems();
	}

	private void _UpdateAchievePoint()
	{
		_curTotalAchievement = Singleton<ProxyAchievement>.Instance.GetCurTotalAchievement();
		if (_curTotalAchievement != null)
		{
			// Progress is clamped to the goal, so a progress of 120 against a goal of 100 displays
			// as 100 of 100.
			int progress = Mathf.Min(_curTotalAchievement.Progress, _curTotalAchievement.Config.iConValue);
			TotalAchievePoint.text = TextUtil.NumFormat1(progress, _curTotalAchievement.Config.iConValue);
		}
		else
		{
			TotalAchievePoint.text = TextUtil.NumFormat1(0, 0);
		}
		GetRewardToggle.isOn = _curTotalAchievement != null && _curTotalAchievement.IsGetReward();
	}

	private void _UpdateCupItems()
	{
		//需要从组 进行判断  直接从组获取在进行判断
		List<Achievement> achievements = Singleton<ProxyAchievement>.Instance.GetAchievementByGroup(91, true);

		// Cup slots beyond the number of achievements in group 91 are hidden; for example, five
		// slots and three achievements leave slots 3 and 4 inactive.
		for (int i = 0, length = _achievementCupItems.Length; i < length; i++)
		{
			bool isMatch = (i < achievements.Count);
			_achievementCupItems[i].gameObject.SetActive(isMatch);
			if (isMatch)
			{
				_achievementCupItems[i].SetData(achievements[i]);
			}
		}
	}

	private void _UpdateKnapItems()
	{
		List<ItemModel> itemModels = _curTotalAchievement != null ? _curTotalAchievement.GetItemModels() : new List<ItemModel>();

		// Reward slots beyond the item count are hidden, and all of them are hidden when there is
		// no current total achievement.
		for (int i = 0, length = _knapItems.Length; i < length; i++)
		{
			bool isMatch = (i < itemModels.Count);
			_knapItems[i].gameObject.SetActive(isMatch);
			if (isMatch)
			{
				_knapItems[i].SetData(itemModels[i]);
			}
		}
	}

	private void _UpdateAchieveItems()
	{
		List<Achievement> achievements = Singleton<ProxyAchievement>.Instance.GetNomalAchievements();
		InfinityScrollView.SetDataProvider(achievements);
	}

	/// <summary>
	/// 领取奖励
	/// </summary>
	public void Invoke_GetReward()
	{
		// The claimable check is repeated here, so the request is sent only for a total
		// achievement whose reward can be claimed.
		if (_curTotalAchievement != null && _curTotalAchievement.IsGetReward())
		{
			Singleton<ProxyAchievement>.Instance.MSG_CUP_REWARD_REQ(_curTotalAchievement.Config.id);
		}
	}

	public void Invoke_LookReward()
	{
		Singleton<UIManager>.Instance.OpenUI(UIType.AchievementAwardUI);
	}
}
