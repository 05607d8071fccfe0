/*
 * Grid cell that shows one Card by placing a fresh OneCardItem prefab instance inside itself at
 * 40% scale. OnLoad loads the prefab once. Each SetData destroys the cell's existing children
 * before building the new view, so the cell holds one card view at a time.
 */
using UnityEngine;

public class AwardCardGridItem : UIItemBase<Card>
{
    public OneCardItem _onecardItem;

    private GameObject _item;

    protected override void AddListener()
    {
        base.AddListener();
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        _item = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem");
    }

    public override void SetData(Card data)
    {
        base.SetData(data);
        ToolUtils.DestroyChildren(transform);
        var item = Instantiate(_item);
        ToolUtils.SetParentAndReset(item.transform, transform);
        // Scale and position are set after parenting so the card sits centered and shrunk within
        // the cell.
        item.transform.localScale = Vector3.one * 0.4f;
        item.transform.localPosition = Vector3.zero;
        _onecardItem = item.GetComponent<OneCardItem>();
        _onecardItem.SetData(data);
    }
}
