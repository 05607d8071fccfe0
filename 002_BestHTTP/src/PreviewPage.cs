/*
 * Fills one page of rank previews. On load it uses the PreviewRankGridItem children already under
 * ItemParent, or, if there are none, creates RankPreviewUI.PageCount of them from a prefab and
 * places each through the UILayout. SetData then shows one slot per list entry and hides the rest.
 */
using System.Collections.Generic;
using UnityEngine;

public class PreviewPage : UIItemBase<List<RankPreview>>
{
    public GameObject ItemParent;
    public UILayout Layout;

    public PreviewRankGridItem[] PreviewRankGridItems;

    protected override void OnLoad()
    {
        base.OnLoad();

        // Slots already in the hierarchy take priority. The prefab is loaded only when none are
        // found, and the array is read again after the new children are added.
        PreviewRankGridItems = ItemParent.GetComponentsInChildren<PreviewRankGridItem>();
        if (PreviewRankGridItems == null || PreviewRankGridItems.Length <= 0)
        {
            GameObject prefab = Singleton<ResourcesManager>.Instance.ResourceLoader
                .LoadGameObject("Prefabs/UI/Item/PreviewRankGridItem");

            // One slot is created for each preview on a page, so a full page of three entries
            // fills every slot.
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
            int count = data != null ? data.Count : 0;

            for (int i = 0, len = PreviewRankGridItems.Length; i < len; i++)
            {
                // A slot is shown only if its index is within the list. A null list counts as
                // empty and hides all slots. Entries beyond the slot count are not shown.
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

        RectTransform trans = (RectTransform)obj.transform;
        // Anchors the new child to the parent's top-left corner and resets its scale before the
        // layout positions it by index.
        trans.anchorMin = new Vector2(0, 1);
        trans.anchorMax = new Vector2(0, 1);
        obj.transform.localScale = Vector3.one;

        Layout.UpdateChildPos(obj, index);
        return obj;
    }
}
