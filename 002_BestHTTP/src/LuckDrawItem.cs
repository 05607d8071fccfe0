/*
 * Prize slot for a draw. It shows an ItemModel through a child KnapsackItem, which is found among
 * its children when not assigned, and toggles a selection marker. Each SetData clears the
 * selection.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 抽奖品
/// </summary>
public class LuckDrawItem : UIItemBase<ItemModel>
{
    public GameObject SelObj;
    public KnapsackItem KnapsackItem;

    protected override void OnLoad()
    {
        base.OnLoad();
        if (KnapsackItem == null)
        {
             KnapsackItem = transform.GetComponentInChildren<KnapsackItem>(true);
        }
    }

    public override void SetData(ItemModel data)
    {
        base.SetData(data);
        SetSelect(false);
        KnapsackItem.SetData(data);
    }

    public void SetSelect(bool isActive)
    {
        SelObj.SetActive(isActive);
    }
}
