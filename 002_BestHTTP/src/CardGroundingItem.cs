/*
 * Shows one owned card as a selectable cell in the card listing grid, with its level badge, grade
 * border and a card icon prefab that follows the skin currently set for that card. Clicking the
 * cell broadcasts the card on MSG_SELECT_CARD. Every cell also listens for that message, so each
 * one can decide whether to show its own highlight. The listing screen receives the same message
 * to fill its detail panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using MSG;

public class CardGroundingItem : UIItemBase<Card>, IPointerClickHandler
{
    public Image CardLevel;
    public Image GradeBorder;
    public GameObject SelectTrans;

    public CardIcon CardIcon;
    public Transform CardIconParent;

    public Sprite[] GradeBorders;

    CardSkinsData _skinData;
    protected override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<Card>(MSG_CARDGROUNDING.MSG_SELECT_CARD.ToString(), SelectCard);
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<Card>(MSG_CARDGROUNDING.MSG_SELECT_CARD.ToString(), SelectCard);
    }


    protected override void OnLoad()
    {
        base.OnLoad();
    }
    public override void SetData(Card data)
    {
        base.SetData(data);
        if (_data != null)
        {
            CardLevel.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_CardBoard", "card_lv_" + data.Lv);
            if (data.card != null)
            {
                // GradeBorders is indexed by grade minus one, so grade 1 uses element 0 and grade
                // 3 uses element 2.
                GradeBorder.sprite = GradeBorders[data.card.grade - 1];
                _skinData = Singleton<ProxyCard>.Instance.GetCardSkinDataById(data.card.id);
            }


            CardSkinConfig.cardskin cardskin = null;
            // A now_card_skin value of 0 is treated as "no skin", and cardskin stays null so
            // SetCardSkin falls back to the card's default picture.
            if (_skinData != null && _skinData.now_card_skin != 0)
            {
                cardskin = CardSkinConfig.FindcardskinById((int)_skinData.now_card_skin);
            }
            SetCardSkin(cardskin);

            // This runs after SetCardSkin, so the mask is applied to whichever icon that call left
            // in place.
            if (CardIcon != null) CardIcon.SetMask(_data.card.type);



            // Reapplies the last broadcast selection so a reused cell gets the right highlight
            // after being given new data.
            SelectCard(_selectCard);
        }
    }


    public void OnPointerClick(PointerEventData eventData)
    {

        if (_data != null)
        {
            // Every cell, including this one, receives the broadcast in SelectCard, and only the
            // cell whose _data matches turns its SelectTrans on.
            Messenger.Broadcast<Card>(MSG_CARDGROUNDING.MSG_SELECT_CARD.ToString(), _data);
        }
    }


    Card _selectCard;
    /// <summary>
    /// Stores the card from the latest broadcast and shows the highlight only when it is the same
    /// object as this cell's data.
    /// </summary>
    void SelectCard(Card card)
    {
        _selectCard = card;
        SelectTrans.SetActive(_selectCard != null && _selectCard == _data);
    }

    string _tempStr;
    /// <summary>
    /// The icon GameObject's name is used as a cache key. When it already equals the picture to
    /// show, the reload is skipped. Otherwise the old icon is destroyed and Prefabs/Card/{picture}
    /// is instantiated under CardIconParent, with its position reset to zero, its scale set to 1
    /// and its name set to the picture.
    /// </summary>
    public void SetCardSkin(CardSkinConfig.cardskin cardskin)
    {
        
        if (cardskin != null)
        {
            _tempStr = cardskin.skin_card_pic;
        }
        else
        {
            _tempStr = _data.card.pic;
        }
        if (CardIcon != null && CardIcon.gameObject.name == _tempStr)
        {
            return;
        }
        if (CardIcon != null)
        {
            ToolUtils.DestroyMyself(CardIcon.gameObject);
        }
        GameObject prefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject(string.Format("Prefabs/Card/{0}", _tempStr));

        if (prefab != null)
        {
            GameObject newobj = GameObject.Instantiate<GameObject>(prefab);
            newobj.transform.SetParent(CardIconParent);
            (newobj.transform as RectTransform).anchoredPosition3D = Vector3.zero;
            newobj.transform.localScale = Vector3.one * 1f;
            CardIcon = newobj.GetComponent<CardIcon>();
            CardIcon.gameObject.name = _tempStr;
        }

    }
}
