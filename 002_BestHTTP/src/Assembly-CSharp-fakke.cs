/*
 * Achievement screens and their list items, all reading Achievement models from the
 * ProxyAchievement singleton. AchievementAwardUI fills an infinite scroll view with
 * AchievementAwardItem rows for one group and scrolls to the current total achievement. Clicking
 * an AchievementItem opens AchievementDetailUI, which fills its pre-placed AchievementDetailItem
 * children with a group's achievements, and re-runs its UpdateUI whenever MSG_ACHIEVEMENT_UPDATE
 * is broadcast. A detail item either sends the reward claim request or opens a reward preview.
 * AchievementFinishUI shows one achievement popup at a time and, on close, pulls the next queued
 * achievement from the proxy until the queue is empty, then runs its close callback.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using NorlaLix;

/// <summary>
/// Scroll-view row showing an achievement's target value, its claim state and up to one reward slot
/// per KnapsackItem found under ItemParent.
/// </summary>
public class AchievementAwardItem : UIItemBase<Achievement>
{
	public Text Num;
	public GameObject ItemParent;
	[Header("未完成")]
	public GameObject DoingObj;
	[Header("可领取")]
	public GameObject RewardObj;
	[Header("已领取")]
	public GameObject FinishObj;

	/// <summary>
	/// Slot components collected once in OnLoad; their count caps how many rewards a row can show.
	/// </summary>
	private KnapsackItem[] _knapItems;
	protected override void OnLoad()
	{
        base.OnLoad();
		_knapItems = ItemParent.GetComponentsInChildren<KnapsackItem>();
		// When the prefab has no slots, three KnapSmallItem children are created and collected
		// again, so rows built this way get three slots.
		if( null == _knapItems || _knapItems.Length <= 0 )
		{
			for (int i = 0; i <3; i++)
			{
				ToolUtils.CreateItem<KnapsackItem>(ItemParent, "KnapSmallItem");
			}
			_knapItems = ItemParent.GetComponentsInChildren<KnapsackItem>();
		}
	}
	public override void SetData(Achievement data)
	{
		base.SetData(data);

		// Num shows the configured target value (iConValue), not the current progress.
		Num.text = data.Config.iConValue.ToString();
		// Each state object follows its own predicate, so which ones are visible together depends
		// entirely on the Achievement checks.
		DoingObj.SetActive(data.IsNone());
		RewardObj.SetActive(data.IsGetReward());
		FinishObj.SetActive(data.IsRewardFinish());
		
        var items = data.GetItemModels();

        // Slot i is shown only when reward i exists. With 2 rewards and 3 slots, slots 0 and 1 are
        // filled and slot 2 hidden; rewards past the slot count are not shown.
        for (int i = 0,imax = _knapItems.Length; i < imax; i++)
        {
			bool isValid = i <items.Count;
			_knapItems[i].gameObject.SetActive(isValid);
			if (isValid)
			{
				_knapItems[i].SetData(items[i]);
			}
        }
	}
}
/// <summary>
/// Award list screen backed by an infinite scroll view of AchievementAwardItem rows.
/// </summary>
public class AchievementAwardUI : BaseUI
{
    public DynamicInfinityScrollView InfinityScrollView;

    public override void Init()
    {
        base.Init();
        UpdateUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        // The list is fetched again on every UpdateUI, using group 90 and a false flag.
        List<Achievement> tmpList = Singleton<ProxyAchievement>.Instance.GetAchievementByGroup(90,false);
        InfinityScrollView.SetDataProvider(tmpList);

        Achievement tmpAchievement = Singleton<ProxyAchievement>.Instance.GetCurTotalAchievement();
        // IndexOf returns -1 when the current total achievement is not in the list, and that value
        // is passed on unchanged.
        int tmpIndex = tmpList.IndexOf(tmpAchievement);
        
        InfinityScrollView.LocateRenderItemAtIndex(tmpIndex,0.15f);
    }

	public override void Close(System.Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
	{
		base.Close(mgrCloseComplete,noNeedPanelEffect,forceDestroy);
        // The scroll view is reset after the base close has been started.
        InfinityScrollView.ResetUI();
	}
}
/// <summary>
/// Detail row for one achievement: icon, texts, progress, optional chest, and a button that claims
/// or previews rewards.
/// </summary>
public class AchievementDetailItem : UIItemBase<Achievement>
{
	public Text Name;
	[Header("奖励积分")]
	public Text RewardPoint;
	public Text Desc;
	public Text Time;
	[Header("当前进度")]
	public Text CurPoint;
	public Button RewardBtn;
	[Header("遮罩")]
	public GameObject MaskObj;
	[Header("宝箱父节点")]
	public GameObject ChestItemParent;
	/// <summary>
	/// Created on first need, then reused; hidden whenever the achievement has no reward.
	/// </summary>
	ChestItem _chestItem;


	public GameObject IconParent;
	AchievementIconItem _iconItem;
    protected override void OnLoad()
    {
        base.OnLoad();
		// Registered once in OnLoad, so rebinding data through SetData does not stack listeners.
		RewardBtn.onClick.AddListener(Invoke_Reward);
    }
    public override void SetData(Achievement data)
	{
		base.SetData(data);
		
		bool isNone = data.IsNone();

		// A missing mask only logs an error, and the rest of the row is still filled.
		if( null != MaskObj )
		{
			MaskObj.SetActive(isNone);
		}
		else
		{
			RENMERIODebuger.LogError("没有遮罩");
		}

		// The icon is built on first bind and moved to the first sibling so it draws behind
		// IconParent's other children. Later binds reuse it.
		if( null == _iconItem )
		{
			_iconItem = ToolUtils.CreateItem<AchievementIconItem, Achievement>(IconParent, data);
			_iconItem.transform.SetAsFirstSibling();
		}
		else
		{
			_iconItem.SetData(data);
		}
		
		bool isFinish = data.IsFinish();
		Name.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CupConfig, data.Config.id));
		RewardPoint.text = string.Format(TextUtil.AchievementRewardPoint,data.Config.iAwardCupPoint);
		Desc.text = LanguageConfig.Get( TextUtil.GetDescByItemId(TableType.CupConfig,data.Config.id) );
		// activeInHierarchy is also false while a parent is inactive, so the time text is only
		// written when the row is actually visible.
		this.Time.gameObject.SetActive(isFinish);
		if( this.Time.gameObject.activeInHierarchy )
			this.Time.text = data.LastTime +TextUtil.Get;
		// Progress is shown only for unfinished achievements whose IsShowPoint is true, formatted
		// from current progress against the target.
		CurPoint.gameObject.SetActive(!isFinish&&data.IsShowPoint());
		if( CurPoint.gameObject.activeInHierarchy )
		{
			CurPoint.text = TextUtil.NumFormat2(data.Progress,data.Config.iConValue);
		}

		_UpdateChestItem();
	}
	/// <summary>
	/// Hides the chest first, then shows it only for achievements that carry a reward. CurState 2
	/// maps to Finish, 1 to Reward, and any other value to None.
	/// </summary>
	void _UpdateChestItem()
	{
		_ResetChestItem();
		if(this._data != null && this._data.IsReward())
		{
			ChestItem.State state = ChestItem.State.None;
			if(this._data.CurState ==2 )//已完成
			{
				state = ChestItem.State.Finish;
			}
			else if(this._data.CurState ==1 )//可领取
			{
				state = ChestItem.State.Reward;
			}
			if( null == _chestItem )
			{
				_chestItem = ToolUtils.CreateItem<ChestItem, ChestItem.State>(ChestItemParent,state);
			}
			else
			{
				_chestItem.gameObject.SetActive(true);
				_chestItem.SetData(state);
			}
		}
	}
	void _ResetChestItem()
	{
		if( _chestItem != null )
		{
			_chestItem.gameObject.SetActive(false);
		}
	}


	/// <summary>
	/// A claimable achievement sends the claim request. A rewarding one still in the None state
	/// opens a preview of its reward items. Any other state does nothing.
	/// </summary>
	void Invoke_Reward()
	{
		if( null != this._data )
		{
			if( this._data.IsGetReward() )//领取奖励
			{
				Singleton<ProxyAchievement>.Instance.MSG_CUP_REWARD_REQ(this._data.Config.id);
			}else if( this._data.IsReward() && this._data.IsNone())
			{
				RewardDetailUI.Create(this._data.GetItemModels(),string.Empty,string.Empty);
			}
		}
	}
}
/// <summary>
/// Popup listing every achievement of one group in fixed, pre-placed rows joined by arrow images.
/// </summary>
public class AchievementDetailUI : BaseUI
{
	public GameObject ItemParent;
	public GameObject ArrowParent;

	AchievementDetailItem[] _detailItems;
	UnityEngine.UI.Image[] _arrowImages;
	List<Achievement> _achievements;
	
	/// <summary>
	/// Opens the screen through UIManager and binds it to the config's group; if the cast fails,
	/// only an error is logged.
	/// </summary>
	public static void Open(CupConfig.cup config)
	{
		var ui = Singleton<UIManager>.Instance.OpenUI(UIType.AchievementDetailUI) as AchievementDetailUI;
		if (ui != null)
			ui.SetData(config);
		else
			RENMERIODebuger.LogError("AchievementDetailUI is null");
	}

	public override void AddListener()
	{
		base.AddListener();
		// Refreshes the rows when achievement data changes, for example after a reward claim.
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
        
    }
	public override void OnLoad()
	{
		base.OnLoad();
		// Rows and arrows come from the prefab's children, so the group can show at most as many
		// achievements as there are rows.
		_detailItems = ItemParent.GetComponentsInChildren<AchievementDetailItem>();
		_arrowImages = ArrowParent.GetComponentsInChildren<UnityEngine.UI.Image>();
	}
	public override void UpdateUI()
	{
		base.UpdateUI();
		_UpdateItems();
		_UpdateArrows();
	}
	void _UpdateItems()
	{
		// With no list yet, the count is 0 and every row is hidden.
		int cnt = this._achievements!=null?this._achievements.Count:0;
		for (int i = 0, imax = _detailItems.Length; i < imax; i++)
		{
			bool isValid = i <cnt;
			_detailItems[i].gameObject.SetActive(isValid);
			if (isValid)
			{
				_detailItems[i].SetData(this._achievements[i]);
			}
        }
    }
	/// <summary>
	/// One arrow fewer than achievements is shown, one between each pair of rows. With 3
	/// achievements, arrows 0 and 1 are visible; with an empty list the count becomes -1 and none
	/// are.
	/// </summary>
	void _UpdateArrows()
	{
		int cnt = this._achievements!=null?this._achievements.Count:0;
		cnt--;
		for (int i = 0,imax = this._arrowImages.Length; i < imax; i++)
		{
			this._arrowImages[i].gameObject.SetActive(i < cnt);
		}
	}
    /// <summary>
    /// Loads the group's achievements with a true flag, then redraws.
    /// </summary>
    public void SetData(CupConfig.cup config)
    {
		this._achievements = Singleton<ProxyAchievement>.Instance.GetAchievementByGroup(config.Group,true);
        UpdateUI();
    }
}
/// <summary>
/// Popup announcing one completed achievement; it chains through achievements queued in the proxy
/// before it really closes.
/// </summary>
public class AchievementFinishUI : BaseUI
{
	public GameObject IconParent;
	public Text Name;
	public RectTransform DescBg;
    public Text Desc;

    AchievementIconItem _iconItem;
    Achievement _data;
    
	System.Action _closeCallBack;
    
	/// <summary>
	/// Overwritten in OnLoad with the gap between the description background and the text, then
	/// reused to size the background.
	/// </summary>
	public float offsetWidth;//文本框边距
    public float offsetHeight;//文本框边距
	public static void Open(Achievement achievement, System.Action onClose)
    {
        UnityEngine.Debug.LogError("xxxxxxxxxxxxxxxxxx");
        var ui = Singleton<UIManager>.Instance.OpenUI(UIType.AchievementFinishUI) as AchievementFinishUI;
		if (ui != null)
			ui.SetData(achievement, onClose);
		else
			RENMERIODebuger.LogError("AchievementFinishUI is null");
    }
    public override void AddListener()
    {
        base.AddListener();
    }
    public override void ReleaseListner()
    {
        base.ReleaseListner();
    }

    public override void Init()
    {
        base.Init();
        // Opening can run Init before SetData has supplied data, so the redraw is skipped then;
        // SetData redraws on its own.
        if (_data != null)
        {
            UpdateUI();
        }
	}
    public override void OnLoad()
    {
        base.OnLoad();
        offsetWidth = this.DescBg.sizeDelta.x - this.Desc.rectTransform.sizeDelta.x;
		offsetHeight = this.DescBg.sizeDelta.y - this.Desc.rectTransform.sizeDelta.y;
        
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        if (_iconItem == null)
        {
            _iconItem = ToolUtils.CreateItem<AchievementIconItem, Achievement>(IconParent, _data);
            _iconItem.transform.SetAsFirstSibling();
        }
        else
        {
            _iconItem.SetData(_data);
        }

        Name.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CupConfig, _data.Config.id));
        // The description must be set before the resize so that preferredHeight reflects it. For
        // example, text width 400 with offsetWidth 40 gives a background 440 wide; preferredHeight
        // 120 with offsetHeight 30 gives 150.
        Desc.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.CupConfig, _data.Config.id));
        
        //调整介绍框
		this.DescBg.sizeDelta = new Vector2( this.Desc.rectTransform.sizeDelta.x + offsetWidth, Desc.preferredHeight +offsetHeight);
    }

    /// <summary>
    /// Each close request first shows the next queued achievement, keeping the same callback. The
    /// popup only closes once the queue returns null.
    /// </summary>
    public override void Invoke_Close()
    {
        var model = Singleton<ProxyAchievement>.Instance.DequeueCacheAchievement();//缓存一个
        if (model != null)
        {
            SetData(model, _closeCallBack);
        }
        else
        {
            base.Invoke_Close();
        }
    }

	/// <summary>
	/// Clears the data and runs the callback once; nulling it afterwards keeps a later close from
	/// running it again.
	/// </summary>
	public override void Close(System.Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
	{
		base.Close(mgrCloseComplete,noNeedPanelEffect,forceDestroy);
		
        this._data = null;

		if (_closeCallBack != null)
            _closeCallBack();
        _closeCallBack = null;
	}
	/// <summary>
	/// Closes through the base path, skipping the queued-achievement check, and still runs the
	/// callback once.
	/// </summary>
	public void ForceClose()
	{
		base.Invoke_Close();
        this._data = null;

		if (_closeCallBack != null)
            _closeCallBack();
        _closeCallBack = null;
	}
	public override void Open(System.Action<BaseUI> mgrOpenComplete)
	{
		base.Open(mgrOpenComplete);
		Messenger.Broadcast(MSG_TEST.MSG_TEST_OPEN_ACHIEVE_FINISH_UI.ToString());
	}
	public void SetData(Achievement achievement, System.Action onClose)
    {
        _data = achievement;
        _closeCallBack = onClose;
        UpdateUI();
		// The sound plays on every SetData, so each chained achievement plays it again.
		Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI,"UISfx_huodechengjiu",1);
    }
}
/// <summary>
/// Small cup view showing an achievement's cup icon and its raw progress number.
/// </summary>
public class AchievementCupItem : UIItemBase<Achievement>
{
	public Image Icon;
	public Text Num;
	public override void SetData(Achievement data)
	{
        base.SetData(data);
        Icon.sprite = UIPathDefines.GetSpriteByPath("Picture/Achievement/" + data.Config.Cupicon);
        ToolUtils.SelfAdaption(Icon);
        Num.text = data.Progress.ToString();
    }
}
/// <summary>
/// Cup icon: a quality frame chosen by iQuality plus the cup sprite, both at native size, with the
/// effect shown only once finished.
/// </summary>
public class AchievementIconItem : UIItemBase<Achievement>
{
	public Image Quailty;
	public Image Icon;
	public GameObject FxParent;
	public override void SetData(Achievement data)
	{
		base.SetData(data);
		
        Quailty.sprite = UIPathDefines.GetSpriteByPath("Picture/Achievement/icon_Cup" + data.Config.iQuality);
		Quailty.SetNativeSize();
		Icon.sprite = UIPathDefines.GetSpriteByPath("Picture/Achievement/" + data.Config.Cupicon);
        Icon.SetNativeSize();
		
		bool isFinish = data.IsFinish();
		FxParent.SetActive(isFinish);
	}
}
/// <summary>
/// Achievement list entry. Clicking it opens the detail popup for its group.
/// </summary>
public class AchievementItem : UIItemBase<Achievement>
{
	public GameObject TipObj;
	public UnityEngine.UI.Button Btn;
	public Text Name;
	public Text Time;
	[Header("遮罩")]
	public GameObject MaskObj;

	public GameObject IconParent;
	AchievementIconItem _iconItem;
    protected override void OnLoad()
    {
        base.OnLoad();
		Btn.onClick.AddListener(Invoke_Click);
    }
    public override void SetData(Achievement data)
	{
		base.SetData(data);
		bool isNone = data.IsNone();

		if( null != MaskObj )
		{
			MaskObj.SetActive(isNone);
		}
		else
		{
			RENMERIODebuger.LogError("没有遮罩");
		}
		
		if( null == _iconItem )
		{
			_iconItem = ToolUtils.CreateItem<AchievementIconItem, Achievement>(IconParent, data);
			_iconItem.transform.SetAsFirstSibling();
		}
		else
		{
			_iconItem.SetData(data);
		}

		Name.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CupConfig, data.Config.id));
		
		bool isFinish = data.IsFinish();
		this.Time.gameObject.SetActive(isFinish);
		if(isFinish)
			this.Time.text = data.LastTime +TextUtil.Get;
		//领取奖励紅點
		bool isTip = Singleton<ProxyAchievement>.Instance.IsRewardTip(data.Config.Group);
		// The tip is looked up by group, so every entry of the same group shows the same tip
		// state.
		TipObj.SetActive(isTip);
	}
	void Invoke_Click()
	{
		if( null != _data )
			AchievementDetailUI.Open(this._data.Config);
	}

}
