/*
 * Acts as the card editing window, and it owns four panels. It passes listener, init and load
 * calls on to each of them, and it calls SetManager on each before that panel's OnLoad. The
 * ICardEditor calls are forwarded to CardGroupEditPanel, which holds the edited list. Save sends
 * the group's card uids only when the list differs from the stored group. Close asks for
 * confirmation in that case.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EditCardUI : BaseUI, ICardEditor, ICardHandle
{
    public CardColorPanel CardColorPanel;
    public CardsPagePanel CardsPagePanel;
    public CardGroupEditPanel CardGroupEditPanel;
    public CardsScreenPanel CardsScreenPanel;
    public CardFilterView CardFilterView;
    public GameObject ScreenBtnObj;
    public GameObject ScreenResetBtnObj;

    public override void AddListener()
    {
        base.AddListener();
        CardColorPanel.AddListener();
        CardsPagePanel.AddListener();
        CardGroupEditPanel.AddListener();
        CardsScreenPanel.AddListener();
        Messenger.AddListener<uint>(MSG_CARD.MSG_CARD_GROUP_LOOK.ToString(), OnCardGroupLook);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        CardColorPanel.ReleaseListener();
        CardsPagePanel.ReleaseListener();
        CardGroupEditPanel.ReleaseListener();
        CardsScreenPanel.ReleaseListener();
        Messenger.RemoveListener<uint>(MSG_CARD.MSG_CARD_GROUP_LOOK.ToString(), OnCardGroupLook);
    }

    public override void Init()
    {
        base.Init();
        CardColorPanel.Init();
        CardsPagePanel.Init();
        CardGroupEditPanel.Init();
        CardsScreenPanel.Init();

        ScreenBtnObj.SetActive(true);
        ScreenResetBtnObj.SetActive(false);
    }

    public override void OnLoad()
    {
        base.OnLoad();
        CardColorPanel.SetManager(this);
        CardsPagePanel.SetManager(this);
        CardGroupEditPanel.SetManager(this);
        CardsScreenPanel.SetManager(this);
        CardColorPanel.OnLoad();
        CardsPagePanel.OnLoad();
        CardGroupEditPanel.OnLoad();
        CardsScreenPanel.OnLoad();
    }

    public override void Invoke_Close()
    {
        // When changes are unsaved, the dialog's save choice saves and then closes, and its cancel
        // choice closes without saving. Either choice closes the window.
        bool changed = ProxyCard.Instance.IsCardGroupChange((int)GetEditCardGroupId(), GetCards());
        if (changed)
        {
            TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.Card_Edit_Close_Tip, TextUtil.Save, TextUtil.Cancel, () =>
            {
                Invoke_Save();
                base.Invoke_Close();
            }, () =>
            {
                base.Invoke_Close();
            }, 0, false);
        }
        else
        {
            base.Invoke_Close();
        }
    }

    public void Invoke_Save()
    {
        // A group id of zero means no group is loaded, so there is nothing to save.
        if (GetEditCardGroupId() <= 0)
        {
            return;
        }

        // A colour-limited list is refused with a tooltip before any request is sent.
        if (CardUtil.IsColorLimit(GetCards()))
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.Card_Color_Limit_Tip);
            return;
        }

        bool changed = ProxyCard.Instance.IsCardGroupChange((int)GetEditCardGroupId(), GetCards());
        if (changed)
        {
            // The uids are sent in the list's current order.
            List<uint> uidList = new List<uint>();
            foreach (var card in GetCards())
            {
                uidList.Add(card.Uid);
            }

            ProxyCard.Instance.MSG_UPDATE_CARDGROUP_REQ(GetEditCardGroupId(), uidList, false);
        }
    }

    public void Invoke_LookEditCard()
    {
        UIManager.Instance.OpenUI(UIType.LookEditCardUI);
    }

    public void Invoke_Screen()
    {
        CardsScreenPanel.OpenPanel(false);
    }

    public void Invoke_Screen_Reset()
    {
        CardFilterView.ResetData(false, true, true, true, true, false, true, false);
        ScreenBtnObj.SetActive(true);
        ScreenResetBtnObj.SetActive(false);
    }

    public uint GetEditCardGroupId()
    {
        return CardGroupEditPanel.GetEditCardGroupId();
    }

    public List<Card> GetCards()
    {
        return CardGroupEditPanel.GetCards();
    }

    public void TakeOut(Card card)
    {
        CardGroupEditPanel.TakeOut(card);
    }

    public void PutIn(Card card)
    {
        CardGroupEditPanel.PutIn(card);
    }

    public void OnClick(Card card, bool once)
    {
        if (CardUtil.IsEmpty(card))
        {
            return;
        }

        // The group edit panel is passed in, so that actions in the detail window apply to the
        // edited list.
        CardDetailUI.Open(card, once, true, CardGroupEditPanel);
    }

    private void OnCardGroupLook(uint cardGroupId)
    {
        // The group is loaded first, so that the page panel refreshes against the new card list.
        CardGroupEditPanel.OnEditCardGroup(cardGroupId);
        CardsPagePanel.UpdateUI();
    }
}
