/*
 * One card tile in the related-cards list. It wraps a OneCardItem under ItemRoot, creating one
 * from a prefab when none exists, and opens SystemCardModelUI for its card when clicked.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RelatedCardItem : UIItemBase<Card>, IPointerClickHandler
{
    public GameObject ItemRoot;

    private OneCardItem _oneCardItem;

    protected override void OnLoad()
    {
        base.OnLoad();
        _oneCardItem = ItemRoot.GetComponentInChildren<OneCardItem>();
        // An existing child OneCardItem is reused; the prefab is loaded only when there is none.
        if (_oneCardItem == null)
        {
            GameObject rPrefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem", true);
            _oneCardItem = ToolUtils.AddChild<OneCardItem>(ItemRoot, rPrefab);
        }
    }

    public override void SetData(Card data)
    {
        base.SetData(data);
        // Guards against SetData running before a OneCardItem exists.
        if (_oneCardItem != null)
        {
            _oneCardItem.SetData(data);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A click does nothing until data has been set.
        if (Data != null)
            SystemCardModelUI.Open(Data);
    }
}
