/*
 * Runs the inventory panel. UpdateUI gets the synced items, skips any with a count of zero or
 * less, and groups the rest in this order: items with a sell price, items without one, then type-1
 * items. Each group is reversed. It then pads the list with ItemModel.Empty to fill whole rows and
 * gives it to the scroll view. The selected id moves in a loop: a grid click arrives as
 * MSG_UI_PROP_GRID_ITEM, OnSelectItem stores it, and the id goes back to the slots as
 * MSG_UI_PROP_SELECT_CHANGE. JudyNextNode records the entry after the selection. The sell and use
 * buttons pass the matching ItemData to PropNumberUI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MSG;
using System.Linq;

public class PropUI : BaseUI
{
    #region Inspect

    public DynamicInfinityScrollView DynamicInfinityScrollView;

    public Text ItemName;
    public KnapsackItem knapsackItem;
    public Text ItemType;
    public Text Description;
    public Image Ico;
    public Text DescText;
    public Button SaleButton;
    public Button UseButton;
    public GameObject ItemDetail;
    public GameObject Tip;

    #endregion

    #region Private Varibles

    private List<ItemData> ItemList;
    /// <summary>
    /// The minimum number of slots shown, so the grid looks full even when there are few items.
    /// </summary>
    public int MinCount = 16;
    List<ItemModel> datas;
    /// <summary>
    /// The selected model's Type, or -1 for no selection. ShowDetail treats anything not above zero
    /// as unselected.
    /// </summary>
    private int _selectId = -1;

    #endregion

    #region Methods

    public int SelectId
    {
        get { return _selectId; }
    }

    public override void AddListener()
    {
        base.AddListener();

        Messenger.AddListener(MSG_UI.ON_SYNC_ITEM.ToString(), ON_SYNC_ITEM);

        Messenger.AddListener<int>(MSG_UI.MSG_UI_PROP_GRID_ITEM.ToString(), OnSelectItem);

    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();

        Messenger.RemoveListener(MSG_UI.ON_SYNC_ITEM.ToString(), ON_SYNC_ITEM);

        Messenger.RemoveListener<int>(MSG_UI.MSG_UI_PROP_GRID_ITEM.ToString(), OnSelectItem);
    }

    public override void Init()
    {
        base.Init();

        ItemList = new List<ItemData>();
        UpdateUI();
    }

    public override void Close(Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);

        // Clearing the selection on close means the next UpdateUI selects the first item again.
        _selectId = -1;
        DynamicInfinityScrollView.ResetUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        ItemList.Clear();
        List<ItemData> items = ProxyItem.Instance.GetSyncItems();

        List<ItemData> synthesisItems = new List<ItemData>();
        List<ItemData> equipItems = new List<ItemData>();
        List<ItemData> eggsItems = new List<ItemData>();

        if (items != null && items.Count > 0)
        {
            for (int i = 0; i < items.Count; i++)
            {
                int count = (int)items[i].num;
                // Entries with a count of zero or less are left out completely. They do not appear
                // as slots or in ItemList.
                if (count <= 0)
                {
                    continue;
                }

                int id = (int)items[i].itemid;
                ItemConfig.item item = ItemConfig.FinditemById(id);

                if(item != null)
                {
                    // Type-1 items go to their own group and skip the sell-price check.
                    if(item.type == 1)
                    {
                        eggsItems.Add(items[i]);
                        continue;
                    }

                    if (item.sell_price > 0)
                    {
                        synthesisItems.Add(items[i]);
                    }
                    else
                    {
                        equipItems.Add(items[i]);
                    }
                }
                else
                {
                    RENMERIODebuger.LogError("查找不到物品配置,Id:" + id);
                }
            }
        }
        else
        {
            RENMERIODebuger.LogError("道具里面没有物品！");
        }
        // Each group is reversed and then the groups are joined, so within a group the order is
        // the reverse of the synced order.
        eggsItems.Reverse();
        synthesisItems.Reverse();
        equipItems.Reverse();

        ItemList.AddRange(synthesisItems);
        ItemList.AddRange(equipItems);
        ItemList.AddRange(eggsItems);

        datas = ItemHelper.ConvertToItemModels(ItemList);
        // Pads up to at least MinCount and then up to the next multiple of ContainCount. For
        // example, with 10 models, MinCount 16 and ContainCount 4: v=16, no extra, 6 Empty slots
        // added. With 18 models: v=18, 18%4=2 so x=2, v=20, and 2 Empty slots are added.
        int v = datas.Count > MinCount ? datas.Count : MinCount;
        int x = 0;
        if (v % DynamicInfinityScrollView.ContainCount != 0)
        {
            x = DynamicInfinityScrollView.ContainCount - v % DynamicInfinityScrollView.ContainCount;
        }

        v = v + x;
        int q = v - datas.Count;

        for (int i = 0; i < q; i++)
        {
            datas.Add(ItemModel.Empty);
        }

        // If the previous selection is no longer in the list, for example after it was used up, it
        // is reset to -1.
        ItemModel temp = datas.Find(data => data.Type == _selectId);

        if (temp == null)
        {
            _selectId = -1;
        }

        // When nothing is selected and the first slot has an item, OnSelectItem selects it and
        // does the refresh itself. Otherwise the refresh and broadcast happen here with the
        // current selection.
        if (_selectId < 0 && datas.Count > 0 && datas[0] != ItemModel.Empty)
        {
            OnSelectItem(datas[0].Type);
        }
        else
        {
            DynamicInfinityScrollView.SetDataProvider(datas);
            ShowDetail();
            Messenger.Broadcast(MSG_UI.MSG_UI_PROP_SELECT_CHANGE.ToString(), _selectId);
        }

        JudyNextNode();

        // An empty inventory hides the detail panel and shows the tip, even if the code above
        // already changed them.
        if (ItemList.Count <= 0)
        {
            NoItemShow();
        }
    }

    /// <summary>
    /// The entry that follows the selected one, as recorded by JudyNextNode. It is null until that
    /// first finds a selection.
    /// </summary>
    private ItemModel nextNode = null;
    private void NoItemShow()
    {
        ItemDetail.gameObject.SetActive(false);
        Tip.gameObject.SetActive(true);
    }

    private void OnSelectItem(int id)
    {
        // Refreshes the grid, the broadcast and the details only when the id changes. JudyNextNode
        // runs on every call.
        if (_selectId != id)
        {
            this._selectId = id;

            if (datas != null)
            {
                DynamicInfinityScrollView.SetDataProvider(datas);
            }

            Messenger.Broadcast(MSG_UI.MSG_UI_PROP_SELECT_CHANGE.ToString(), _selectId);

            ShowDetail();
        }
        JudyNextNode();
    }

    private void ShowDetail()
    {
        // Ids of zero or below show the tip instead of details. A matched model with no Config
        // hides the detail panel and opens a small tooltip that contains the id.
        if (_selectId > 0)
        {
            Tip.gameObject.SetActive(false);

            var itemModel = datas.Find(data => data.Type == _selectId);
            if (itemModel != null)
            {
                ItemConfig.item item = itemModel.Config;
                ItemDetail.SetActive(item != null);
                if (item != null)
                {
                    knapsackItem.SetData(itemModel);

                    ItemName.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.ItemConfig, item.id));
                    ItemType.text = TextUtil.GetItemTypeName(item.type);
                    Description.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.ItemConfig, item.id, true));
                    Ico.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_Prop", "Prop_1");

                    DescText.text = item.sell_price > 0 ? item.sell_price.ToString() : String.Empty;

                    SaleButton.gameObject.SetActive(item.sell_price > 0);
                    UseButton.gameObject.SetActive(item.type != 1);
                }
                else
                {
                    TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, LanguageConfig.Get("A1302") + _selectId);
                }

            }

        }
        else
        {
            Tip.gameObject.SetActive(true);
        }
    }

    private void JudyNextNode()
    {
        bool hasSelected = false;

        int index = 0;

        // Does nothing when the list is empty or there is no selection.
        if (datas.Count <= 0 || _selectId < 0)
        {
            return;
        }

        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].Type == _selectId)
            {
                hasSelected = true;
                index = i + 1;
                break;
            }
        }

        // If the selection is missing, only _selectId changes here: it takes the remembered next
        // entry's Type, or the first entry's when that node is Empty.
        if (!hasSelected)
        {
            _selectId = nextNode != ItemModel.Empty ? nextNode.Type : datas[0].Type;
        }
        else
        {
            // The next node is the slot after the selection. When that slot is past the end or is
            // padding, it wraps to the first entry. For example, with 3 items and padding,
            // selecting the third gives index 3, which is Empty, so datas[0] is used.
            nextNode = index < datas.Count && datas[index] != ItemModel.Empty ? datas[index] : datas[0];
        }
    }

    public void Invoke_SalePropOpen()
    {
        // Matches the raw synced item whose item id equals the selected id. If nothing matches,
        // nothing opens.
        ItemData data = ItemList.Find(data1 => (int)data1.itemid == _selectId);
        if (data != null)
        {
            PropNumberUI propUI = (PropNumberUI)Singleton<UIManager>.Instance.OpenUI(global::UIType.PropNumberUI);
            propUI.SaleDisplay(data);
        }
    }

    public void Invoke_UserProp()
    {
        ItemData data = ItemList.Find(data1 => (int)data1.itemid == _selectId);
        if (data != null)
        {
            PropNumberUI propUI = (PropNumberUI)Singleton<UIManager>.Instance.OpenUI(global::UIType.PropNumberUI);
            propUI.UseDisplay(data);
        }
    }

    void ON_SYNC_ITEM()
    {
        UpdateUI();
    }

    #endregion
}
