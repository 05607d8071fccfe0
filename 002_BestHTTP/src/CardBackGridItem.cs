/*
 * One cell of the card back grid, showing a CardBack's model, an owned or unowned tint, and the
 * selected, in-use and new markers. SetData rebuilds the cell's model from the CardBackConfig
 * prefab each time data arrives. The two broadcast listeners update the markers without reloading
 * the model. Clicking a non-empty cell broadcasts its id, which every cell and CardBackChangePanel
 * receive.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CardBackGridItem : UIItemBase<CardBack>, IPointerClickHandler
{
    public Transform _using;
    public Image _select;
    public Transform _newProduct;
    public Transform parent;

    private CardBackItem _cardBackItem;
    /// <summary>
    /// Chosen card back id, read during SetData to set the initial selected marker and set back to
    /// -1 afterwards.
    /// </summary>
    private int _selectid = -1;

    protected override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<int>(Define.Cardback_Select_Notify.ToString(), CardbackSelectNotify);
        Messenger.AddListener<int>(Define.SUCCESS_CHANGE_CARDBACK_Notify.ToString(), SuccessChangeCardBackNotify);
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<int>(Define.Cardback_Select_Notify.ToString(), CardbackSelectNotify);
        Messenger.RemoveListener<int>(Define.SUCCESS_CHANGE_CARDBACK_Notify.ToString(), SuccessChangeCardBackNotify);
    }

    public override void SetData(CardBack data)
    {
        base.SetData(data);

        // Markers are cleared first so a reused cell does not keep state from its previous data.
        SetSelect(false);
        SetUse(_data.CardBackId == Singleton<ProxyUser>.Instance.SyncCharMsg.card_background);
        SetNewProduct(false);
        _selectid = Singleton<ProxyUser>.Instance.GetChoiceIdByLookDataType(ProxyUser.LookDataType.cardBack);

        if (_cardBackItem != null)
        {
            // For the Empty placeholder the previous model is only hidden, not destroyed. A later
            // non-empty SetData destroys it along with the other children of parent.
            _cardBackItem.gameObject.SetActive(!(data == CardBack.Empty));
        }

        if (data == CardBack.Empty)
        {
            return;
        }

        CardBackConfig.cardback config = CardBackConfig.FindcardbackById(data.CardBackId, true);
        if(config != null)
        {
            // Old children are destroyed before a new instance is made, so the cell holds at most
            // one model.
            ToolUtils.DestroyChildren(parent);
            // The prefab path is "Prefabs/UI/Item/" followed by the config's draw name.
            GameObject modelObject = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/" + config.draw, true, false);

            _cardBackItem = Instantiate(modelObject).GetComponent<CardBackItem>();
            ToolUtils.SetParentAndReset(_cardBackItem.transform, parent);
            _cardBackItem.SetData(config);
        }
        else
        {
            ToolUtils.DestroyChildren(parent);
            _cardBackItem = null;
        }

        // If the config lookup failed, there is no model in the cell and no tint is set.
        if (_cardBackItem != null)
        {
            if (data.Status == FigureStatus.Already)
            {
                // Owned backs are shown in normal colour and unowned ones are darkened.
                ToolUtils.SetColor(_cardBackItem.gameObject, ToolUtils.UIWhiteColor);
            }
            else
            {
                ToolUtils.SetColor(_cardBackItem.gameObject, ToolUtils.UIDarkColor);
            }
        }

        SetSelect(data.CardBackId == _selectid);

        _selectid = -1;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (_data != CardBack.Empty)
        {
            // Empty cells send nothing, so a click on padding never changes the selection.
            Messenger.Broadcast<int>(Define.Cardback_Select_Notify.ToString(), _data.CardBackId);
        }
    }

    /// <summary>
    /// The argument is ignored; the in-use marker is recomputed from the synced character message.
    /// </summary>
    void SuccessChangeCardBackNotify(int select)
    {
        if (_data != null)
        {
            SetUse(_data.CardBackId == Singleton<ProxyUser>.Instance.SyncCharMsg.card_background);
        }
    }

    void CardbackSelectNotify(int select)
    {
        if (_data != null)
        {
            // Every cell receives this broadcast, so the cell whose id matches shows the marker
            // and the others clear theirs.
            SetSelect(_data.CardBackId == select);
        }
    }

    public void SetSelect(bool isSelect)
    {
        _select.gameObject.SetActive(isSelect);
    }

    public void SetNewProduct(bool isNewProduct)
    {
        _newProduct.gameObject.SetActive(isNewProduct);
    }

    public void SetUse(bool isUse)
    {
        _using.gameObject.SetActive(isUse);
    }
}
