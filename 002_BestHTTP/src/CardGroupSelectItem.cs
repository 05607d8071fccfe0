/*
 * Draws one slot in the card group selection list in one of three states: locked (with its unlock
 * level), empty, or holding a group, which is marked as in use when it is the equipped one. Clicks
 * are forwarded to the nearest parent that implements ICardGroupHandle, which is the selection
 * screen. Delete asks for confirmation before it sends the delete request.
 */
using MSG;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class CardGroupSelectItem : UIItemBase<CardGroupModel>
{
    public GameObject ItemParent;

    public GameObject UsedObj;
    public GameObject EmptyObj;
    public GameObject LockObj;
    public Text LockText;

    CardGroupItem _cardGroupItem;

    public Button DeleteObj;

    ICardGroupHandle cardGroupClick;

    protected override void OnLoad()
    {
        base.OnLoad();

        // Looks the handler up once, in the parent chain, and caches it for Invoke_Select.
        if(cardGroupClick == null)
            cardGroupClick = GetComponentInParent<ICardGroupHandle>();
    }

    public override void SetData(CardGroupModel data)
    {

        base.SetData(data);

        //空格子状态控制                  
        bool isLock = CardUtil.IsNullOrEmpty(data.CardGroupData);
        // A slot is empty only when its UUID list exists and has no entries; a null list does not
        // count as empty.
        bool isEmpty = data.CardGroupData.CardUUID != null && data.CardGroupData.CardUUID.Count <= 0;

        ItemParent.SetActive(!isLock && !isEmpty);
        UsedObj.SetActive(!isLock && !isEmpty);
        EmptyObj.SetActive(!isLock && isEmpty);
        LockObj.SetActive(isLock);

        if (isLock)
        {
            // Slot positions are 0-based, so the unlock level is looked up for Index+1; for
            // example, slot 0 uses 1.
            int unlockLv = CardUtil.GetUnlockPlayerLv(data.Index + 1);

            //卡组格子解锁条件：玩家等级达到xx级

            LockText.text = string.Format(TextUtil.CardGroupUnlockLv, unlockLv);

        }else if (!isEmpty)
        {
         
            //设置显示中的卡段

            if (_cardGroupItem == null)
            {
                // The inner group view is built lazily under ItemParent and reused when the cell
                // is recycled.
                _cardGroupItem = ToolUtils.CreateItem<CardGroupItem>(ItemParent.gameObject);
            }

            if (_cardGroupItem != null)
            {
                _cardGroupItem.SetData(data.CardGroupData);
            }

            // Overrides the earlier UsedObj setting so the in-use mark appears only on the group
            // stored in SyncRankMsg.card_group.
            UsedObj.SetActive(data.CardGroupData.GroupID == Singleton<ProxyRank>.Instance.SyncRankMsg.card_group);
        }

    }


    public void Invoke_Select()
    {
        if (!CardUtil.IsNullOrEmpty(_data.CardGroupData))
        {
            if (cardGroupClick != null)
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
            // The delete request is sent only from the OK callback, so Cancel leaves the group
            // unchanged.
            TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.CardGroupConfirmDel, TextUtil.OK, TextUtil.Cancel,
             () =>
             {
                 Singleton<ProxyCard>.Instance.SendDeleteCardGroup((int)_data.CardGroupData.GroupID);
             });
        }
    }
}
