/*
 * Does the same job as PreviewPage: it fills one scroll page with up to RankPreviewUI.PageCount
 * PreviewRankGridItem slots, creating them from the prefab when ItemParent has none. It also logs
 * whether that prefab loaded. SetData shows a slot per list entry and hides the others. The slot
 * array is private here, so it can only be filled by OnLoad.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PreviewRankPageItem : UIItemBase<List<RankPreview>>
{
    public GameObject ItemParent;
    public UILayout Layout;
    private PreviewRankGridItem[] PreviewRankGridItems;

    protected override void OnLoad()
    {
        base.OnLoad();

        PreviewRankGridItems = ItemParent.GetComponentsInChildren<PreviewRankGridItem>();
        if (PreviewRankGridItems == null || PreviewRankGridItems.Length <= 0)
        {
            GameObject prefab = Singleton<ResourcesManager>.Instance.ResourceLoader
                .LoadGameObject("Prefabs/UI/Item/PreviewRankGridItem");
            // Both branches log at error level. The only difference is whether the message reports
            // the prefab as loaded or missing.
            if (prefab == null)
            {
                Debug.LogError("prefab: 为空");
            }
            else
            {
                Debug.LogError("prefab: 不为空！");
            }

            // The loop creates children whether or not the prefab loaded.
            for (int i = 0; i < RankPreviewUI.PageCount; i++)
            {
                GameObject tmp = _AddChild(i, prefab);
            }

            PreviewRankGridItems = ItemParent.GetComponentsInChildren<PreviewRankGridItem>();
        }
    }

    public override void SetData(List<RankPreview> data)
    {
        base.SetData(data);

        if (PreviewRankGridItems != null)
        {
            // With a null list the count is 0, so every slot is hidden. For example, a last page
            // holding only one preview shows slot 0 and hides slots 1 and 2.
            int count = data != null ? data.Count : 0;

            for (int i = 0, len = PreviewRankGridItems.Length; i < len; i++)
            {
                bool show = i < count;
                PreviewRankGridItems[i].gameObject.SetActive(show);

                if (show)
                {
                    PreviewRankGridItems[i].SetData(data[i]);
                }
            }
        }
    }

    private GameObject _AddChild(int index, GameObject prefab)
    {
        GameObject obj = ToolUtils.AddChild(ItemParent, prefab);

        // Pins the new child's anchors to the top-left corner and sets its scale to one before
        // UILayout places it at its index.
        RectTransform trans = (RectTransform)obj.transform;
        trans.anchorMin = new Vector2(0, 1);
        trans.anchorMax = new Vector2(0, 1);
        obj.transform.localScale = Vector3.one;

        Layout.UpdateChildPos(obj, index);
        return obj;
    }
}
