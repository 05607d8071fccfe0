/*
 * Grid cell that shows one card from an OneCardGrid entry: OnLoad finds or instantiates a child
 * OneCardItem, SetData builds a level-1 Card from the entry's id and shades it by ownership, and a
 * pointer click opens the unlock view for that same card id.
 */
using NorlaLix;

public class OneCardGridItem : UIItemBase<OneCardGrid>, UnityEngine.EventSystems.IPointerClickHandler
{
    private OneCardItem _oneCardItem;

    protected override void OnLoad()
    {
        base.OnLoad();
        _oneCardItem = gameObject.GetComponentInChildren<OneCardItem>();
        if (_oneCardItem == null)
        {
            var prefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem", true, false);
            _oneCardItem = ToolUtils.AddChild<OneCardItem>(gameObject, prefab, true);
        }
    }

    public override void SetData(OneCardGrid data)
    {
        base.SetData(data);
        Card card = new Card(data.CardID, 1, 0, false,false);
        _oneCardItem.SetData(card);
        SetGray(data.Haved);
    }

    public void SetGray(bool isGray)
    {
        // The flag is passed inverted, so SetGray(true), as SetData calls it when Haved is true,
        // restores the item's recorded colors, while false grays it.
        _oneCardItem.SetItemGray(!isGray);
    }

    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        Card card = new Card(Data.CardID, 1, 0, false,false);
        TopicUnlockUI.Open(card, false);
    }
}
