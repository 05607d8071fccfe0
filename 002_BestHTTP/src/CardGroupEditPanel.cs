/*
 * Keeps an editable list of the cards in one card group and shows it in a scrolling grid. The grid
 * shows the filled slots first, then empty slots up to the current level's limit, then locked
 * slots up to the configured maximum. Messenger events raised by drag, detail and colour panels
 * add or remove cards in the shared _cards list. After each change UpdateCardPanel redraws the
 * grid, colour points, fight value and count, and it enables the save button only while the list
 * differs from the stored group. OnEditCardGroup must run before any edit event, because the
 * handlers dereference _cards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardGroupEditPanel : UISinglePanel, ICardEditor
{
    public InputField InputField;
    public Transform ColorTrans;
    public GameObject EmptyCardsTip;
    public DynamicInfinityScrollView InfinityScrollView;
    public Text CountText;
    public Button SaveBtn;

    [Header("弹出色点编辑卡牌面板")]
    public Button ColorPointBtn;
    public CardColorPointContainer ColorPointContainer;
    /// <summary>
    /// Zero means no group is loaded, so renaming is skipped while it is zero.
    /// </summary>
    private uint _editCardGroupId;
    public Text CardFight;
    private MSG.CardGroupData _cardGroupData;
    private List<Card> _cards;
    /// <summary>
    /// Holds the card added last, so the grid can scroll to it. Init and single-card removal clear
    /// it.
    /// </summary>
    private Card _curCard;

    //默认排序规则
    [TextArea]
    public string SortStr = "cost,color,cpoint,type,kind,id,lv";

    /// <summary>
    /// Each subscription here has a matching removal in ReleaseListener. Adding one without the
    /// other would leave a stale handler on the global Messenger.
    /// </summary>
    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_CARD.MSG_CARD_GROUP_UPDATE.ToString(), UpdateGroup);
        Messenger.AddListener(MSG_CARD.MSG_CARD_GROUP_NAME_UPDATE.ToString(), UpdateGroupName);
        Messenger.AddListener(MSG_CARD.MSG_CARD_REMOVE.ToString(), OnRemoveCard);
        Messenger.AddListener<Card>(MSG_CARD.MSG_CARD_EDIT_ADD_END.ToString(), OnEditAddCard);
        Messenger.AddListener<Card>(MSG_CARD.MSG_CARD_EDIT_DEL.ToString(), OnEditDelCard);
        Messenger.AddListener<Card>(MSG_CARD.MSG_CARD_EDIT_DEL_END.ToString(), OnCardEditDel);
        Messenger.AddListener<List<Card>>(MSG_CARD.MSG_CARD_EDIT_DEL_COLOR.ToString(), OnEditDelColor);
        Messenger.AddListener<List<Card>>(MSG_CARD.MSG_CARDGROUP_RECOMMOND.ToString(), OnEditRecCard);
        Messenger.AddListener(MSG_CARD.MSG_CARD_EDIT_LIMIT_COLOR.ToString(), OnColorLimit);
        Messenger.AddListener(MSG_CARD.MSG_CARD_UPDATE.ToString(), OnCardUpdate);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_GROUP_UPDATE.ToString(), UpdateGroup);
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_GROUP_NAME_UPDATE.ToString(), UpdateGroupName);
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_REMOVE.ToString(), OnRemoveCard);
        Messenger.RemoveListener<Card>(MSG_CARD.MSG_CARD_EDIT_ADD_END.ToString(), OnEditAddCard);
        Messenger.RemoveListener<Card>(MSG_CARD.MSG_CARD_EDIT_DEL.ToString(), OnEditDelCard);
        Messenger.RemoveListener<Card>(MSG_CARD.MSG_CARD_EDIT_DEL_END.ToString(), OnCardEditDel);
        Messenger.RemoveListener<List<Card>>(MSG_CARD.MSG_CARD_EDIT_DEL_COLOR.ToString(), OnEditDelColor);
        Messenger.RemoveListener<List<Card>>(MSG_CARD.MSG_CARDGROUP_RECOMMOND.ToString(), OnEditRecCard);
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_EDIT_LIMIT_COLOR.ToString(), OnColorLimit);
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_UPDATE.ToString(), OnCardUpdate);
    }

    public override void OnLoad()
    {
        base.OnLoad();
        InputField.onEndEdit.AddListener(Invoke_Input_End);
        ColorPointBtn.onClick.AddListener(Invoke_ColorPoint);
    }

    public override void Init()
    {
        base.Init();
        _curCard = null;
        InfinityScrollView.ResetUI();
    }

    private void UpdateCardPanel()
    {
        // Slot layout example: with 20 cards, a current-level maximum of 25 and a configured
        // maximum of 30, the list holds 20 cards, then 5 Card.Empty, then 5 Card.EmptyLock. When
        // either difference is negative, its loop simply adds nothing.
        int maxCount = CardUtil.GetMaxCardCountByCurLv();
        int emptyCount = maxCount - _cards.Count;
        List<Card> cards = new List<Card>();
        cards.AddRange(_cards);

        //计算空牌数量，需要先显示有牌的，放到数组后面
        for (int i = 0; i < emptyCount; i++)
        {
            cards.Add(Card.Empty);
        }

        //解锁需达到一定的卡组等级
        int configMaxCount = CardUtil.GetMaxCardCountByExpConfig();
        int lockCount = configMaxCount - cards.Count;
        for (int i = 0; i < lockCount; i++)
        {
            cards.Add(Card.EmptyLock);
        }

        // A copy is handed to the scroll view, so the placeholder slots never enter _cards.
        InfinityScrollView.SetDataProvider(cards);
        if (_curCard != null)
        {
            InfinityScrollView.LocateRenderItemAtTarget(_curCard, 0.3f);
        }
        // The colour points, fight value and count are computed from the real list only, without
        // the placeholders.
        ColorPointContainer.SetData(_cards);

        CardFight.text = string.Format(TextUtil.Card_Fight_Label, ProxyExpedition.Instance.getCardsFight(_cards));

        int curCardCount = _cards == null ? 0 : _cards.Count;
        int count = 0;
        foreach (var card in _cards)
        {
            // Entries whose Uid is 0 or 9999 are left out of the displayed count.
            if (card.Uid != 0 && card.Uid != 9999)
            {
                count++;
            }
        }
        CountText.text = TextUtil.NumFormat1(count, CardUtil.GetMaxCardCountByCurLv());
        _RefreshSaveBtn();
    }

    private void _RefreshSaveBtn()
    {
        // The group id is cast to int here, as it is in every ProxyCard lookup in this class.
        bool changed = ProxyCard.Instance.IsCardGroupChange((int)GetEditCardGroupId(), GetCards());
        SaveBtn.interactable = changed;
    }

    private void UpdateGroup()
    {
        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.Card_Group_Save_Sucess);
        // After the save confirmation arrives, the group is reloaded from ProxyCard, which
        // replaces _cards with the stored list.
        OnEditCardGroup(_editCardGroupId);
    }

    private void UpdateGroupName()
    {
        InputField.text = CardUtil.GetCardGroupName(_cardGroupData);
    }

    private void OnRemoveCard()
    {
        if (_cards != null)
        {
            // Drops every card that ProxyCard no longer reports as real, then redraws the panel.
            _cards.RemoveAll(card => !ProxyCard.Instance.IsRealCard(card.Uid));
            UpdateCardPanel();
        }
    }

    public void OnEditCardGroup(uint groupId)
    {
        _editCardGroupId = groupId;
        _cardGroupData = ProxyCard.Instance.GetGroupData((int)_editCardGroupId);
        _cards = ProxyCard.Instance.GetGroupCards((int)_editCardGroupId);

        // The list is sorted before it is registered with ProxyCard, so both see the same order.
        CardUtil.CustomSort(_cards, SortStr);
        ProxyCard.Instance.SetMyCardList(_cards);

        UpdateGroupName();

        UpdateCardPanel();                   
    }

    private void OnCardUpdate()
    {
        ProxyCard.Instance.SetMyCardList(_cards);
        UpdateCardPanel();
    }

    private void OnEditAddCard(Card card)
    {
        if (card == null)
        {
            RENMERIODebuger.LogError(" card is null");
            return;
        }

        //uid相同 id相同 数据不能进行放入
        if (!_cards.Contains(card))
        {
            if (_cards.Count < CardUtil.GetMaxCardCountByCurLv())
            {
                _cards.Add(card);
                CardUtil.CustomSort(_cards, SortStr);
                // Remembering the card lets UpdateCardPanel scroll to where the sort placed it.
                _curCard = card;
                UpdateCardPanel();
                ProxyCard.Instance.CardsFightChange(GetCards());

            }
            else
            {
                CardReplaceUI.Open(card);
            }
        }
    }

    private void OnEditDelCard(Card card)
    {
        if (_cards.Contains(card))
        {
            _cards.Remove(card);
            _curCard = null;
            UpdateCardPanel();
        }
    }

    private void OnCardEditDel(Card card)
    {
        // The fight change is broadcast only while no CardReplaceUI is open.
        if (UIManager.Instance.GetCurUI(UIType.CardReplaceUI) == null)
        {
            ProxyCard.Instance.CardsFightChange(GetCards());
        }
    }
    private void OnEditDelColor(List<Card> delCards)
    {
        if (delCards != null)
        {
            // Each card is removed at most once, and the list is sorted again before redrawing.
            for (int i = 0, iMax = delCards.Count; i < iMax; i++)
            {
                if (_cards.Contains(delCards[i]))
                {
                    _cards.Remove(delCards[i]);
                }
            }
            CardUtil.CustomSort(_cards, SortStr);
            UpdateCardPanel();
        }
    }

    private void OnEditRecCard(List<Card> addCards)
    {
        _cards.Clear();
        // From here on the panel edits the list instance it received, not a copy of it.
        _cards = addCards;
        CardUtil.CustomSort(_cards, SortStr);
        UpdateCardPanel();
    }

    private void OnColorLimit()
    {
        RENMERIODebuger.LogALNOZO("色点限制");
        ColorPointContainer.PlayLimitFx();
        // When the key is missing, the tip counts as not yet shown. The first limit hit opens the
        // rule window and stores 0, so later hits open the short tip window instead.
        var isTipening = PlayerPrefs.HasKey("ColorPointTip") ? PlayerPrefs.GetInt("ColorPointTip") > 0 : true;
        if(isTipening)
        {
            UIManager.Instance.OpenUI(UIType.ColorPointRuleUI);
            PlayerPrefs.SetInt("ColorPointTip", 0);
            PlayerPrefs.Save();
        }
        else
        {
            UIManager.Instance.OpenUI(UIType.ColorPointTipUI);
        }
    }

    public uint GetEditCardGroupId()
    {
        return _editCardGroupId;
    }

    public List<Card> GetCards()
    {
        return _cards;
    }

    /// <summary>
    /// The order matters. DEL removes the card from _cards before DEL_END recalculates the fight
    /// value for the list without it.
    /// </summary>
    public void TakeOut(Card card)
    {
        Messenger.Broadcast(MSG_CARD.MSG_CARD_EDIT_DEL.ToString(), card);
        Messenger.Broadcast(MSG_CARD.MSG_CARD_EDIT_DEL_END.ToString(), card);
    }

    public void PutIn(Card card)
    {
        // The add event is raised only when CheckEditLimit returns false.
        if (!CardUtil.CheckEditLimit(GetCards(), card, true))
        {
            Messenger.Broadcast(MSG_CARD.MSG_CARD_EDIT_ADD_END.ToString(), card);
        }
    }

    public void Invoke_Input_End(string text)
    {
        // A rename request is sent only for a loaded group, a non-empty name and a name that
        // differs from the current one. The input text is refreshed later through
        // MSG_CARD_GROUP_NAME_UPDATE.
        if (_editCardGroupId > 0 && !string.IsNullOrEmpty(text))
        {
            if (text != CardUtil.GetCardGroupName(_cardGroupData))
            {
                ProxyCard.Instance.MSG_CARDGROUP_NAME_REQ((int) _editCardGroupId, text);
            }
        }
    }

    public void Invoke_ColorPoint()
    {
        if (_cards.Count > 0)
        {
            UIManager.Instance.OpenUI(UIType.ColorPointEditUI);
        }
    }

    public void Invoke_DynamicCards()
    {
        var temp = new List<int>();
        if (_cards != null)
        {
            for (int i = 0; i < _cards.Count; i++)
            {
                int id = _cards[i].card.id;
                temp.Add(id);
            }
        }

        // The share string is the filtered group name, the encoded card ids and the colour string,
        // joined with "~". It is built first but discarded when the group has fewer than 20 cards.
        string str1 = ToolUtils.FilterWord(CardUtil.GetCardGroupName(_cardGroupData)) + "~";
        string str2 = ToolUtils.Cardgroup2string(temp) + "~";
        string str3 = ToolUtils.SetColorstr(_cards);
        str2 = str1 + str2 + str3;
        if (temp.Count < 20)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, LanguageConfig.Get("A1293"));
            return;
        }

        var shareCards = UIManager.Instance.OpenUI(UIType.ShareCardsUI) as ShareCardsUI;
        if (shareCards != null)
        {
            shareCards.Init(_cardGroupData, str2);
        }
    }

    public void Invoke_OpenCardGroupSelectUI()
    {
        UIManager.Instance.OpenUI(UIType.CardGroupSelectUI);
    }
}
