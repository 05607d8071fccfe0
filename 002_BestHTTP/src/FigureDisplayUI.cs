/*
 * Detail and action pane for the selected look item. SedData finds the item by id in ProxyUser's
 * list for its look type and copies its status, acquisition type, prices and texts into a
 * FigureDiplay, which SetContent then renders. Figures, pedestals and magic containers use
 * LookDescPanel, a Buy button and a Change button that sends the whole current equip list. Card
 * backs use CardBackDescPanel and one button that either equips the card back or opens the buy
 * flow. Invoke_BuyWayShow opens buying and records the shop item type on ProxyUser.
 */
using Spine.Unity;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FigureDisplayUI : UISinglePanel {

    public Image TypeIco;

    public Text Name;

    public Button ChangeBtn;
    public TextMeshProUGUI ChangeTxt;

    public Button BuyBtn;
    public TextMeshProUGUI BuyTxt;

    public CardBackDescPanel CardBackDescPanel;
    public LookDescPanel LookDescPanel;

    /// <summary>
    /// Type icons indexed by FigureDiplay.SpriteID: 0 for figures, 1 for pedestals, and 2 for magic
    /// containers and card backs.
    /// </summary>
    public List<Sprite> LookTypeList;

    private ProxyUser.LookDataType _lookType;
    private int _id;

    private Define.ItemType _itemType;

    public void SedData(ProxyUser.LookDataType lookType, int id)
    {
        _lookType = lookType;
        _id = id;
        CardBackDescPanel.gameObject.SetActive(lookType == ProxyUser.LookDataType.cardBack);
        LookDescPanel.gameObject.SetActive(lookType != ProxyUser.LookDataType.cardBack);
        // Stays default-constructed when the look type is not handled, so SetContent then sees the
        // default status and type and null texts.
        FigureDiplay figureDis = new FigureDiplay();
        if (lookType == ProxyUser.LookDataType.figure)
        {
            Figure f = Singleton<ProxyUser>.Instance.GetFigureData().Find( delegate(Figure model){
                return model.FigureId == id; } );
            string cardDel = string.Empty;
            // Card-delivered figures name the card that grants them. The config's achieve field is
            // looked up as a card id, and that card's localized name is formatted into
            // TextUtil.CardDeliveryDesc. Other figures pass an empty string.
            if (f.GetFigureType == GetLookType.CardDelivery)
            {
                CardConfig.card conf = CardConfig.FindcardById(f.Config.achieve, true);
                cardDel = string.Format(TextUtil.CardDeliveryDesc, LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CardConfig, conf.id)));
            }
            figureDis = new FigureDiplay(lookType, f.Status, f.GetFigureType, 0, f.GoldPrice, f.DiamondPrice, f.Couponprice, f.Name, f.Desc, cardDel);
        }
        else if (lookType == ProxyUser.LookDataType.pedestal)
        {
            Pedestal p = Singleton<ProxyUser>.Instance.GetPedestalData().Find( delegate(Pedestal model){
                return model.PedestalId == id; } );
            figureDis = new FigureDiplay(lookType, p.Status, p.GetPedestalType, 1, p.GoldPrice, p.DiamondPrice, p.Couponprice, p.Name, p.Desc, string.Empty);
        }
        else if (lookType == ProxyUser.LookDataType.magiccontainer)
        {
            MagicContainer m = Singleton<ProxyUser>.Instance.GetMagicContainerData().Find( delegate(MagicContainer model){
                return model.WeaponID == id; } );
            figureDis = new FigureDiplay(lookType, m.Status, m.GetMagicContainerType, 2,m.GoldPrice, m.DiamondPrice, m.Couponprice, m.Name, m.Desc, string.Empty);
        }
        else if (lookType == ProxyUser.LookDataType.cardBack)
        {
            CardBack c = Singleton<ProxyUser>.Instance.GetCardBackData().Find(delegate(CardBack model){
                return model.CardBackId == id; });
            figureDis = new FigureDiplay(lookType, c.Status, c.GetFigureType, 2, c.GoldPrice, c.DiamondPrice, c.Couponprice, c.Name, c.Desc, string.Empty);
        }
        else
        {
            RENMERIODebuger.LogError("未找到这个类型 lookType: " + lookType);
        }
        if (figureDis != null)
        {
            SetContent(figureDis);
        }
    }

    private void SetContent(FigureDiplay figureDisplay)
    {
        ChangeBtn.gameObject.SetActive(true);
        // For items other than card backs, this Buy visibility is provisional; ShowDisplay
        // replaces it based on status and acquisition type.
        BuyBtn.gameObject.SetActive(figureDisplay.LookDataType != ProxyUser.LookDataType.cardBack);
        if (figureDisplay.LookDataType !=  ProxyUser.LookDataType.cardBack)
        {
            ShowDisplay(figureDisplay.Status, figureDisplay.LookType, figureDisplay.Gold, figureDisplay.Diamond, figureDisplay.Ticket, figureDisplay.Name, figureDisplay.Content, figureDisplay.CardDel);
            // Compares the id with the synced equipped id for the matching slot. When they match,
            // LookDescPanel switches to its already-equipped view after ShowDisplay has filled it.
            bool isAlreadyGetLook = false;
            if (figureDisplay.LookDataType == ProxyUser.LookDataType.figure )
            {
                isAlreadyGetLook = _id == Singleton<ProxyUser>.Instance.SyncCharMsg.skin;
            }
            else if (figureDisplay.LookDataType == ProxyUser.LookDataType.pedestal )
            {
                isAlreadyGetLook = _id == Singleton<ProxyUser>.Instance.SyncCharMsg.pedestal;
            }
            else if (figureDisplay.LookDataType == ProxyUser.LookDataType.magiccontainer )
            {
                isAlreadyGetLook = _id == Singleton<ProxyUser>.Instance.SyncCharMsg.artifact;
            }
            if (isAlreadyGetLook)
            {
                AlreadyGetLookUI(figureDisplay.Name, figureDisplay.Content);
            }
        }
        else
        {
            CardBackDisplay(figureDisplay.Status, figureDisplay.LookType, figureDisplay.Gold, figureDisplay.Diamond, figureDisplay.Ticket);
        }
        SetName(figureDisplay.Name);
        SetDescSprite(figureDisplay.SpriteID);
    }

    #region Private Action
    private void SetDescSprite(int spriteId)
    {
        // LookTypeList needs an entry at every SpriteID that SedData passes, which means indices 0
        // to 2.
        TypeIco.sprite = LookTypeList[spriteId];
    }

    private void SetName(string name)
    {
        Name.text = name;   
    }

    private void ShowDisplay(FigureStatus _status, GetLookType _getLookType, float _gold = 0, float _diamond = 0, float _ticket = 0, string name =  "" , string content = "", string CardDeliveryDesc = "" )
    {
        LookDescPanel.SetData(_status, _getLookType, _gold, _diamond, _ticket, name, content, CardDeliveryDesc);
        // Buy shows only for items not yet owned whose acquisition type is not Achievement,
        // InitGet or CardDelivery. An owned item or a card-delivered one gets no Buy button.
        bool isShowBtn = (_getLookType != GetLookType.Achievement) && (_status != FigureStatus.Already) && (_getLookType != GetLookType.InitGet) && (_getLookType != GetLookType.CardDelivery);
        BuyBtn.gameObject.SetActive(isShowBtn);
        // Handlers are assigned with =, so each call replaces the previous click handler instead
        // of adding another one.
        EventTriggerListener.Get(BuyBtn.gameObject).onClick = Invoke_BuyWayShow;
        ChangeTxt.text = LanguageConfig.Get("A1109");
        EventTriggerListener.Get(ChangeBtn.gameObject).onClick = Invoke_ChangeReq;
    }

    private void AlreadyGetLookUI(string name, string content)
    {
        LookDescPanel.SetAlreadyGetLook(name, content);
    }

    private void CardBackDisplay(FigureStatus _status, GetLookType _getLookType, float _gold = 0, float _diamond = 0, float _ticket = 0)
    {
        CardBackDescPanel.gameObject.SetActive(true);
        CardBackDescPanel.SetData(_status, _getLookType, _gold, _diamond, _ticket);
        // For an owned card back, the button equips it and shows only when it is not the card back
        // in use. For an unowned one, the button opens the buy flow and shows unless the card back
        // is an Achievement type or is the one in use. For example, an owned card back that is
        // already equipped hides the button.
        bool isShow = false;
        if (_status == FigureStatus.Already)
        {
            isShow = Singleton<ProxyUser>.Instance.SyncCharMsg.card_background != _id;
        }
        else
        {
            isShow = !(_getLookType == GetLookType.Achievement) && Singleton<ProxyUser>.Instance.SyncCharMsg.card_background != _id;
        }

        ChangeBtn.gameObject.SetActive(isShow);
        if (_status == FigureStatus.Already)
        {
            ChangeTxt.text = LanguageConfig.Get("A1022");
            EventTriggerListener.Get(ChangeBtn.gameObject).onClick = Invoke_ChangeCardBack;
        }
        else
        {
            ChangeTxt.text = LanguageConfig.Get("A1028");
            EventTriggerListener.Get(ChangeBtn.gameObject).onClick = Invoke_BuyWayShow;
        }
    }
    #endregion

    #region Action
    /// <summary>
    /// If GetHaveNotBuyFilter returns a non-empty list, FigureBuyFilterUI opens and no request is
    /// sent. Otherwise the list from GetCurEquip is sent with MSG_CHANGE_CHAR_LOOK_REQ.
    /// </summary>
    public void Invoke_ChangeReq(GameObject go)
    {
        if (Singleton<ProxyUser>.Instance.GetHaveNotBuyFilter().Count > 0)
        {
            Singleton<UIManager>.Instance.OpenUI(UIType.FigureBuyFilterUI);
        }
        else
        {
            Singleton<ProxyUser>.Instance.MSG_CHANGE_CHAR_LOOK_REQ(Singleton<ProxyUser>.Instance.GetCurEquip());
        }
        
    }

    /// <summary>
    /// Sends a change request holding a single ImageData built from the current look type, cast to
    /// uint, and the current id.
    /// </summary>
    public void Invoke_ChangeCardBack(GameObject go)
    {
        MSG.ImageData imageData = new MSG.ImageData();
        imageData.look_type = (uint)_lookType;
        imageData.look_id = (uint)_id;
        List<MSG.ImageData> _imageDataList = new List<MSG.ImageData>();
        _imageDataList.Add(imageData);
        Singleton<ProxyUser>.Instance.MSG_CHANGE_CHAR_LOOK_REQ(_imageDataList);
    }

    /// <summary>
    /// Maps the look type to its shop item type. An unmapped type is only logged, and the previous
    /// _itemType is reused.
    /// </summary>
    public void Invoke_BuyWayShow(GameObject go)
    {
        if (_lookType == ProxyUser.LookDataType.figure)
        {
            _itemType = Define.ItemType.SummonerFigure;
        }
        else if (_lookType == ProxyUser.LookDataType.pedestal)
        {
            _itemType = Define.ItemType.Pedestal;
        }
        else if (_lookType == ProxyUser.LookDataType.cardBack)
        {
            _itemType = Define.ItemType.CardBack;
        }
        else if (_lookType == ProxyUser.LookDataType.magiccontainer)
        {
            _itemType = Define.ItemType.MagicContainer;
        }
        else
        {
            RENMERIODebuger.LogError("未找到这个类型_lookType: " + _lookType);
        }
        ShopConfig.shop shopConfig = ShopHelper.GetShopConfig(_itemType, _id);
        // Stored on ProxyUser so that FigureChangPanel.SuccessBuy can tell whether the completed
        // purchase was a figure. The quantity picker opens only when a shop row exists for this
        // id.
        Singleton<ProxyUser>.Instance.itemType = _itemType;
        if (shopConfig != null)
        {
            ChoicesNumberUI.Create(shopConfig);
        }
        
    }

    #endregion
}

/// <summary>
/// Read-only carrier for one display. The full constructor fills every field and the properties
/// only read them, while the parameterless constructor leaves the defaults.
/// </summary>
internal class FigureDiplay
{
    private ProxyUser.LookDataType lookDataType;
    private FigureStatus status;
    private GetLookType looktype;
    private int spriteId;
    private float gold;
    private float diamond;
    private float ticket;

    private string name;

    private string content;
    private string cardDel;

    public FigureDiplay(ProxyUser.LookDataType lookDataType, FigureStatus status, GetLookType looktype, int spriteId, float gold, float diamond, float ticket, string name, string content, string cardDel)
    {
        this.lookDataType = lookDataType;
        this.status = status;
        this.looktype = looktype;
        this.spriteId = spriteId;
        this.gold = gold;
        this.diamond = diamond;
        this.ticket = ticket;
        this.name = name;
        this.content = content;
        this.cardDel = cardDel;
    }

    public FigureDiplay()
    {
    }

    public ProxyUser.LookDataType LookDataType { get { return lookDataType; } }

    public FigureStatus Status { get { return status; } }
    public GetLookType LookType { get { return looktype; } }

    public int SpriteID { get { return spriteId; } }

    public float Gold { get { return gold; } }
    public float Diamond { get { return diamond; } }
    public float Ticket { get { return ticket; } }

    public string Name { get { return name; } }

    public string Content { get { return content; } }

    public string CardDel { get { return cardDel; } }
}
