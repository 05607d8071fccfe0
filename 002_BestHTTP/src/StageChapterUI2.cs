/*
 * Shows the detail window for one stage level before battle. Open fetches the window from
 * UIManager, and SetData resolves the parent stage and calls UpdateUI. UpdateUI fills the title,
 * recommended power, star conditions, background, deck slot, award cells and stage icons.
 * Invoke_Battle sends the challenge request, using group 0 for fixed decks or else the player's
 * rank card group. When that group's power is under need_combat scaled by FightPercent, it first
 * offers a choice between fighting and editing cards.
 */
using System.Collections.Generic;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class StageChapterUI2 : BaseUI {

	public Text Name;
	public Text[] Desc;
	public Text StageDesc;
	public Image Imgshow;
	public GameObject AwardParent;
	public GameObject DeckTrans;
	public GameObject IconRoot;
	public GameObject IconPrefab;
	public Text FightVal;

	/// <summary>
	/// Filled in OnLoad from the children of AwardParent. Five small items are created when none
	/// exist.
	/// </summary>
	private KnapsackItem[] AwardItems;
	private CardGroupEquipItem _cardGroupEquipItem;
	[Header("亮星星列表")]
	public Image[] stars;
	[Header("暗星列表")]
	public Image[] blackStars;
	private Stage _curStage;
	private StageLevel _curStageLv;

	public static void Open(StageLevel stageLevel) {
		StageChapterUI2 ui = Singleton<UIManager>.Instance.OpenUI(UIType.StageChapterUI2) as StageChapterUI2;
		if (ui != null) {
			ui.SetData(stageLevel);
		} else {
			RENMERIODebuger.LogError("StageChapterUI2 is null");
		}
	}

	/// <summary>
	/// This must run before UpdateUI, because UpdateAwards indexes AwardItems.
	/// </summary>
	public override void OnLoad() {
		base.OnLoad();
		AwardItems = AwardParent.GetComponentsInChildren<KnapsackItem>();
		if (AwardItems == null || AwardItems.Length <= 0) {
			for (int i = 0; i < 5; ++i) {
				ToolUtils.CreateItem<KnapsackItem>(AwardParent, "KnapSmallItem");
			}
			AwardItems = AwardParent.GetComponentsInChildren<KnapsackItem>();
		}
	}

	public override void UpdateUI() {
		base.UpdateUI();
		if (_curStageLv == null) {
			return;
		}

		// A need_combat of 0 or less hides the recommended power text.
		FightVal.enabled = _curStageLv.Config.need_combat > 0;
		if (FightVal.enabled) {
			FightVal.text = TextUtil.RecommendFightVal + _curStageLv.Config.need_combat;
		}
		Name.text = TextUtil.NumFormat3(_curStage.Index, _curStageLv.Index) + " " + LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.BattleStageConfig, _curStageLv.Config.id));
		StageDesc.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.BattleStageConfig, _curStageLv.Config.id));
		// Empty star_conditions hides every star image and every condition line.
		if (string.IsNullOrEmpty(_curStageLv.Config.star_conditions)) {
			SetNoneStar();
			DescisEmpty(false);
		} else {
			DescisEmpty(true);
			for (int i = 0; i < Desc.Length; i++) {
				Desc[i].text = string.Empty;
			}
			SetBrightStar(_curStageLv.Star);
			List<int> StartType = ToolUtils.GetSplitStrToInt(this._curStageLv.Config.star_conditions);
			if (StartType.Count > 2) {
				Desc[0].text = TextUtil.StageLvStart1;
			}
			if (StartType.Count > 4) {
				Desc[1].text = string.Format(TextUtil.StageLvStart2, StartType[3]);
			}

			if (StartType.Count > 5) {
				if (StartType[4] == 3) {
					if (StartType[5] == 0) {
						Desc[2].text = TextUtil.StageLvStart3;
					} else {
						Desc[2].text = string.Format(TextUtil.StageLvStart4, StartType[5]);
					}
				} else {
					Desc[2].text = string.Format(TextUtil.StageLvStart5, StartType[5]);
				}
			}
		}
		Imgshow.sprite = UIPathDefines.GetSpriteByPath("Picture/Stage/" + _curStageLv.Config.pve_pic_bg);
		DeckTrans.SetActive(!_curStageLv.IsFixedCardGroup());

		// activeInHierarchy is also false while the window itself is inactive. The card group item
		// is created once and only updated on later calls.
		if (DeckTrans.activeInHierarchy) {
			int groupId = Singleton<ProxyRank>.Instance.GetRankCardGroup();
			if (_cardGroupEquipItem == null) {
				_cardGroupEquipItem = CardGroupEquipItem.Create(DeckTrans, groupId);
			} else {
				_cardGroupEquipItem.SetData(Singleton<ProxyCard>.Instance.GetGroupData(groupId));
			}
		}

		UpdateAwards();
		UpdateIcons();
	}

	/// <summary>
	/// Hides or shows bright and dark stars together. blackStars must be at least as long as stars.
	/// </summary>
	public void SetNoneStar(bool active = false) {
		if (stars.Length <= 0) {
			return;
		}
		for (int i = 0; i < stars.Length; i++) {
			stars[i].gameObject.SetActive(active);
			blackStars[i].gameObject.SetActive(active);
		}
	}

	/// <summary>
	/// A value of 1 to 3 shows that many bright stars over the dark row; a value of 2 lights stars
	/// 0 and 1. Any other value hides everything. stars needs at least 3 entries.
	/// </summary>
	public void SetBrightStar(int index) {
		if (index <= 0 || index > 3) {
			SetNoneStar();
			return;
		}
		for (int i = 0; i < stars.Length; i++) {
			blackStars[i].gameObject.SetActive(true);
			stars[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < index; i++) {
			stars[i].gameObject.SetActive(true);
		}
	}


	public void DescisEmpty(bool active) {
		for (int i = 0; i < Desc.Length; i++) {
			Desc[i].gameObject.SetActive(active);
		}
	}

	public void SetData(StageLevel stageLevel) {
		_curStage = Singleton<ProxyStage>.Instance.GetStageById(stageLevel.Config.battle_id);
		_curStageLv = stageLevel;
		UpdateUI();
	}

	/// <summary>
	/// Cells past the award count are hidden, and awards beyond the cell count are not shown. A
	/// passed level marks each tip as already received; otherwise the tip is hidden.
	/// </summary>
	private void UpdateAwards() {
		List<ItemModel> awardList = _curStageLv.GetAwardItems();
		for (int i = 0, len = AwardItems.Length; i < len; ++i) {
			bool isShow = i < awardList.Count;
			AwardItems[i].gameObject.SetActive(isShow);
			if (isShow) {
				AwardItems[i].Set(awardList[i]);
				AwardTipBase tip = AwardItems[i].gameObject.GetComponent<AwardTipBase>();
				if (tip == null) {
					tip = AwardItems[i].gameObject.AddComponent<AwardTipBase>();
				}
				if (_curStageLv.IsPass()) {
					tip.SetAlready();
				} else {
					tip.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Old icons are destroyed first. Only the first group parsed from icons is used, and each
	/// icon's label key is built from its own name.
	/// </summary>
	private void UpdateIcons() {
		ToolUtils.DestroyChildren(IconRoot.transform);

		if (!string.IsNullOrEmpty(_curStageLv.Config.icons)) {
			List<List<string>> curList = ToolUtils.GetSplitStringToString(_curStageLv.Config.icons);
			List<string> iconList = (curList != null && curList.Count > 0) ? curList[0] : null;
			if (iconList != null) {
				for (int i = 0, len = iconList.Count; i < len; ++i) {
					Image img = ToolUtils.AddChild<Image>(IconRoot, IconPrefab, true);
					img.sprite = UIPathDefines.GetSpriteByPath("Picture/Stage/" + iconList[i]);
					img.SetNativeSize();
					img.GetComponentInChildren<Text>().text = LanguageConfig.Get("BattleStageConfig_icons_" + iconList[i]);
				}
			}
		} else {
			RENMERIODebuger.LogError("战役配置缺失icons字段, id: " + _curStageLv.Config.id);
		}
	}

	public void Invoke_Battle() {
		if (_curStageLv.IsFixedCardGroup()) {
			Singleton<ProxyStage>.Instance.MSG_CHALLENGE_BATTLE_REQ((uint)_curStageLv.Config.id, 0);
		} else {
			int groupId = Singleton<ProxyRank>.Instance.GetRankCardGroup();
			if (groupId > 0) {
				var cards = Singleton<ProxyCard>.Instance.GetGroupCards(groupId);
				int num = Singleton<ProxyExpedition>.Instance.getCardsFight(cards);
				if (num < _curStageLv.Config.need_combat * GlobalValue.FightPercent) {
					TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.StageFightTip, TextUtil.StartBattle, TextUtil.UpgradeCard,
						() => {
							Singleton<ProxyStage>.Instance.MSG_CHALLENGE_BATTLE_REQ((uint)_curStageLv.Config.id, (uint)groupId);
						}, () => {

							Singleton<UIManager>.Instance.OpenUI(UIType.EditCardUI);
							Messenger.Broadcast<uint>(MSG_CARD.MSG_CARD_GROUP_LOOK.ToString(), (uint)groupId);
						});
				} else {
					Singleton<ProxyStage>.Instance.MSG_CHALLENGE_BATTLE_REQ((uint)_curStageLv.Config.id, (uint)groupId);
				}
			} else {
				TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.SelectCardGroup);
			}
		}
		// Record data is saved on every path, including the no-group tip and before the player
		// answers the low-power tooltip.
		Singleton<ProxyUser>.Instance.SaveRecordData();
	}

}
