/*
 * Shows the cards held by the current edit-card UI in a view panel and an info panel, closing
 * itself when there are none. OnLoad builds both panels, then Init and every card add, delete or
 * update message rebuild them through UpdateUI. Close also shuts both panels. ReleaseListner
 * removes the same message names and handlers that AddListener registers, so the two must stay
 * matched.
 */
using UnityEngine;
using UnityEngine.UI;

public class LookEditCardUI : BaseUI
{
    public GameObject CardsViewRoot;
    public GameObject CardsInfoRoot;
    CardsViewPanel cardViewPanel;
    CardsInfoPanel cardsInfo;
    ICardEditor cardEditor;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<Card>(MSG_CARD.MSG_CARD_EDIT_ADD_END.ToString(), OnCardEditAdd);
        Messenger.AddListener<Card>(MSG_CARD.MSG_CARD_EDIT_DEL_END.ToString(), OnCardEditDel);
        Messenger.AddListener(MSG_CARD.MSG_CARD_UPDATE.ToString(), OnCardUpgrade);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener<Card>(MSG_CARD.MSG_CARD_EDIT_ADD_END.ToString(), OnCardEditAdd);
        Messenger.RemoveListener<Card>(MSG_CARD.MSG_CARD_EDIT_DEL_END.ToString(), OnCardEditDel);
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_UPDATE.ToString(), OnCardUpgrade);
    }
    #region base
    public override void Init()
    {
        base.Init();
        UpdateUI();
    }

    public override void Close(System.Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
        cardViewPanel.ClosePanel(true);
        cardsInfo.ClosePanel(true);
    }

    public override void OnLoad()
    {
        base.OnLoad();
        cardViewPanel = CardsViewPanel.Create(CardsViewRoot, 0);
        cardsInfo = CardsInfoPanel.Create(CardsInfoRoot);
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        // The card source is whatever UI is current for UIType.EditCardUI, used only if it
        // implements ICardEditor.
        var ui = (object)Singleton<UIManager>.Instance.GetCurUI(UIType.EditCardUI);

        cardEditor = ui as ICardEditor;

        // A missing editor or an empty card list closes this UI rather than showing an empty view.
        bool isEmpty = cardEditor == null || cardEditor.GetCards().Count <= 0;
        if (isEmpty == false)
        {
            cardViewPanel.SetData(cardEditor.GetCards(), cardEditor);
            // The view panel is put in LOOK_MY mode, and the info panel is given the same list
            // with 0.
            cardViewPanel.SetStatus(CardsViewPanel.EDIT_STATUE.LOOK_MY);
            cardsInfo.SetData(cardEditor.GetCards(), 0);
        }
        else
        {
            Invoke_Close();
        }
    }

    void OnCardEditAdd(Card card)
    {
        // A null card in the message triggers no refresh.
        if (card != null)
        {
            UpdateUI();
        }
    }

    void OnCardEditDel(Card card)
    {
        if (card != null)
        {
            UpdateUI();
        }
    }

    void OnCardUpgrade()
    {
        UpdateUI();
    }

    public void Invoke_Canel()
    {
        Invoke_Close();
    }
    #endregion
}
