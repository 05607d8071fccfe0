/*
 * Shows one shop entry as a cosmetic preview with its price options and a buy button. SetData
 * fills one price slot per purchase option, sets the button label from ownership, and spawns a
 * preview item from a per-instance ItemPool based on the item type. The spawned preview is kept in
 * _knapItem. It is returned to the pool before each new SetData and on disable, so a reused cell
 * never holds two previews. Clicking the button opens a quantity chooser only for items not yet
 * owned; clicking the cell itself asks ProxyUser to look up the item.
 */
using MSG;
using NorlaLix;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShopFacadeItem : UIItemBase<ShopConfig.shop>, IPointerClickHandler
{
    public GameObject PriceTrans;
    public GameObject OrTextObj;
    public Button BuyBtn;
    public Text BuyText;
    public Transform ItemParent;
    protected override void OnLoad()
    {
        base.OnLoad();
        // Registered once on load, so SetData can run many times without stacking click handlers.
        BuyBtn.onClick.AddListener(Invoke_Buy);
    }

    /// <summary>
    /// The currently spawned preview, or null when the item type has no preview or the card back
    /// lookup failed.
    /// </summary>
    private UIItemBase _knapItem;
    ItemPool _itemPool = new ItemPool();
    public override void SetData(ShopConfig.shop data)
    {
        base.SetData(data);
        var gems = ShopHelper.GetBuyInfos(data);
        // Passing true also returns inactive slots, so slots hidden by a previous SetData can be
        // shown again. Example: 3 slots and 2 options show slots 0 and 1 and hide slot 2.
        var knapItems = PriceTrans.GetComponentsInChildren<KnapsackItem>(true);
        for (int i = 0, len = knapItems.Length; i < len; i++)
        {
            bool isActive = gems != null && i < gems.Count;
            knapItems[i].gameObject.SetActive(isActive);
            if (isActive)
            {
                knapItems[i].Set(gems[i]);
            }
        }
        // The "or" separator appears only with at least two price options. With a single option
        // only one price slot shows.
        OrTextObj.SetActive(knapItems.Length > 0 && gems != null && gems.Count > 1);
        bool isHave = Singleton<ProxyUser>.Instance.IsHaveItem(ShopHelper.GetItemId(data));
        BuyText.text = isHave ? TextUtil.HasAlready : TextUtil.Buy;
        // The old preview goes back to the pool before a new one is spawned, so cells reused
        // across entries do not leak instances.
        _UnSpawnItem();
        var itemType = ShopHelper.GetItemType(data);
        if (itemType == 11)//标牌
        {
            _knapItem = _itemPool.Spawn("SummonerFigureItem") as UIItemBase;
            _knapItem.Set(ItemHelper.GetSummonerfigure(ShopHelper.GetItem(data)));
            ToolUtils.SetParentAndReset(_knapItem.transform, ItemParent);
        }
        else if (itemType == 12)//画廊
        {
            _knapItem = _itemPool.Spawn("PedestalItem") as UIItemBase;
            _knapItem.Set(ItemHelper.GetPedestal(ShopHelper.GetItem(data)));
            ToolUtils.SetParentAndReset(_knapItem.transform, ItemParent);
        }
        else if (itemType == 9)//系统卡盖
        {
            var cardBack = ItemHelper.GetCardBack(ShopHelper.GetItem(data));
            if (cardBack != null)
            {
                // Card backs use their own draw value as the pool key, not a fixed prefab name,
                // and are scaled to 0.36 to fit the slot.
                _knapItem = _itemPool.Spawn(cardBack.draw) as UIItemBase;
                _knapItem.Set(cardBack);
                ToolUtils.SetParentAndReset(_knapItem.transform, ItemParent);
                _knapItem.transform.localScale = Vector3.one * 0.36f;
            }
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        _UnSpawnItem();
    }

    void _UnSpawnItem()
    {
        if (_knapItem != null)
        {
            _itemPool.UnSpawn(_knapItem as IPoolObject);
            _knapItem = null;
        }
    }

    public void Invoke_Buy()
    {
        if (_data != null)
        {
            bool isHave = Singleton<ProxyUser>.Instance.IsHaveItem(ShopHelper.GetItemId(_data));
            if (!isHave)
            {
                // Owned items do nothing here, matching the label set in SetData.
                ChoicesNumberUI.Create(_data);
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (_data != null)
        {
            Singleton<ProxyUser>.Instance.LookAndOpen(ShopHelper.GetItemId(_data));
        }
    }
}
