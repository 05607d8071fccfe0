/*
 * Shows one card-deck slot in one of three states: locked with the player level that unlocks it,
 * empty, or filled with a CardGroupItem and an in-use mark. Taps go to the ICardGroupHandle found
 * among its parents; deletes send a request to ProxyCard after a confirmation.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class DeckItem : UIItemBase<CardGroupModel>
{
    public GameObject ItemParent;
    public GameObject UsedObj;
    public GameObject EmptyObj;
    public GameObject LockObj;
    public Text LockText;
    private CardGroupItem _cardGroupItem;
    public Button DeleteObj;
    private ICardGroupHandle cardGroupClick;
    protected override void OnLoad()
    {
        base.OnLoad();

        if (cardGroupClick == null)
        {
            cardGroupClick = GetComponentInParent<ICardGroupHandle>();
        }
    }

    public override void SetData(CardGroupModel data)
    {
        base.SetData(data);
        // isUnLocked is true when CardUtil reports the group data null or empty, and it selects
        // the lock view. isEmpty needs a non-null UUID list with no cards in it.
        bool isUnLocked = CardUtil.IsNullOrEmpty(data.CardGroupData);
        bool isEmpty = data.CardGroupData.CardUUID != null && data.CardGroupData.CardUUID.Count <= 0;
        ItemParent.SetActive(!isUnLocked && !isEmpty);
        UsedObj.SetActive(!isUnLocked && !isEmpty);
        EmptyObj.SetActive(!isUnLocked && isEmpty);
        LockObj.SetActive(isUnLocked);

        if (isUnLocked)
        {
            // Index is zero-based, so slot 0 asks for the unlock level of group 1.
            int lockedPlayerLv = CardUtil.GetUnlockPlayerLv(data.Index + 1);
            LockText.text = string.Format(TextUtil.CardGroupUnlockLv, lockedPlayerLv);   
        }
        else if (!isEmpty)
        {
            if (_cardGroupItem == null)
            {
                // Created once, then reused by later SetData calls.
                _cardGroupItem = ToolUtils.CreateItem<CardGroupItem>(ItemParent, string.Empty);
            }
            if (_cardGroupItem != null)
            {
                _cardGroupItem.SetData(data.CardGroupData);
            }
            // Marked in use when this group's id equals the card_group in the rank sync message.
            UsedObj.SetActive(data.CardGroupData.GroupID == Singleton<ProxyRank>.Instance.SyncRankMsg.card_group);
        }
    }

    public void Invoke_Select()
    {
        if (!CardUtil.IsNullOrEmpty(_data.CardGroupData) && cardGroupClick != null)
        {
            cardGroupClick.OnClick(_data.CardGroupData.GroupID);
        }
    }

    public void SetDelBtn(bool isShow)
    {
        DeleteObj.gameObject.SetActive(isShow);
    }

    public void Invoke_Delete()
    {
        if (!CardUtil.IsNullOrEmpty(_data.CardGroupData))
        {
            TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.CardGroupConfirmDel, TextUtil.OK, TextUtil.Cancel, () =>
            {
                Singleton<ProxyCard>.Instance.SendDeleteCardGroup((int)_data.CardGroupData.GroupID);
            });
        }
    }
}
