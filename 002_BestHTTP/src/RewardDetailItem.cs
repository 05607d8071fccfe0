/*
 * Shows one reward by creating a KnapsackItem under Root on the first SetData and passing each
 * later item to it.
 */
using UnityEngine;
public class RewardDetailItem : UIItemBase<ItemModel>
{
    public GameObject Root;

    private KnapsackItem _knapItem;

    public override void SetData(ItemModel data)
    {
        base.SetData(data);
        if (_knapItem == null)
        {
            _knapItem = ToolUtils.CreateItem<KnapsackItem>(Root, "KnapItem");
        }
        if (_knapItem != null)
        {
            _knapItem.SetData(data);
        }
    }
}
