/*
 * Fills one page of the store card grid with up to PageNum StoreCardGridItem cells. OnLoad reuses
 * cells already under ItemParent, or when there are none spawns PageNum cells from the prefab and
 * places each through Layout. SetData then shows one cell per card in order and hides the rest.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreCardPageItem : UIItemBase<List<PersonCard>>
{
    [Header("一页格子数")]
    public int PageNum = 8;
    public GameObject ItemParent;
    public UILayout Layout;

    private StoreCardGridItem[] StoreCardGridItems;

    protected override void OnLoad()
    {
        base.OnLoad();
        StoreCardGridItems = ItemParent.GetComponentsInChildren<StoreCardGridItem>();
        if (StoreCardGridItems == null || StoreCardGridItems.Length <= 0)
        {
            GameObject obj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/StoreCardGridItem");
            for (int i = 0; i < PageNum; i++)
            {
                GameObject go = _AddChild(i, obj);
            }
            StoreCardGridItems = ItemParent.GetComponentsInChildren<StoreCardGridItem>();
        }
        StoreCardGridItems = ItemParent.GetComponentsInChildren<StoreCardGridItem>();
    }

    public override void SetData(List<PersonCard> data)
    {
        base.SetData(data);
        Debug.LogError("data.count: " + (data != null ? data.Count : 0));
        if (StoreCardGridItems != null)
        {
            int lenth = data != null ? data.Count : 0;
            // Example: 5 cards on 8 cells activates cells 0 to 4 and hides 5 to 7. Cards beyond
            // the cell count are not shown, and null data hides every cell.
            for (int i = 0, count = StoreCardGridItems.Length; i < count; i++)
            {
                bool active = i < lenth;
                StoreCardGridItems[i].gameObject.SetActive(active);
                if (active)
                {
                    StoreCardGridItems[i].SetData(data[i]);
                }
            }
        }
    }

    private GameObject _AddChild(int index, GameObject prefab)
    {
        GameObject go = ItemParent.AddChild(prefab);
        RectTransform rectTransform = (RectTransform)go.transform;
        // Pins each cell's anchors to the parent's top-left corner before Layout positions it by
        // index.
        rectTransform.anchorMax = new Vector2(0, 1);
        rectTransform.anchorMin = new Vector2(0, 1);
        go.transform.localScale = Vector3.one;
        Layout.UpdateChildPos(go, index);
        return go;
    }
}
