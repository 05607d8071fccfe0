/*
 * One cell of the system shop grid: shows a card, its price and a sold-out marker. OnLoad reuses
 * an existing OneCardItem under oneCardParent or instantiates one from the prefab, and SetData
 * then fills it. When is_sell is true, the sold-out marker shows, the sign and public-time objects
 * are greyed, and clicks are ignored. Clicking an unsold item opens SystemCardModelUI with its
 * data.
 */
using MSG;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SystemCardGridItem : UIItemBase<msg_SystemShopItem>, IPointerClickHandler
{
    /// <summary>
    /// 卡片放置的位置
    /// </summary>
    public Transform oneCardParent;

    /// <summary>
    /// 卡片价格 点券
    /// </summary>
    public Text Price;

    /// <summary>
    /// 卡片 售完物品
    /// </summary>
    public GameObject SellOutObj;

    //标牌（限量卡牌标牌）
    public GameObject SignCardObj;

    // 公示时间（上下架时间）
    public GameObject PublicTimeObj;

    private OneCardItem _onecardItem;

    protected override void OnLoad()
    {
        base.OnLoad();
        _onecardItem = oneCardParent.GetComponentInChildren<OneCardItem>();
        if (_onecardItem == null)
        {
            var goRes = ResourcesManager.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem");
            _onecardItem = ToolUtils.AddChild<OneCardItem>(oneCardParent.gameObject, goRes);
        }
    }

    /// <summary>
    /// 加载页签的数据
    /// </summary>
    public override void SetData(msg_SystemShopItem data)
    {
        base.SetData(data);

        // Null data leaves the cell's previous contents in place.
        if (data == null)
            return;

        Price.text = string.Empty;

        Card _curCard = new Card(data.card_id,1,0);
        if (_curCard != null)
        {
            // 设置卡
            _onecardItem.SetData(_curCard);
        }
        // 购买价格
        Price.text = data.price +"";
        // The marker and the colours below all depend on is_sell, so they always agree with
        // whether the click is allowed.
        SellOutObj.SetActive(data.is_sell);
        // 如果出售的状态
        if (!data.is_sell)
        {
            ToolUtils.SetColor(SignCardObj, ToolUtils.UIWhiteColor);
            ToolUtils.SetColor(PublicTimeObj, ToolUtils.UIWhiteColor);
        }
        else
        {
            ToolUtils.SetColor(SignCardObj, ToolUtils.UIGrayColor);
            ToolUtils.SetColor(PublicTimeObj, ToolUtils.UIGrayColor);
        }

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (_data != null && _data.is_sell != true)
        {
             
            SystemCardModelUI.Open(_data);
        }
    }

}
