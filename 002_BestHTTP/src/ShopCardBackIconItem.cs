/*
 * Shows a shop entry whose item is a card back: a CardBackItem view built from the card back's
 * draw name, plus the localized item name. The pool callbacks only toggle the GameObject's active
 * state; the click, touch and hold handlers do nothing, and OnClick with a bool returns true.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCardBackIconItem : UIItemBase<ShopConfig.shop>, IPoolObject
{
    public GameObject ItemParent;
    public Text Name;
    private CardBackItem _cardBackItem;
    private string _curName;
    public override void SetData(ShopConfig.shop data)
    {
        base.SetData(data);
        string name = ItemHelper.GetCardBack(ShopHelper.GetItem(data)).draw;
        // The child view is rebuilt only when none exists yet or the draw name differs from
        // _curName, so rebinding a pooled item to the same card back keeps its current view.
        if (_cardBackItem == null || _curName != name)
        {
            ToolUtils.DestroyChildren(ItemParent.transform);
            _cardBackItem = ToolUtils.CreateItem<CardBackItem>(ItemParent, name);
            _cardBackItem.HideName(false);
            _curName = name;
        }

        Name.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.ItemConfig, ShopHelper.GetItemId(data)));
    }

    #region IPoolObject 实现
    public POOLOBJ_TYPE PoolType { get; set; }
    public void OnSpawn()
    {
        this.gameObject.SetActive(true);
    }
    public void OnUnSpawn()
    {
        this.gameObject.SetActive(false);
    }
    public void OnClear()
    {

    }
    public bool OnClick(bool reallyClick = true, uint playerId = 0)
    {
        return true;
    }
    public void OnTouch(uint playerId)
    {

    }
    public void OnClick(uint playerId)
    {

    }
    public void OnHold(uint playerId)
    {

    }
    /// <summary>
    /// Maps the pool interface's name to the Unity object's name.
    /// </summary>
    string IPoolObject.name
    {
        get { return base.name; }
        set { base.name = value; }
    }
    #endregion

}
