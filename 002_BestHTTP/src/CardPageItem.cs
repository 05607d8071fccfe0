/*
 * Fills one page of card slots. On load it reuses the CardItem children under ItemParent; if there
 * are none, it creates as many from a prefab as the parent ICardPage reports per page. SetData
 * shows one slot per card and hides the rest. Each shown slot gets the highest-level copy from
 * ProxyCard and the owned count, and unowned slots are grayed. Card add, delete, group and update
 * messages all rerun SetData on the stored data, and slot clicks go to the nearest parent
 * ICardHandle.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardPageItem : UIItemBase<List<Card>>
{
    public GameObject ItemParent;
    public UILayout Layout;
    /// <summary>
    /// Set in OnLoad. Its length fixes how many cards this page can show, and cards in the data
    /// past that length are not displayed.
    /// </summary>
    private CardItem[] _cardItems;

    [Header("测试创建一页卡牌Item数量")]
    public int CardCountByPage = 6;//测试创建

    protected override void AddListener() {
        base.AddListener();
        Messenger.AddListener<uint>(MSG_CARD.MSG_CARD_GROUP_LOOK.ToString(), OnEditCardGroup);
        Messenger.AddListener<Card>(MSG_CARD.MSG_CARD_EDIT_ADD_END.ToString(), OnCardAdd);
        Messenger.AddListener<Card>(MSG_CARD.MSG_CARD_EDIT_DEL_END.ToString(), OnCardDel);        
        Messenger.AddListener<List<Card>>(MSG_CARD.MSG_CARD_EDIT_DEL_COLOR.ToString(), OnEditChange);        
        Messenger.AddListener(MSG_CARD.MSG_CARD_UPDATE.ToString(), OnCardUpdate);
    }

    protected override void ReleaseListener() {
        base.ReleaseListener();
        Messenger.RemoveListener<uint>(MSG_CARD.MSG_CARD_GROUP_LOOK.ToString(), OnEditCardGroup);
        Messenger.RemoveListener<Card>(MSG_CARD.MSG_CARD_EDIT_ADD_END.ToString(), OnCardAdd);
        Messenger.RemoveListener<Card>(MSG_CARD.MSG_CARD_EDIT_DEL_END.ToString(), OnCardDel);
        Messenger.RemoveListener<List<Card>>(MSG_CARD.MSG_CARD_EDIT_DEL_COLOR.ToString(), OnEditChange);        
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_UPDATE.ToString(), OnCardUpdate);
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        _cardItems = ItemParent.GetComponentsInChildren<CardItem>();
        // Slots already placed under ItemParent are kept, and only an empty parent gets slots
        // built here. With no ICardPage parent the count is 0 and no slots are made.
        if(null == _cardItems || _cardItems.Length<=0)
        {
            GameObject itemPrefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/CardItem");
            ICardPage page = GetComponentInParent<ICardPage>();
            int count = page == null ? 0 : page.GetPageCount();
            for(int i = 0;i < count;i++)
            {
                GameObject item = _AddChild(i, itemPrefab);
            }
            // Queried again so the array includes the slots just added.
            _cardItems = ItemParent.GetComponentsInChildren<CardItem>();
        }
    }

    public override void SetData(List<Card> data)
    {
        base.SetData(data);

        if(_cardItems!=null)
        {
            int count = null == data ? 0 : data.Count;
            int len = _cardItems.Length;
            for(int i = 0; i < len;i++)
            {
                // Example: 4 cards and 6 slots show slots 0 to 3 and hide slots 4 and 5.
                bool isValid = i < count;
                _cardItems[i].gameObject.SetActive(isValid);
                // Assigned to hidden slots too, on every call; plain assignment replaces any
                // earlier handler instead of stacking them.
                _cardItems[i].onClick = OnClick;
                if (isValid)
                {
                // 出现卡牌堆在一起情况。2369
                var card = Singleton<ProxyCard>.Instance.GetCardByMaxLv((uint)data[i].card.id);

                // Falls back to the card passed in when ProxyCard has no max-level entry for this
                // id.
                card = card == null ? data[i] : card;
                 _cardItems[i].SetData(card);
                    // The count is looked up by card id, so the badge and gray state reflect all
                    // owned copies of that card.
                    int cardcount = Singleton<ProxyCard>.Instance.GetCardCount((uint)data[i].card.id);
                    _cardItems[i].SetCount(cardcount);
                    // A count of zero or less grays the slot.
                    _cardItems[i].SetItemGray(cardcount <= 0);
                }                                
            }
        }

        for (int i = 0; i < _cardItems.Length; i++)
        {
            // Guide indices are 1-based, so the first slot gets 1.
            GuideScript(_cardItems[i], i + 1);
        }
    }

    private void OnClick(Card card)
    {
        // Empty cards ignore clicks instead of being passed to the handler.
        if (CardUtil.IsEmpty(card))
            return;

        ICardHandle handle = GetComponentInParent<ICardHandle>();
        if(handle!=null)
        {
            handle.OnClick(card, false);
        }
    }

    private GameObject _AddChild(int index,GameObject prefab)
    {
        GameObject item = ToolUtils.AddChild(ItemParent, prefab);

        RectTransform tt = item.transform as RectTransform;
        // Anchors the new slot at the top-left corner before Layout positions it by index.
        tt.anchorMin = new Vector2(0, 1);
        tt.anchorMax = new Vector2(0, 1);

        // Every created slot gets the shared card-edit scale from GameConfig.
        item.transform.localScale = Vector3.one * GameConfig.Instance.CardEditScale;

        Layout.UpdateChildPos(item, index);

        return item;
    }

    private void OnEditCardGroup(uint groupId) {
        // All five message handlers ignore their argument and redraw from the stored _data.
        SetData(_data);
    }

    private void OnCardUpdate() {
        SetData(_data);
    }

    private void OnCardAdd(Card card) {
        SetData(_data);
    }

    private void OnCardDel(Card card) {
        SetData(_data);
    }

    private void OnEditChange(List<Card> cards) {
        SetData(_data);
    }

    [ContextMenu("Test")]
    public void Test()
    {
        // Editor helper: clears the parent and builds CardCountByPage slots. Each slot gets a
        // OneCardItem moved to the first sibling position, so it draws beneath the slot's other
        // children.
        ToolUtils.DestroyChildren(ItemParent.transform);
        GameObject itemPrefab = UnityEngine.Resources.Load<GameObject>("Prefabs/UI/Item/CardItem");
        GameObject onecarditem = UnityEngine.Resources.Load<GameObject>("Prefabs/UI/Item/OneCardItem");
        for (int i = 0; i < CardCountByPage; i++)
        {
            GameObject item = _AddChild(i, itemPrefab);
            GameObject one = ToolUtils.AddChild(item, onecarditem);
            one.transform.SetAsFirstSibling();
        }
    }

    private void GuideScript(CardItem item, int index)
    {
        // Slots without a OneCardItem get no guide flag update.
        if (item == null || item.OneCardItem == null)
        {
            return;
        }

        var flag = item.GetComponentInChildren<GuideFlag>(true);
        if (flag != null)
        {
            // OnEnable is called directly after the ids are set, even when the flag is already
            // active.
            flag.GuideExternId = 11;
            flag.GuideExternId3 = index;
            flag.OnEnable();
        }
    }
}
