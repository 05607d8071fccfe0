/*
 * Shows one offered target card on the card-change panel and opens its detail view when clicked
 * while holding a card.
 */
using UnityEngine;

public class ArenaToCardItem : UIItemBase<Card>
{
    private OneCardItem _oneCardItem;

    protected override void OnLoad()
    {
        base.OnLoad();
        _oneCardItem = GetComponentInChildren<OneCardItem>();
        if (_oneCardItem == null)
        {
            GameObject oneCardItemPrefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem");
            _oneCardItem = ToolUtils.AddChild<OneCardItem>(gameObject, oneCardItemPrefab);
            // Placed first among its siblings, so the card view sits behind the item's other
            // children.
            _oneCardItem.transform.SetAsFirstSibling();
        }
    }

    public override void SetData(Card data)
    {
        base.SetData(data);
        bool bNull = data == null;
        // A null card hides the whole item, not just the card view.
        gameObject.SetActive(!bNull);
        _oneCardItem.gameObject.SetActive(!bNull);
        if (!bNull)
        {
            _oneCardItem.SetData(data);
        }
    }

    public void Invoke_Click()
    {
        if (Data != null)
        {
            CardDetailUI.Open(Data);
        }
    }
}
