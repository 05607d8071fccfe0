/*
 * Grid cell for a card skin: the first SetData creates a CardSkinNewItem under ItemParent, and
 * every skin entry is then forwarded to that one reused item.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardSkinGridItem : UIItemBase<CardSkinConfig.cardskin>
{
    public Transform ItemParent;

    private CardSkinNewItem _cardSkinItem;

    public override void SetData(CardSkinConfig.cardskin data)
    {
        base.SetData(data);
        if (_cardSkinItem == null)
        {
            _cardSkinItem = ToolUtils.CreateItem<CardSkinNewItem>(this.ItemParent.gameObject, string.Empty);
        }
        if (_cardSkinItem != null)
        {
            _cardSkinItem.SetData(data);
        }
    }
}
