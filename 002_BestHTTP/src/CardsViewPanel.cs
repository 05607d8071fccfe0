using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 卡组卡牌浏览: the cards of a deck in a scroll grid (DeckCardItem cells). A card click opens its
/// details; in the edit states the deck editor goes with it, so the card can be taken out there.
/// </summary>
public class CardsViewPanel : UISinglePanel, ICardHandle
{
    public enum EDIT_STATUE
    {
        Normal = 0,
        /// <summary>
        /// Viewing from the expedition screen: details without the 3D model.
        /// </summary>
        Normal2 = 1,
        Edit = 2,
        LOOK_MY = 3,
    }

    public DynamicInfinityScrollView CardsView;

    private int _status;
    private List<Card> _cards;
    private ICardEditor _cardEditor;

    public static CardsViewPanel Create(GameObject parent, int status = 0)
    {
        var obj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/CardsViewPanel");
        var panel = ToolUtils.AddChild<CardsViewPanel>(parent, obj);
        panel.SetStatus(status);
        return panel;
    }

    public void SetStatus(int status)
    {
        _status = status;
    }

    public void SetStatus(EDIT_STATUE status)
    {
        SetStatus((int)status);
    }

    public void SetData(List<Card> cards, ICardEditor cardEditor = null)
    {
        _cards = cards;
        _cardEditor = cardEditor;
        OpenPanel();
        CardsView.SetDataProvider(_cards);
    }

    public void OnClick(Card card, bool once)
    {
        if (CardUtil.IsEmpty(card))
        {
            return;
        }
        bool edit = _status == (int)EDIT_STATUE.Edit || _status == (int)EDIT_STATUE.LOOK_MY;
        CardDetailUI.Open(card, once, _status != (int)EDIT_STATUE.Normal2, edit ? _cardEditor : null);
    }
}
