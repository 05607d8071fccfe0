using System;
using System.Collections.Generic;
using UnityEngine;

public class EditCardPageItem : UIItemBase<List<Card>>
{
    public GameObject ItemParent;
    public UILayout Layout;
    private CardItem[] _cardItems;

    [Header("CardItem缩放大小")]
    public float CardItemScale = 0.4f;

    [Header("测试创建一页卡牌Item数量")]
    public int CardCountByPage = 6;

    protected override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<Card>(MSG_CARD.MSG_CARD_EDIT_ADD_END.ToString(), OnCardAdd);
        Messenger.AddListener<Card>(MSG_CARD.MSG_CARD_EDIT_DEL_END.ToString(), OnCardDel);
        Messenger.AddListener<List<Card>>(MSG_CARD.MSG_CARD_EDIT_DEL_COLOR.ToString(), OnEditChange);
        Messenger.AddListener(MSG_CARD.MSG_CARD_UPDATE.ToString(), OnCardUpdate);
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<Card>(MSG_CARD.MSG_CARD_EDIT_ADD_END.ToString(), OnCardAdd);
        Messenger.RemoveListener<Card>(MSG_CARD.MSG_CARD_EDIT_DEL_END.ToString(), OnCardDel);
        Messenger.RemoveListener<List<Card>>(MSG_CARD.MSG_CARD_EDIT_DEL_COLOR.ToString(), OnEditChange);
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_UPDATE.ToString(), OnCardUpdate);
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        _cardItems = ItemParent.GetComponentsInChildren<CardItem>();

        if (_cardItems == null || _cardItems.Length <= 0)
        {
            var goPrefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/CardItem");
            var comp = GetComponentInParent<ICardPage>();
            int pageCount = comp != null ? comp.GetPageCount() : 0;
            for (int i = 0; i < pageCount; i++)
            {
                GameObject card = _AddChild(i, goPrefab);
                ToolUtils.GetOnly<UIDragItem>(card).Type = UIDragItem.UIDragDir.Vertical;
            }

            _cardItems = ItemParent.GetComponentsInChildren<CardItem>();
        }

        if (_cardItems != null)
        {
            for (int i = 0; i < _cardItems.Length; i++)
            {
                _cardItems[i].RotationAni.enabled = false;
            }
        }
    }

    public override void SetData(List<Card> data)
    {
        base.SetData(data);
        if (_cardItems == null)
        {
            return;
        }

        int len = data != null ? data.Count : 0;
        for (int i = 0, iMax = _cardItems.Length; i < iMax; i++)
        {
            bool active = i < len;
            _cardItems[i].gameObject.SetActive(active);
            _cardItems[i].onClick = OnClick;
            if (active)
            {
                var dragItem = ToolUtils.GetOnly<UIDragItem>(_cardItems[i].gameObject);
                var comp = GetComponentInParent<ICardEditor>();
                if (comp == null)
                {
                    Card data1 = ProxyCard.Instance.GetCardByMaxLv((uint) data[i].card.id);
                    data1 = data1 == null ? data[i] : data1;
                    _cardItems[i].SetData(data1);

                    dragItem.SetDragEnable(false);
                    //未知卡牌显示0张
                    int cardCount = ProxyCard.Instance.GetCardCount((uint) data[i].card.id);
                    _cardItems[i].SetCount(cardCount);
                    _cardItems[i].SetItemGray(cardCount <= 0);
                }
                else
                {
                    bool isReal = ProxyCard.Instance.IsRealCard(data[i].Uid);

                    if (isReal)
                    {
                        List<Card> cards = comp.GetCards();
                        Card cur = ProxyCard.Instance.GetCardByMaxLv((uint)data[i].card.id, cards);
                        if (cur == null)
                        {
                            cur = ProxyCard.Instance.GetCardByMinLv((uint)data[i].card.id);
                        }
                        dragItem.SetDragEnable(true);
                        _cardItems[i].SetData(cur);
                        _cardItems[i].UpdateLimit(cards);

                        bool isnew = ProxyCard.Instance.IsNewCard((uint)cur.card.id);
                        _cardItems[i].SetNewActive(isnew);
                    }
                    else
                    {
                        _cardItems[i].SetData(data[i]);
                        dragItem.SetDragEnable(false);
                        _cardItems[i].SetItemGray(true);
                    }
                }
    
            }
        }

        for (int i = 0; i < _cardItems.Length; i++)
        {
            GuideScript(_cardItems[i], i + 1);
        }

    }

    private void OnClick(Card card)
    {
        if (CardUtil.IsEmpty(card))
        {
            return;
        }

        ICardHandle icardHandle = GetComponentInParent<ICardHandle>();
        if (icardHandle != null)
        {
            icardHandle.OnClick(card, false);
        }
    }

    private GameObject _AddChild(int index, GameObject prefab)
    {
        GameObject obj = ToolUtils.AddChild(ItemParent, prefab);
        RectTransform rt = (RectTransform) obj.transform;
        rt.anchorMin = new Vector2(0, 1);
        rt.anchorMax = new Vector2(0, 1);
#if UNITY_5_6_OR_NEWER
        obj.transform.localScale = Vector3.one*CardItemScale;
#else
		obj.transform.localScale = Vector3.one *CardItemScale;
#endif
        Layout.UpdateChildPos(obj, index);
        return obj;
    }

    private void OnCardUpdate()
    {
        SetData(_data);
    }

    private void OnCardAdd(Card card)
    {
        SetData(_data);
    }

    private void OnCardDel(Card card)
    {
        SetData(_data);
    }

    private void OnEditChange(List<Card> cards)
    {
        SetData(_data);
    }

    [ContextMenu("Test")]
    public void Test()
    {
        ToolUtils.DestroyChildren(ItemParent.transform);

        var goPrefab = Resources.Load<GameObject>("Prefabs/UI/Item/CardItem");
        var oneCardPrefab = Resources.Load<GameObject>("Prefabs/UI/Item/OneCardItem");
        for (int i = 0; i < CardCountByPage; i++)
        {
            var parentObj = _AddChild(i, goPrefab);
            var oneCard = ToolUtils.AddChild(parentObj, oneCardPrefab);
            oneCard.transform.SetAsFirstSibling();
        }
    }

    void GuideScript(CardItem item, int index)
    {
        if (item == null || item.OneCardItem == null)
        {
            return;
        }

        var guide = item.GetComponentInChildren<GuideFlag>(true);
        if (guide != null)
        {
            guide.GuideExternId = (int)GuideExternType3.CardColorCard;
            guide.GuideExternId3 = index;
            guide.OnEnable();
        }
    }
}
