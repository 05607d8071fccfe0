/*
 * Shows the currently equipped card group inside a slot and keeps it in sync with card and group
 * messages. Create loads the item prefab under a parent and fills it from the group id. SetData
 * lazily builds one inner CardGroupItem and forwards the data to it. When an equip broadcast
 * arrives, the slot loads that group and records its id in the rank sync message. Invoke_OpenUI
 * opens the group selection screen, which is where that broadcast comes from.
 */
using MSG;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class CardGroupEquipItem : UIItemBase<CardGroupData>
{
    public Transform ItemRoot;

    CardGroupItem _cardGroupItem;

    public static CardGroupEquipItem Create(GameObject parent, int groupId)
    {
        GameObject cargGroupItemUIPrfab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/CardGroupEquipItem");
        GameObject go = ToolUtils.AddChild(parent, cargGroupItemUIPrfab);
        var data = Singleton<ProxyCard>.Instance.GetGroupData(groupId);
        CardGroupEquipItem item = go.GetComponent<CardGroupEquipItem>();
        item.SetData(data);
        return item;
    }

    protected override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<uint>(MSG_CARD.MSG_CARD_GROUP_EQUIP.ToString(), _UpdateCardGroup);
        Messenger.AddListener(MSG_CARD.MSG_CARD_UPDATE.ToString(), OnCardUpdate);
        Messenger.AddListener(MSG_CARD.MSG_CARD_GROUP_UPDATE.ToString(), OnCardGroupUpdate);
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<uint>(MSG_CARD.MSG_CARD_GROUP_EQUIP.ToString(), _UpdateCardGroup);
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_UPDATE.ToString(), OnCardUpdate);
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_GROUP_UPDATE.ToString(), OnCardGroupUpdate);
    }


    public override void SetData(CardGroupData data)
    {
        base.SetData(data);

        // The inner item is created only once and then reused on later SetData calls.
        if (_cardGroupItem == null)
        {
            _cardGroupItem = ToolUtils.CreateItem<CardGroupItem>(ItemRoot.gameObject);
        }

        if (_cardGroupItem != null)
        {
            _cardGroupItem.SetData(data);
        }
    }

    void _UpdateCardGroup(uint groupId)
    {
        SetData(Singleton<ProxyCard>.Instance.GetGroupData((int)groupId));
        // Writes the equipped group id into the rank sync data. CardGroupSelectItem compares
        // against this value to mark a group as in use.
        Singleton<ProxyRank>.Instance.SyncRankMsg.card_group = (int)groupId;
    }

    /// <summary>
    /// Card and group changes re-push the same _data, so the inner item redraws from the current
    /// proxy state.
    /// </summary>
    void OnCardUpdate()
    {
        SetData(_data);
    }

    void OnCardGroupUpdate()
    {
        SetData(_data);
    }


    public void Invoke_OpenUI()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.CardGroupSelectUI);
    }
}
