/*
 * Shows one card offered in another player's store, with its price, an invite border and a
 * publicity countdown, and opens the card display for buying when clicked. SetData builds a Card
 * from the store entry for the nested OneCardItem. Update refreshes the countdown every frame for
 * as long as TimeShow leaves isupdate set.
 */
using MSG;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class OtherCardGridItem : UIItemBase<PersonCard>, IPointerClickHandler
{
    public Transform oneCardParent;
    public OneCardItem oneCardItem;
    public Image signBorder;
    public Text saleprice;
    public Transform publicData;
    public Text publicTime;
    public Transform saleTransform;
    
    public Image _bg;
    public Sprite blackfirstbg;

    private Card _card;
    GameObject _item;
    private bool isupdate = false;

    void Update()
    {
        if (isupdate == true)
        {
            TimeShow();
        }
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        oneCardItem = oneCardParent.GetComponentInChildren<OneCardItem>();
        if (oneCardItem == null)
        {
            _item= Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem", true, false);
            oneCardItem = ToolUtils.AddChild<OneCardItem>(oneCardParent.gameObject, _item);
        }
    }

    public override void SetData(PersonCard data)
    {
        base.SetData(data);
        ShowTip();
        // PersonCard.Empty and FirstEmpty are padding entries; like null, they hide every part of
        // the cell and skip the countdown.
        if (data == null || data == PersonCard.FirstEmpty || data == PersonCard.Empty)
        {
            ShowTransform(false);
            return;
        }

        ShowTransform(true);
        _card = new Card(data.ItemID, data.CardLevel,0);
        oneCardItem.SetData(_card);
        signBorder.gameObject.SetActive(data.ShopInviting);
        // Concatenating with string.Empty turns the price into text.
        saleprice.text = data.ItemPrice + string.Empty;

        TimeShow();
    }

    void TimeShow()
    {
        // When Beoverdue returns true for the publicity time, the remaining time is shown and
        // polling continues; otherwise the countdown is hidden and polling stops.
        if (ToolUtils.Beoverdue(_data.PublicityTime))
        {
            publicData.gameObject.SetActive(true);
            publicTime.text = ToolUtils.getSecond(_data.PublicityTime);
            isupdate = true;
        }
        else
        {
            publicData.gameObject.SetActive(false);
            isupdate = false;
        }
    }

    void ShowTransform(bool isShow)
    {
        oneCardParent.gameObject.SetActive(isShow);
        signBorder.gameObject.SetActive(isShow);
        publicData.gameObject.SetActive(isShow);
        saleTransform.gameObject.SetActive(isShow);
    }

    void ShowTip()
    {
    }

    /// <summary>
    /// 显示卡牌
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (_data != null && _data != PersonCard.Empty && _data != PersonCard.FirstEmpty)
        {
            // The display mode and card are stored on ProxyStore before OpenUI, so they are
            // already set when the display UI opens.
            Singleton<ProxyStore>.Instance.cardDisplayType =  CardDisplayType.Buy;
            Singleton<ProxyStore>.Instance.personCard = _data;
            Singleton<UIManager>.Instance.OpenUI(UIType.CardModelDisplayUI);
        }
    }
}
