/*
 * Fills one page of another player's store with up to six OtherCardGridItem cells. OnLoad uses the
 * cells already under ItemParent or, if none exist, creates six from a prefab. SetData then gives
 * each cell its entry and hides the cells beyond the list.
 */
using System.Collections.Generic;
using MSG;
using UnityEngine;
using DG.Tweening;


public class OtherCardPageItem : UIItemBase<List<PersonCard>>
{
    public GameObject ItemParent;
    public UILayout Layout;

    private OtherCardGridItem[] OtherCardGridItems;

    protected override void OnLoad()
    {
        base.OnLoad();
        OtherCardGridItems = ItemParent.GetComponentsInChildren<OtherCardGridItem>();
        if (OtherCardGridItems == null || OtherCardGridItems.Length <= 0)
        {
            GameObject _skin=Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/StoreOtherCardItem", true, false);
            // Six cells matches OtherStoresUI.PageStoreCount, which groups store entries into
            // pages of six.
            for(int i = 0; i < 6; i++)
            {
                GameObject obj = _AddChild(i, _skin);
            }
            OtherCardGridItems = ItemParent.GetComponentsInChildren<OtherCardGridItem>();
        }
    }

    public override void SetData(List<PersonCard> data)
    {
        base.SetData(data);
        if (OtherCardGridItems != null)
        {
            // A null list counts as empty, so every cell is hidden.
            int dataLength = data != null ? data.Count : 0;
            for (int i = 0, num = OtherCardGridItems.Length; i < num; i++)
            {
                bool isActive = i < dataLength;
                OtherCardGridItems[i].gameObject.SetActive(isActive);
                if (isActive)
                    OtherCardGridItems[i].SetData(data[i]);
            }
        }
    }

    GameObject _AddChild(int index, GameObject prefab)
    {
        GameObject obj = ToolUtils.AddChild(ItemParent, prefab);
        RectTransform trans = (RectTransform)obj.transform;
        // Both anchors are set to the top-left corner before Layout.UpdateChildPos positions the
        // cell for its index.
        trans.anchorMin = new Vector2(0, 1);
        trans.anchorMax = new Vector2(0, 1);
        obj.transform.localScale = Vector3.one;
        Layout.UpdateChildPos(obj, index);
        return obj;
    }

    public void Invoke_Click(GameObject go)
    {
        StoreItem item = go.GetComponent<StoreItem>();
        if (item != null)
        {
        }
    }
}
