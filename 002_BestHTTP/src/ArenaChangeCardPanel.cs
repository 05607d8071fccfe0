/*
 * Lets the player swap cards in their current arena deck for the alternative cards on offer, with
 * each source slot paired by position to a target card. Clicking a slot broadcasts it, and this
 * panel records the slot index and opens a chooser with the deck minus the cards already placed.
 * The chooser's selection comes back as a message and fills that slot. Replace turns the filled
 * slots into two parallel lists, deck indices and target card ids, and sends them to ProxyArena.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class ArenaChangeCardPanel : UISinglePanel
{
    public Transform SourceCardItemRoot;
    public Transform ToCardItemRoot;
    public Button CardsShowBtn;
    public Button ReplaceBtn;
    public GameObject CardsInfoRoot;

    private CardsInfoPanel _cardsInfo;
    private ArenaSourceCardItem[] _sourceCardItems;

    private ArenaToCardItem[] _toCardItems;

    /// <summary>
    /// Slot index set by Invoke_Choice_Card and read by OnSelectedCard to know where the chosen
    /// card goes; it starts at 0.
    /// </summary>
    private int _curIndex;

    private List<Card> _curCards;
    private List<Card> _toCards;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<ArenaSourceCardItem>(MSG_ARENA.MSG_ARENA_CARD_CHOICE.ToString(), Invoke_Choice_Card);
        Messenger.AddListener<Card>(MSG_ARENA.MSG_ARENA_CARD_SELECTED.ToString(), OnSelectedCard);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();

        Messenger.RemoveListener<ArenaSourceCardItem>(MSG_ARENA.MSG_ARENA_CARD_CHOICE.ToString(), Invoke_Choice_Card);
        Messenger.RemoveListener<Card>(MSG_ARENA.MSG_ARENA_CARD_SELECTED.ToString(), OnSelectedCard);
    }

    public override void OnLoad()
    {
        base.OnLoad();
        _cardsInfo = CardsInfoPanel.Create(CardsInfoRoot);
        _sourceCardItems = SourceCardItemRoot.GetComponentsInChildren<ArenaSourceCardItem>();
        _toCardItems = ToCardItemRoot.GetComponentsInChildren<ArenaToCardItem>();



        ReplaceBtn.onClick.AddListener(Invoke_Replace);
        CardsShowBtn.onClick.AddListener(Invoke_CardsShow);
    }

    public override void Init()
    {
        base.Init();
        _curCards = Singleton<ProxyArena>.Instance.GetCurCards();
        _toCards = Singleton<ProxyArena>.Instance.GetAlternativeCards();

        // Every open starts with all source slots empty, so earlier picks are not carried over.
        if (_sourceCardItems != null)
        {
            for (int i = 0, len = _sourceCardItems.Length; i < len; i++)
            {
                _sourceCardItems[i].SetData(null);
            }
        }
        if (_toCardItems != null)
        {
            for (int i = 0, len = _toCardItems.Length; i < len; i++)
            {
                // Target slots beyond the number of offered cards are hidden; with three offers
                // and five slots, slots 3 and 4 are hidden.
                bool active = i < _toCards.Count;
                _toCardItems[i].gameObject.SetActive(active);
                if (active)
                {
                    _toCardItems[i].SetData(_toCards[i]);
                }
            }
        }
        _UpdateCount();
    }

    private void _UpdateCount()
    {
        _cardsInfo.SetData(_curCards, 0);
    }

    private void OnSelectedCard(Card card)
    {
        // Guards against an index outside the slot array before filling the slot and closing the
        // chooser.
        if (_curIndex < _sourceCardItems.Length)
        {
            _sourceCardItems[_curIndex].SetData(card);
            Singleton<UIManager>.Instance.CloseUI(UIType.CardChoiceUI, false, false);
        }
    }

    /// <summary>
    /// True when at least one source slot holds a card; ArenaUI uses this to show the success tip
    /// when it leaves this panel.
    /// </summary>
    public bool IsChoiceCard()
    {
        bool result = false;
        if (_sourceCardItems != null)
        {
            for (int i = 0, len = _sourceCardItems.Length; i < len; i++)
            {
                if (_sourceCardItems[i].Data != null)
                {
                    result = true;
                    break;
                }
            }
        }
        return result;
    }

    public void Invoke_Choice_Card(ArenaSourceCardItem item)
    {
        int idx = Array.IndexOf(_sourceCardItems, item);
        if (idx > -1)
        {
            _curIndex = idx;
            // Copies the deck and removes every card already placed in a slot, so the chooser
            // never offers the same card twice.
            List<Card> lsCurCards = new List<Card>();
            foreach (Card card in _curCards)
            {
                lsCurCards.Add(card);
            }
            for (int i = 0, len = _sourceCardItems.Length; i < len; i++)
            {
                if (_sourceCardItems[i].Data != null)
                {
                    lsCurCards.Remove(_sourceCardItems[i].Data);
                }
            }
            CardChoiceUI.Open(lsCurCards);
        }
    }

    public void Invoke_Replace()
    {
        // lsSource holds positions in _curCards and lsTo holds ids of target cards. Both are
        // appended together, so entry n of each list forms one swap.
        List<int> lsSource = new List<int>();
        List<int> lsTo = new List<int>();
        if (_sourceCardItems != null)
        {
            for (int i = 0, len = _sourceCardItems.Length; i < len; i++)
            {
                if (_sourceCardItems[i].Data != null)
                {
                    int idx = _curCards.IndexOf(_sourceCardItems[i].Data);
                    if (idx > -1)
                    {
                        // A slot counts only if a target card exists at the same position. For
                        // example, slot 1 holding the deck card at index 4 adds 4 to lsSource and
                        // the id of target card 1 to lsTo.
                        if (i < _toCardItems.Length && i < _toCards.Count)
                        {
                            lsSource.Add(idx);
                            lsTo.Add(_toCardItems[i].Data.card.id);
                        }
                    }
                    else
                    {
                        RENMERIODebuger.LogError("查找不到卡牌索引");
                    }
                }
            }
        }
        int srcCount = lsSource.Count;
        if (srcCount > 0)
        {
            int toCount = lsTo.Count;
            int dif = srcCount - toCount;
            if (dif > 0)
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, string.Format(TextUtil.Arena_Choice_To_Card, dif), null);
            }
            else if (dif < 0)
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, string.Format(TextUtil.Arena_Choice_Source_Card, -dif), null);
            }
            else
            {
                Singleton<ProxyArena>.Instance.MSG_ARENA_CHANGE_CARD_REQ(lsSource, lsTo);
            }
        }
        else
        {
            // With no slots filled, the request is offered only in state 5, as a confirmed give-up
            // that sends null for both lists.
            int curState = Singleton<ProxyArena>.Instance.GetCurState();
            RENMERIODebuger.LogError(curState + string.Empty);
            if (curState == 5)
            {
                TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.Arena_Give_Up_Change_Card, TextUtil.OK, TextUtil.Cancel, () =>
                {
                    Singleton<ProxyArena>.Instance.MSG_ARENA_CHANGE_CARD_REQ(null, null);
                }, null);
            }
        }
    }

    public void Invoke_CardsShow()
    {
        CardsShowUI.Open(Singleton<ProxyArena>.Instance.GetCurCards());
    }

}
