/*
 * Shows one page of cards as a grid of CardItem slots. OnLoad reuses existing CardItem children,
 * or builds 10 from the CardItem prefab when there are none. SetData fills one slot per card,
 * hides the rest and tags each slot's GuideFlag with its index. Every card edit or update message
 * reruns SetData with the stored _data, so the page is redrawn whole and the message arguments are
 * not used. Clicking a slot opens TopicUnlockUI for that card unless the card is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class PictorialCardPageItem : UIItemBase<List<Card>>
{
    public GameObject ItemParent;

    public UILayout Layout;

    private CardItem[] _cardItems;

    protected override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<uint>(MSG_CARD.MSG_CARD_GROUP_LOOK.ToString(), OnEditCardGroup);
        Messenger.AddListener<Card>(MSG_CARD.MSG_CARD_EDIT_ADD_END.ToString(), OnEditChange);
        Messenger.AddListener<Card>(MSG_CARD.MSG_CARD_EDIT_DEL_END.ToString(), OnEditChange);
        Messenger.AddListener<List<Card>>(MSG_CARD.MSG_CARD_EDIT_DEL_COLOR.ToString(), OnEditChange);
        Messenger.AddListener(MSG_CARD.MSG_CARD_UPDATE.ToString(), OnCardUpdate);
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<uint>(MSG_CARD.MSG_CARD_GROUP_LOOK.ToString(), OnEditCardGroup);
        Messenger.RemoveListener<Card>(MSG_CARD.MSG_CARD_EDIT_ADD_END.ToString(), OnEditChange);
        Messenger.RemoveListener<Card>(MSG_CARD.MSG_CARD_EDIT_DEL_END.ToString(), OnEditChange);
        Messenger.RemoveListener<List<Card>>(MSG_CARD.MSG_CARD_EDIT_DEL_COLOR.ToString(), OnEditChange);
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_UPDATE.ToString(), OnCardUpdate);
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        _cardItems = ItemParent.GetComponentsInChildren<CardItem>();
        // New slots are created only when the parent has no CardItem children, so a page built
        // from a prefab keeps its own slots.
        if (_cardItems == null || _cardItems.Length <= 0)
        {
            GameObject prefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/CardItem", true, false);
            for (int i = 0; i < 10; i++)
            {
                GameObject item = _AddChild(i, prefab);
                UIDragItem drag = ToolUtils.GetOnly<UIDragItem>(item);
            }
            // Collected again after creation so that _cardItems holds the new slots in hierarchy
            // order.
            _cardItems = ItemParent.GetComponentsInChildren<CardItem>();
        }
    }

    public override void SetData(List<Card> data)
    {
        base.SetData(data);
        if (_cardItems != null)
        {
            // A null list counts as empty and hides every slot. With 3 cards and 10 slots, slots 0
            // to 2 are filled and 3 to 9 hidden; cards beyond the slot count are not shown.
            int count = data != null ? data.Count : 0;
            for (int i = 0, len = _cardItems.Length; i < len; i++)
            {
                bool isActive = i < count;
                _cardItems[i].gameObject.SetActive(isActive);
                if (isActive)
                {
                    UIDragItem drag = ToolUtils.GetOnly<UIDragItem>(_cardItems[i].gameObject);
                    Card card = Singleton<ProxyCard>.Instance.GetCardByMaxLv((uint)data[i].card.id, false);//获取这张牌的最高级
                    card = card == null ? data[i] : card; //如果没有持有卡，取当前数据等级
                    _cardItems[i].SetData(card);
                    drag.SetDragEnable(false);
                    // The displayed count is the number of copies held. At 0 the slot is grayed
                    // out, so unowned cards stay visible but gray.
                    int cardCount = Singleton<ProxyCard>.Instance.GetCardCount((uint)data[i].card.id);
                    _cardItems[i].SetCount(cardCount);
                    _cardItems[i].SetItemGray(cardCount <= 0);
                    _cardItems[i].SetCountTextActive(false);
                    // onClick is assigned rather than added, so repeated SetData calls leave a
                    // single handler per slot.
                    _cardItems[i].onClick = OnClick;
                }
            }
        }
        for (int i = 0; i < _cardItems.Length; i++)
        {
            GuideScript(_cardItems[i], i);
        }
    }


    private void OnClick(Card card)
    {
        if (CardUtil.IsEmpty(card))
        {
            return;
        }
        TopicUnlockUI.Open(card, false, true);
    }

    /// <summary>
    /// 添加一个item
    /// </summary>
    /// <param name="index"></param>
    /// <param name="prefab"></param>
    private GameObject _AddChild(int index, GameObject prefab)
    {
        GameObject child = ToolUtils.AddChild(ItemParent, prefab);
        RectTransform rectt = (RectTransform)child.transform;
        // Anchoring both corners at the top-left makes the child's anchored position count from
        // the parent's top-left corner.
        rectt.anchorMin = new Vector2(0, 1);
        rectt.anchorMax = new Vector2(0, 1);
        child.transform.localScale = Vector3.one * GameConfig.Instance.CardEditScale;
        Layout.UpdateChildPos(child, index);
        return child;
    }

    private void OnEditCardGroup(uint groupId)
    {
        SetData(_data);
    }

    private void OnCardUpdate()
    {
        SetData(_data);
    }

    private void OnEditChange(Card card)
    {
        SetData(_data);
    }

    /// <summary>
    /// Overload for the colour-delete message, which carries a list; Messenger listeners are typed,
    /// so each payload type needs its own method.
    /// </summary>
    private void OnEditChange(List<Card> cards)
    {
        SetData(_data);
    }

    /// <summary>
    /// --test
    /// </summary>
    [ContextMenu("Test")]
    public void Test()
    {
        ToolUtils.DestroyChildren(ItemParent.transform);
        GameObject prefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/CardItem", true, false);
        GameObject prefab1 = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem", true, false);
        for (int i = 0; i < 10; i++)
        {
            GameObject item = _AddChild(i, prefab);
            GameObject item1 = ToolUtils.AddChild(item, prefab1);
            // Moved to first sibling so it is drawn beneath the card item's other children.
            item1.transform.SetAsFirstSibling();
        }
    }

    private void GuideScript(CardItem item,int index) {
        // Slots without a OneCardItem get no guide index.
        if (null == item || null == item.OneCardItem) {
            return;
        }
        GuideFlag gf = item.GetComponentInChildren<GuideFlag>(true);
        if (null != gf) {
            gf.GuideExternId3 = index;
            // OnEnable is called again after GuideExternId3 is set, so it runs with the slot index
            // even when the object was already enabled.
            gf.OnEnable();
        }
    }
}
