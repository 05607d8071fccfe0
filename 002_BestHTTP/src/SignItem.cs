/*
 * One day's reward cell in a sign-in grid. Init sets the day title and the cell's state from its
 * index compared with the signed count. SetData then fills the reward icon and name from the
 * config row, and RefreUI marks the cell as just signed. The reward model is built from the row's
 * item and money award strings on first use and kept for later calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class SignItem : UIItemBase<DailySignConfig.dailysign> {

	public int Index {
		get {
			return _index;
		}
	}

	public Text TitleDays;
	public Text Name;
	public Image kuang;
	public Image tick;
	public CanvasGroup Cgroup;
	public GameObject ItemParent;
	private List<ItemModel> _awardList;
	public KnapsackItem knapItems;
	private int _index;

	/// <summary>
	/// Index is zero-based and max is the number of days signed. With max 3, cells 0 to 2 are
	/// dimmed to 0.3 and ticked. Cell 3 gets the frame when there is no sign data or sign_state is
	/// 0.
	/// </summary>
	public void Init(int Index, uint max, MSG.msg_SignData singdata) {
		_index = Index;
		TitleDays.text = string.Format(TextUtil.SignDayFormat, Index + 1);
		tick.gameObject.SetActive(false);
		kuang.gameObject.SetActive(false);
		if (ItemParent != null) {
			knapItems = ItemParent.GetComponentInChildren<KnapsackItem>();
		}
		// When no KnapsackItem child exists, a KnapSmallItem is created. Its Image is enabled but
		// made fully transparent.
		if (knapItems == null) {
			ToolUtils.CreateItem<KnapsackItem>(ItemParent, "KnapSmallItem");
			knapItems = ItemParent.GetComponentInChildren<KnapsackItem>();
			knapItems.GetComponent<Image>().enabled = true;
			knapItems.GetComponent<Image>().color = new Color(0, 0, 0, 0);
		}
		if (kuang != null) {
			if (Index == max) {
				if (singdata == null) {
					kuang.gameObject.SetActive(true);
				} else {
					kuang.gameObject.SetActive(singdata.sign_state == 0 ? true : false);
				}
			}
		}
		if (Cgroup) {
			Cgroup.alpha = 1f;
		}
		if (Index < (int)max) {
			Cgroup.alpha = 0.3f;
			tick.gameObject.SetActive(true);
		}


	}

	/// <summary>
	/// Call this after Init, because knapItems is only looked up or created there.
	/// </summary>
	public override void SetData(DailySignConfig.dailysign data) {
		base.SetData(data);
		ItemModel item = GetItemModel();
		knapItems.SetData(item);
		if (knapItems.GoldFxObj != null) {
			knapItems.GoldFxObj.gameObject.SetActive(false);
		}
		if (Name != null) {
			Name.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.ItemConfig, item.Config.id));
		}
	}

	public void RefreUI(MSG.msg_SignData data) {
		tick.gameObject.SetActive(true);
		if (Cgroup) {
			Cgroup.alpha = 0.3f;
		}
		if (kuang != null) {
			kuang.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The list is built on the first call and reused afterwards. Only its first model is returned.
	/// </summary>
	public ItemModel GetItemModel() {
		if (_awardList == null) {
			_awardList = ItemHelper.ConvertToItemModels(_BuildRewardStr());
		}
		return _awardList[0];
	}

	/// <summary>
	/// Item awards are appended before money awards into one string for
	/// ItemHelper.ConvertToItemModels.
	/// </summary>
	private string _BuildRewardStr() {
		StringBuilder strBuider = new StringBuilder();
		ToolUtils.AppendAwardString(strBuider, this.Data.award_item);
		ToolUtils.AppendAwardString(strBuider, this.Data.award_money);
		return strBuider.ToString();
	}
}
