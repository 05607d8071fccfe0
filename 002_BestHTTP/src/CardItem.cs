/*
 * Shows one card in the collection or deck-editing grid: its OneCardItem visual, plus overlays for
 * limits, counts, new, delete, break, empty and sell states. SetData resets all overlays and draws
 * the card. UpdateLimit then checks the card against the deck being edited and sets one of three
 * limit flags. OnBeginDrag uses those flags, refusing to drag a limited card, or else spawns a
 * CardDragItem and broadcasts an add. Clicks go through OnPointerClick to the onClick callback
 * unless a drag is in progress.
 */
using System;
using System.Collections.Generic;
using NorlaLix;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 卡牌组件
/// </summary>
public class CardItem : UIItemBase<Card>, IDragItem, IPointerClickHandler
{
    private OneCardItem _oneCardItem;
    public Animator RotationAni;
    public GameObject ItemParent;
    public Animator ItemAni;
    public Image lightObj;
    public GameObject joinCardGroupObj;
    public Text cardLimitText;
    public Text cardCountText;
    public GameObject newObj;
    public GameObject DelBtn;
    public GameObject BreakObj;
    public GameObject NoCardObj;
    public GameObject EmptyObj;
    public GameObject SellObj;
    public Text EmptyText;

    /// <summary>
    /// The three limit flags are reset by SetData and UpdateLimit; IsLimit is true when any of them
    /// is set.
    /// </summary>
    private bool colorLimit;
    private bool countLimit;
    private bool usedLimit;

    [Header("限制颜色")]
    public Color LimitColor = Color.white;

    /// <summary>
    /// Deck list from the last UpdateLimit call, later passed to ProxyCard when a drag starts.
    /// </summary>
    private List<Card> _editCards;

    [Header("忽略OneCardItemText")]
    public bool IgnoreText = true;

    /// <summary>
    /// Invoked with the current card on click; it is skipped when the card is null or a drag is in
    /// progress.
    /// </summary>
    public Action<Card> onClick;

    public OneCardItem OneCardItem { get { return _oneCardItem; } }

    public bool IsLimit { get { return colorLimit || countLimit || usedLimit; } }


    public override void SetData(Card data)
    {
        base.SetData(data);
        colorLimit = false;
        countLimit = false;
        usedLimit = false;
        HideObjs();
        if (CardUtil.IsEmpty(data))
        {
            // An empty card hides any existing visual and shows the no-card overlay instead.
            SetNoCardAtive(true);

            if (_oneCardItem != null)
            {
                _oneCardItem.gameObject.SetActive(false);
            }
            return;
        }
        if (_oneCardItem == null)
        {
            _oneCardItem = ToolUtils.CreateItem<OneCardItem>(ItemParent, string.Empty);
        }
        if (_oneCardItem != null)
        {
            _oneCardItem.gameObject.SetActive(true);
            _oneCardItem.SetData(data);
        }
        // The sell marker is considered only while the card detail UI is open and on top.
        BaseUI ui = Singleton<UIManager>.Instance.GetCurUI(UIType.CardDetailUI);
        if (ui != null)
        {
            bool isOpen = ui.IsTop();
            if (isOpen)
            {
                SetSellAtive(Singleton<ProxyCard>.Instance.AllowSell(data.Uid));
            }
        }

        // Must come after HideObjs, because hiding the limit text clears the gray state; only uid
        // 9999 is grayed.
        SetItemGray(data.Uid == 9999u);
    }

    public void SetItemGray(bool isGray)
    {
        if (_oneCardItem != null)
        {
            _oneCardItem.SetItemGray(isGray, IgnoreText);
        }
    }

    /// <summary>
    /// Evaluates the card against the deck being edited, setting at most one limit and showing the
    /// remaining copy count.
    /// </summary>
    public void UpdateLimit(List<Card> cards)
    {
        _editCards = cards;

        colorLimit = false;
        countLimit = false;
        usedLimit = false;
        HideObjs();
        //卡组颜色限制
        var limit = CardUtil.IsColorLimit(cards, _data.colour, _data.colourNumber);
        if (limit)
        {
            SetColourLimitText();
        }
        else
        {
            int usingCount = 0;
            // Counts deck cards that are the same card id plus those linked to it through group in
            // either direction, e.g. two copies and one grouped card give 3.
            if (cards != null)
            {
                foreach (var card in cards)
                {
                    if (card.card.id == _data.card.id)
                    {
                        usingCount++;
                    }
                    if (card.card.id == _data.card.group || card.card.group == _data.card.id)
                    {
                        usingCount++;
                    }
                }
            }

            //卡牌总数限制
            var totalCount = Singleton<ProxyCard>.Instance.GetCardCount((uint)_data.card.id);
            // Copies owned minus copies in use, e.g. 3 owned and 3 used leaves 0 and marks the
            // card used up.
            int leftCount = totalCount - usingCount;
            if (leftCount <= 0)
            {
                SetBeenFinshed();
            }
            else if (usingCount >= _data.cardGrade.deck_num)
            {
                SetCountLimitText();
            }
            // A count of zero or less hides the count label.
            SetCount(leftCount);
        }

        if (IsLimit)
        {
            _oneCardItem.HideCardQualityFx();
        }
    }

    /// <summary>
    /// Resets every overlay; SetNoCardAtive runs before SetEmptyAtive, so the empty overlay always
    /// ends hidden here.
    /// </summary>
    private void HideObjs()
    {
        SetCountTextActive(false);
        SetLightActive(false);
        SetJoinCardGroupActive(false);
        SetLimitTextActive(false);
        SetNewActive(false);
        SetDelBtnActive(false);
        SetBreakObjActive(false);
        SetNoCardAtive(false);
        SetEmptyAtive(false);
        SetSellAtive(false);
    }

    public void SetColourLimitText()
    {
        colorLimit = true;
        SetLimitTextActive(true);
        cardLimitText.text = TextUtil.Card_Color_Limit;
    }

    public void SetCountLimitText()
    {
        countLimit = true;
        SetLimitTextActive(true);
        cardLimitText.text = TextUtil.Card_Count_Limit;
    }

    public void SetBeenFinshed()
    {
        usedLimit = true;
        SetLimitTextActive(true);
        cardLimitText.text = TextUtil.Card_Used_Limit;
    }

    public void SetCount(int count)
    {
        SetCountTextActive(count > 0); 
        cardCountText.text = count.ToString();
    }

    /// <summary>
    /// Showing the limit text tints the card with LimitColor, and hiding it clears the gray state.
    /// </summary>
    public void SetLimitTextActive(bool value)
    {
        cardLimitText.transform.parent.gameObject.SetActive(value);
        if (value)
        {
            if (_oneCardItem != null)
            {
                _oneCardItem.SetColor(LimitColor, IgnoreText);
            }
        }
        else
        {
            SetItemGray(value);
        }
    }

    public void SetCountTextActive(bool value)
    {
        cardCountText.transform.parent.gameObject.SetActive(value);
    }

    public void SetNewActive(bool value)
    {
        newObj.SetActive(value);
    }

    /// <summary>
    /// 卡牌亮光效
    /// </summary>
    /// <param name="value"></param>
    public void SetLightActive(bool value)
    {
        // The glow sprite depends on whether the card is a strategy card; with no card data the
        // glow is forced off.
        if (value)
        {
            if (_data != null && _data.card != null)
            {
                if (_data.card.type == (int)Define.CardType.strategy)
                {
                    lightObj.sprite = UIPathDefines.GetSpriteByPath("Atlas_CardBoard", "group_pic_21");
                }
                else
                {
                    lightObj.sprite = UIPathDefines.GetSpriteByPath("Atlas_CardBoard", "group_pic_22");
                }
                lightObj.SetNativeSize();
            }
            else
            {
                value = false;
            }
        }

        lightObj.gameObject.SetActive(value);
    }

    public void SetJoinCardGroupActive(bool value)
    {
        joinCardGroupObj.SetActive(value);
    }

    public void SetDelBtnActive(bool value)
    {
        DelBtn.SetActive(value);
    }

    public void SetBreakObjActive(bool value)
    {
        BreakObj.SetActive(value);
    }

    public void SetNoCardAtive(bool value)
    {
        NoCardObj.gameObject.SetActive(value);
        // The empty overlay is tied to the shared Card.EmptyLock reference, not to the argument,
        // and its text is cleared.
        bool isEmptyCard = _data == Card.EmptyLock;
        SetEmptyAtive(isEmptyCard);
        if (isEmptyCard)
        {
            EmptyText.text = string.Empty;
        }
    }

    public void SetEmptyAtive(bool value)
    {
        EmptyObj.SetActive(value);
    }

    public void SetSellAtive(bool value)
    {
        SellObj.SetActive(value);
    }

    #region 拖动接口
    public void OnBeginDrag()
    {
        // Limited cards cannot be dragged; only a color limit broadcasts a message so the editor
        // can react.
        if (IsLimit)
        {
            RENMERIODebuger.LogALNOZO("受限禁止拖动");
            if (colorLimit)
            {
                Messenger.Broadcast(MSG_CARD.MSG_CARD_EDIT_LIMIT_COLOR.ToString());
            }
            return;
        }
        // The dragged card is chosen by ProxyCard from the card id and the current edit list; no
        // drag starts if it returns null.
        var dragCard = Singleton<ProxyCard>.Instance.GetCardByMaxLv((uint)_data.card.id, _editCards);
        if (dragCard != null)
        {
            if (UIDragDropRoot.root != null)
            {
                var item = CardDragItem.Create(UIDragDropRoot.root);
                item.SetData(dragCard);
                // Registers the new object as the active drag object under the drag root.
                UIDragDropRoot.dragObj = item.gameObject;
            }
            //这里不等拖动结束，因为中间过程也算添加过张牌了
            Messenger.Broadcast(MSG_CARD.MSG_CARD_EDIT_ADD.ToString(), _data);
        }
    }

    public void OnDrag(Vector2 screenPoint)
    {
    }

    public void OnEndDrag()
    {
    }
    #endregion

    public void OnClick()
    {
        var drag = GetComponent<UIDragItem>();
        // Suppresses the click that ends a drag.
        if (drag != null && drag.IsDrag)
        {
            return;
        }
        if (onClick != null && _data != null)
        {
            onClick(_data);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OnClick();
    }
}
