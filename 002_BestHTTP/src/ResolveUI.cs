/*
 * A card breakdown dialog. OpenUI opens it and SetData shows the card and what it yields, gold
 * first and then materials, in the fixed KnapItems slots. Invoke_Break asks for confirmation when
 * the card belongs to a deck group and then sends the break request. The MSG_CARD_REMOVE listener
 * closes the window once ProxyCard no longer holds the card. Closing clears _card and broadcasts
 * the achievement pop message with a null callback.
 */
using System.Collections.Generic;
using Spine.Unity;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using NorlaLix;

public class ResolveUI : BaseUI
{
	//放置卡片的容器
	public GameObject ItemParent;

	private OneCardItem _cardItem;

	public KnapsackItem[] KnapItems;

	private Card _card;

	public enum ResolveType
	{
		Sell = 0,
		Break = 1
	}
	//出售卡片
	public static void OpenUI(Card card)
	{
		ResolveUI ui = Singleton<UIManager>.Instance.OpenUI (global::UIType.ResolveUI) as ResolveUI;

		if (ui != null) 
		{
			ui.SetData (card);
		}
	}


	public override void AddListener ()
	{
		base.AddListener ();
		Messenger.AddListener(MSG_CARD.MSG_CARD_REMOVE.ToString(),OnRemoveCard);
	}

	public override void ReleaseListner ()
	{
		base.ReleaseListner ();
		Messenger.RemoveListener(MSG_CARD.MSG_CARD_REMOVE.ToString(),OnRemoveCard);
	}


	/// <summary>
	/// 卡片加载时调用
	/// </summary>
	public override void OnLoad ()
	{
		base.OnLoad ();
		// The card tile is created once per instance and reused across SetData calls.
		if (_cardItem == null) 
		{
			GameObject rPrefab = 
				Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem", true);
			_cardItem = ToolUtils.AddChild<OneCardItem>(ItemParent, rPrefab);
		}
	}


	public override void Close (System.Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
	{
		base.Close (mgrCloseComplete, noNeedPanelEffect, forceDestroy);
		_card = null;
		Messenger.Broadcast<Action>(MSG_ACHIEVEMENT.MSG_ACHIEVEMENT_POP.ToString(),null);
	}

	/// <summary>
	/// 更新出售卡片的信息
	/// </summary>
	public void SetData(Card data)
	{
		_card = data;

		if (_card != null) 
		{
			_cardItem.SetData (_card);
			//更新出售的信息
			int sellGold = CardUtil.GetResolveGold (_card);
			List<ItemModel> others = CardUtil.GetResolveMaterials (_card);

			// Gold goes in at index 0. For example, two materials give three entries: slots 0 to 2
			// are shown and the rest are hidden. Entries beyond the slot count are not shown.
			others.Insert (0, new ItemModel (1, sellGold));

			for (int i = 0, length = KnapItems.Length; i < length; i++) 
			{
				bool active = i < others.Count;

				KnapItems [i].gameObject.SetActive (active);

				// activeInHierarchy also checks parent objects, so the slots receive data only
				// while the window itself is active.
				if (KnapItems [i].gameObject.activeInHierarchy) 
				{
					KnapItems [i].SetData (others [i]);
				}
			}
		}
	}



	private void OnRemoveCard()
	{
		// The remove message can concern any card, so the window closes only when this card is
		// gone.
		bool find = Singleton<ProxyCard>.Instance.IsRealCard(_card.Uid);
		if (!find)
		{
			Invoke_Close();
		}
	}

	#region PublicFunc

	/// <summary>
	/// 卡片分解
	/// </summary>
	public void Invoke_Break()
	{
		//卡片是否加入卡组的判定
		MSG.CardGroupData group = Singleton<ProxyCard>.Instance.GetCardGroupByUID(_card.Uid);
		// A non-null group means the card is in a deck. The confirmation names the group, and
		// BreakCard runs only on OK.
		if (group != null)
		{
            TooltipUI.Instance.OpenOKCancelTooltip(
                string.Format(TextUtil.BreakCardTip, group.GroupName),
                TextUtil.OK, 
                TextUtil.Cancel,
                BreakCard);
		}
		else
		{
			BreakCard();
		}
	}

	private void BreakCard()
	{
		//分解
		List<uint> cUids = new List<uint>();
		cUids.Add(_card.Uid);

		// Sends a one-element uid list. The window closes later through OnRemoveCard, not here.
		Singleton<ProxyCard>.Instance.MSG_CARDBREAKCARD_REQ(cUids, MSG.BreakCardReqMsg.type.BREAK_BY_SELF);
	}

	#endregion
}
