/*
 * Shows a single shop entry for exchange. Create opens the panel through the UI manager and hands
 * the entry to SetData, which expands it into its shop group and renders. UpdateUI also runs on
 * each buy-success message. It first releases the previous icon, then shows the group's first
 * entry as a pooled icon, fills the name and description, and passes that entry to the number
 * chooser.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExChangeNumberUI : BaseUI
{
    [Header("物品名字")]
    public Text Name;
    [Header("物品详情")]
    public Text Desc;
    public Transform ItemParent;
    public ExChangeChoiceNumberItem ExChangeChoiceNumberItem;

    private UIItemBase<ShopConfig.shop> _iconItem;
    private List<ShopConfig.shop> _shopConfigs;
    private ItemPool _itemPool = new ItemPool();
    public static void Create(ShopConfig.shop shopConfig)
    {
        ExChangeNumberUI UI = Singleton<UIManager>.Instance.OpenUI(UIType.ExChangeNumberUI) as ExChangeNumberUI;
        if (UI != null)
        {
            UI.SetData(shopConfig);
        }
        else 
        {
            RENMERIODebuger.LogError("ExChangeNumber is null");
        }
    }

    public override void AddListener()
    {
        base.AddListener();
        // Re-renders after each purchase using the stored group, so SetData must have run before
        // this message arrives.
        Messenger.AddListener(MSG_SHOP.MSG_SHOP_BUY_SUCESS.ToString(), UpdateUI);

    }
    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_SHOP.MSG_SHOP_BUY_SUCESS.ToString(), UpdateUI);
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        // Releasing first keeps repeated updates from stacking icons under ItemParent.
        _UnSpwanItem();
        ShopConfig.shop shop = _shopConfigs.Count > 0 ? _shopConfigs[0] : null;
        if (shop != null)
        {
            _iconItem = _itemPool.Spawn("ShopExChangeIconItem") as UIItemBase<ShopConfig.shop>;
        }

        if (_iconItem != null)
        {
            ToolUtils.SetParentAndReset(_iconItem.transform, ItemParent);
            _iconItem.SetData(shop);
        }

        ItemModel itemModel = ShopHelper.GetItemModel(shop);
        Name.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.ItemConfig, itemModel.Config.id));
        Desc.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.ItemConfig, itemModel.Config.id, true));

        ExChangeChoiceNumberItem.SetData(shop);
    }
    public void SetData(ShopConfig.shop data)
    {

        _shopConfigs = ShopHelper.GetGroupShopConfigs(data);
        UpdateUI();
    }

    private void _UnSpwanItem() 
    {
        if (_iconItem != null)
        {
            IPoolObject telnetObj = _iconItem as IPoolObject;
            if (telnetObj != null)
            {
                _itemPool.UnSpawn(telnetObj);
            }
            else
            {
                // An icon that is not a pool object cannot be returned, so the parent's children
                // are destroyed instead.
                ToolUtils.DestroyChildren(ItemParent);
            }
            // Cleared so a later call does not release the same icon twice.
            _iconItem = null;
        }
    }
}
