/*
 * Shows an item that is a card skin: its icon, the skin item's name, and the name of the card the
 * skin belongs to. The pool callbacks only toggle the GameObject's active state; the other
 * handlers do nothing, and OnClick with a bool returns true.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCardSkinIconItem : UIItemBase<ItemConfig.item>, IPoolObject
{
    public Image Icon;
    public Text SkinName;
    public Text HeroName;
    public override void SetData(ItemConfig.item data)
    {
        base.SetData(data);
        Icon.sprite = ItemHelper.GetItemSprite(data);
        // The skin's belong value is used as a card id to look up the hero's card row.
        int belong = ItemHelper.GetCardSkin(data).belong;
        SkinName.text = data.name;
        CardConfig.card card = CardConfig.FindcardById(belong, false);
        HeroName.text = card.name;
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
    public bool OnClick(bool reallyClick = true,uint playerId = 0)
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
    string IPoolObject.name
    {
        get { return base.name; }
        set { base.name = value; }
    }
    #endregion

}
