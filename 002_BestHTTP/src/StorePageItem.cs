/*
 * Shows one page of shop entries using PageCount StoreItem cells, spawned from the prefab in
 * OnLoad and positioned by Layout. SetData activates one cell per shop in order and hides the
 * rest. Test, run from the context menu, anchors the prefab top-left and spawns four extra cells
 * to check the layout.
 */
using System.Collections.Generic;
using UnityEngine;

//商店页
public class StorePageItem : UIItemBase<List<PersonShop>>
{
    [Header("每页显示个数")]
    public int PageCount;
    public GameObject ItemParent;
    public UILayout Layout;

    private GameObject _storeObj;
    private StoreItem[] _storeItems;


    protected override void OnLoad()
    {
        base.OnLoad();

        _storeObj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/StoreItem");

        // Cells are spawned here even if ItemParent already holds some; every StoreItem under it
        // is then collected.
        for (int i = 0; i < PageCount; i++)
        {
            GameObject go = _AddChild(i);
        }

        _storeItems = ItemParent.GetComponentsInChildren<StoreItem>();
    }

    public override void SetData(List<PersonShop> data)
    {
        base.SetData(data);
        // Skipped if the prefab did not load. data must not be null, since its Count is read; 4
        // shops on 6 cells show cells 0 to 3.
        if (_storeObj != null)
        {
            for (int i = 0, count = _storeItems.Length; i < count; i++)
            {
                bool active = i < data.Count;
                _storeItems[i].gameObject.SetActive(active);
                if (active)
                {
                    _storeItems[i].SetData(data[i]);
                }
            }
        }
    }

    private GameObject _AddChild(int index)
    {
        GameObject go = ItemParent.AddChild(_storeObj);
        RectTransform rectTransform = (RectTransform)go.transform;

        Layout.UpdateChildPos(go, index);
        return go;
    }

    public void Invoke_Click(GameObject go)
    {
        StoreItem storeItem = go.GetComponent<StoreItem>();
        if (storeItem != null)
        {
            
        }
    }


    [ContextMenu("排序查看,测试用")]
    public void Test()
    {
        RectTransform rectTransform = (RectTransform)_storeObj.transform;
        rectTransform.anchorMin = new Vector2(0, 1);
        rectTransform.anchorMax = new Vector2(0, 1);
        for (int i = 0, count = 4; i < count; i++)
        {
            this._AddChild(i);
        }
    }
}
