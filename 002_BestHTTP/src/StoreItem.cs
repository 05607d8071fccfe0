/*
 * Renders one shop entry in the store list: name, merchant, card count, owner id, the signboard
 * card or a placeholder, and the owner's head with its frame. The head item is created on the
 * first SetData and reused afterwards. A tap on another player's shop stores it on ProxyStore.
 * When Beoverdue passes for its end time, it then requests the shop and opens OtherStoresUI in the
 * request's callback. Taps on the player's own shop go no further than storing it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StoreItem : UIItemBase<PersonShop>, IPointerClickHandler
{
    public Text shopName;
    public Text cardAmount;
    public Text playername;
    public Text playerId;
    public Transform oneCardItemParent;
    public Transform noSignCard;
    public Transform ShopInviting;
    public Transform myHeadParent;

    private PersonShop _personShop;//商店数据
    private OneCardItem oneCardItem;//展示卡牌
    private DBPlayerData playerData;
    private HeadAndFrameItem myheadFrameItem;

    protected override void OnLoad()
    {
        base.OnLoad();
        oneCardItem = oneCardItemParent.GetComponentInChildren<OneCardItem>();
        if (oneCardItem == null)
        {
            GameObject obj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem");
            oneCardItem = oneCardItemParent.gameObject.AddChild<OneCardItem>(obj);
        }
    }

    public override void SetData(PersonShop data)
    {
        base.SetData(data);

        _personShop = data;
        shopName.text = data.ShopName;
        playername.text = data.MerchantName;
        cardAmount.text = "X" + data.CardNum;
        playerId.text = data.PlayerId.ToString();

        // The special-stock mark shows only with a signboard card; without one, the placeholder
        // replaces the card view.
        if (data.SignboardCard != null)
        {
            oneCardItem.gameObject.SetActive(true);
            oneCardItem.transform.localScale = Vector3.one * 1.1f;
            oneCardItem.SetData(data.SignboardCard);
            noSignCard.gameObject.SetActive(false);
            ShopInviting.gameObject.SetActive(true);
        }
        else
        {
            oneCardItem.gameObject.SetActive(false);
            noSignCard.gameObject.SetActive(true);
            ShopInviting.gameObject.SetActive(false);
        }

        _SpwanItem();
    }

    public void _SpwanItem()
    {
        if (_data != null)
        {
            if (myheadFrameItem == null)
            {
                // Created once per item and scaled to 0.8; later calls only refresh its data.
                myheadFrameItem = ToolUtils.CreateItem<HeadAndFrameItem>(myHeadParent.gameObject, string.Empty);
                myheadFrameItem.transform.localScale = Vector3.one * 0.8f;
            }

            if (myheadFrameItem != null)
            {
                // Passes the avatar config id, which PersonShop.Init takes from the fallback
                // lookup when the merchant icon is unknown.
                myheadFrameItem.SetData(_data.Config.id,
                    _data.HeadFrame, _data.PlayerId.ToString()
                    );
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        playerData = Singleton<ProxyLogin>.Instance.GetDbPlayerData();
        if (_personShop != null)
        {
            // The shop is saved on the proxy before any check, including for the player's own
            // shop.
            Singleton<ProxyStore>.Instance.tempSavePersonShop = _personShop;
            // Owner and player are matched by parsing player_id to int.
            if (_personShop.PlayerId != int.Parse(playerData.player_id))
            {
                if (ToolUtils.Beoverdue(_personShop.EndTime))
                {
                    Singleton<ProxyStore>.Instance.MSG_OPEN_CARD_SHOP_REQ(_data.PlayerId, () =>
                    {
                        Singleton<UIManager>.Instance.OpenUI(UIType.OtherStoresUI);
                    });
                } 
                else
                {
                    TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, LanguageConfig.Get("B1117"));
                }
            }
        }
    }
}
