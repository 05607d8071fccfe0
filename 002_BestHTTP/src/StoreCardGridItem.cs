/*
 * Renders one slot of a store's card grid and reacts to taps on it. SetData sorts the slot into
 * three cases by reference: FirstEmpty (shelf prompt), Empty (opaque blank) or a real PersonCard
 * (card, price, special mark and countdown). TimeShow turns the countdown on and sets isShowTime,
 * which makes Update refresh it every frame; a card-bought message re-runs the same check. Tapping
 * a real card opens the card display, while tapping FirstEmpty leads to listing a card in the
 * player's own shop.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StoreCardGridItem : UIItemBase<PersonCard>, IPointerClickHandler
{
    public OneCardItem _oneCardItem;
    public Transform _oneCardParent;
    public Image _shopinviting;
    public Text _price;
    public Transform publicTime;
    public Text publicTimeText;
    public Transform priceTransform;
    public Image _bg;
    public Transform shelfTip;
    /// <summary>
    /// True while the countdown is shown; Update re-renders it each frame only then.
    /// </summary>
    private bool isShowTime;

    protected override void AddListener()
    {
        base.AddListener();

        Messenger.AddListener(MSG_STORE.BUY_STORE_CARD.ToString(), Buy_StoreCard_Success_Notify);
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();

        Messenger.RemoveListener(MSG_STORE.BUY_STORE_CARD.ToString(), Buy_StoreCard_Success_Notify);
    }

    private void Update()
    {
        if(isShowTime)
        {
            TimeShow();
        }
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        // Reuses a card view already under the parent, otherwise instantiates one from the prefab.
        _oneCardItem = _oneCardParent.GetComponentInChildren<OneCardItem>();
        if (_oneCardItem == null)
        {
            GameObject obj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem");
            _oneCardItem = _oneCardParent.gameObject.AddChild<OneCardItem>(obj);
        }
    }

    public override void SetData(PersonCard data)
    {
        base.SetData(data);

        // ShowTip runs before the sentinel return, so blank slots also get their tip and
        // background.
        ShowTip();

        // This is a reference comparison: any other PersonCard, even one with default fields,
        // takes the real-card path.
        if(data == PersonCard.Empty || data == PersonCard.FirstEmpty)
        {
            TransformShow(false);
            return;
        }

        TransformShow(true);
        _shopinviting.gameObject.SetActive(false);

        // A null card keeps the slot frame visible but hides the card view.
        if (data == null)
        {
            _oneCardItem.gameObject.SetActive(false);
            return;
        }
        _oneCardItem.gameObject.SetActive(true);

        // A fresh Card is built from the listing's id and level for display.
        Card card = new Card(data.ItemID, data.CardLevel, 0, false, false);
        _oneCardItem.SetData(card);

        _shopinviting.gameObject.SetActive(data.ShopInviting);
        _price.text = data.ItemPrice + string.Empty;
        TimeShow();
    }

    private void TimeShow()
    {
        // While Beoverdue returns true for the publicity time, the text shows ToolUtils.getSecond
        // of it and the flag keeps Update refreshing. Once it returns false, the countdown hides
        // and refreshing stops.
        if (ToolUtils.Beoverdue(_data.PublicityTime))
        {
            publicTime.gameObject.SetActive(true);
            publicTimeText.text = ToolUtils.getSecond(_data.PublicityTime);
            isShowTime = true;
        }
        else
        {
            publicTime.gameObject.SetActive(false);
            isShowTime = false;
        }
    }

    private void TransformShow(bool isShow)
    {
        _oneCardParent.gameObject.SetActive(isShow);
        _shopinviting.gameObject.SetActive(isShow);
        publicTime.gameObject.SetActive(isShow);
        priceTransform.gameObject.SetActive(isShow);
    }

    private void ShowTip()
    {
        // Background alpha is 1 for both sentinel slots and 0 for real cards; only FirstEmpty
        // shows the shelf tip.
        if(_data == PersonCard.FirstEmpty)
        {
            shelfTip.gameObject.SetActive(true);
            _bg.color = new Color(1, 1, 1, 1);
        }
        else if(_data == PersonCard.Empty)
        {
            shelfTip.gameObject.SetActive(false);
            _bg.color = new Color(1, 1, 1, 1);
        }
        else
        {
            shelfTip.gameObject.SetActive(false);
            _bg.color = new Color(1, 1, 1, 0);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A real card is stored on ProxyStore with the LowerFrame display type before
        // CardModelDisplayUI opens; Empty slots do nothing.
        if (_data != null && _data != PersonCard.Empty && _data != PersonCard.FirstEmpty)
        {
            Singleton<ProxyStore>.Instance.cardDisplayType = CardDisplayType.LowerFrame;
            Singleton<ProxyStore>.Instance.personCard = _data;
            Singleton<UIManager>.Instance.OpenUI(UIType.CardModelDisplayUI);
        }
        else if(_data == PersonCard.FirstEmpty)
        {
            PersonShop personShop = Singleton<ProxyStore>.Instance.GetMyShopData();
            // Listing needs the own shop's end time to pass Beoverdue and at least one owned card
            // (IsHaveCard); otherwise a tip matching the failed check is shown.
            if(ToolUtils.Beoverdue(personShop.EndTime))
            {
                if(Singleton<ProxyStore>.Instance.IsHaveCard())
                {
                    Singleton<UIManager>.Instance.OpenUI(UIType.CardGroundingUI);
                }
                else
                {
                    TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, LanguageConfig.Get("A1245"));
                }
            }
            else
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.OverdueStore);
            }
        }
    }

    /// <summary>
    /// Every cell registers for the purchase message, so each one re-checks its countdown when a
    /// card is bought.
    /// </summary>
    private void Buy_StoreCard_Success_Notify()
    {
        TimeShow();
    }
}
