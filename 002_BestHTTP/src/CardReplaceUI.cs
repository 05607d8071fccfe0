/*
 * Lets the player pick a card from the deck being edited, to swap it out for a given replacement
 * card. The deck comes from the current EditCardUI when it is an ICardEditor, and fills both the
 * view panel and the info panel. A MSG_CARD_CONFIRM message carrying the chosen card broadcasts
 * delete and delete-end for that card, then add-end for _replaceCard, in that order. The view then
 * closes and shows a success tooltip.
 */
using UnityEngine;

public class CardReplaceUI : BaseUI
{
    public GameObject CardsViewRoot;
    public GameObject CardsInfoRoot;
    private CardsViewPanel _cardViewPanel;
    private CardsInfoPanel _cardsInfo;
    private Card _replaceCard;

    public static void Open(Card replaceCard)
    {
        CardReplaceUI ui = Singleton<UIManager>.Instance.OpenUI(UIType.CardReplaceUI) as CardReplaceUI;
        if (ui != null)
        {
            ui.SetData(replaceCard);
        }
        else
        {
            // Only logged: when UIManager returns no CardReplaceUI, no card is set.
            RENMERIODebuger.LogError("CardReplaceUI is null");
        }
    }

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<Card>(MSG_CARD.MSG_CARD_CONFIRM.ToString(), OnCardConfirm);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener<Card>(MSG_CARD.MSG_CARD_CONFIRM.ToString(), OnCardConfirm);
    }

    public override void OnLoad()
    {
        base.OnLoad();
        // Both panels are created once on load; Close calls ClosePanel(true) on each of them every
        // time.
        _cardViewPanel = CardsViewPanel.Create(CardsViewRoot, 0);
        _cardsInfo = CardsInfoPanel.Create(CardsInfoRoot);
    }

    public override void Close(System.Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
        _replaceCard = null;
        _cardViewPanel.ClosePanel(true);
        _cardsInfo.ClosePanel(true);
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        // Nothing is filled when EditCardUI is not the current UI or does not implement
        // ICardEditor.
        ICardEditor editor = Singleton<UIManager>.Instance.GetCurUI(UIType.EditCardUI) as ICardEditor;
        if (editor != null)
        {
            _cardViewPanel.SetData(editor.GetCards());
            _cardViewPanel.SetStatus(CardsViewPanel.EDIT_STATUE.Edit);
            _cardsInfo.SetData(editor.GetCards(), 0);
        }
    }

    public void SetData(Card replaceCard)
    {
        _replaceCard = replaceCard;
        // A null replacement card leaves the panels unfilled, and a later confirm would broadcast
        // add-end with null.
        if (_replaceCard != null)
        {
            UpdateUI();
        }
    }

    private void OnCardConfirm(Card card)
    {
        if (card != null)
        {
            Messenger.Broadcast<Card>(MSG_CARD.MSG_CARD_EDIT_DEL.ToString(), card);
            Messenger.Broadcast<Card>(MSG_CARD.MSG_CARD_EDIT_DEL_END.ToString(), card);
            Messenger.Broadcast<Card>(MSG_CARD.MSG_CARD_EDIT_ADD_END.ToString(), _replaceCard);
            Invoke_Close();
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.Card_Replace_Sucess);
        }
    }

}
