using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 选牌界面: lists the cards it is opened with; a click reports the card with
/// MSG_ARENA_CARD_SELECTED (ArenaChangeCardPanel places it and closes this screen).
/// </summary>
public class CardChoiceUI : BaseUI
{
    public Transform CardParent;

    public static void Open(List<Card> cards)
    {
        CardChoiceUI ui = Singleton<UIManager>.Instance.OpenUI(UIType.CardChoiceUI) as CardChoiceUI;
        if (ui != null)
        {
            ui.SetData(cards);
        }
    }

    public void SetData(List<Card> cards)
    {
        CardParent.DestroyChildren();
        GameObject prefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/CardItem");
        for (int i = 0; i < cards.Count; i++)
        {
            CardItem item = CardParent.gameObject.AddChild<CardItem>(prefab);
            item.SetData(cards[i]);
            item.onClick = OnCardClick;
        }
    }

    private void OnCardClick(Card card)
    {
        Messenger.Broadcast<Card>(MSG_ARENA.MSG_ARENA_CARD_SELECTED.ToString(), card);
    }
}
