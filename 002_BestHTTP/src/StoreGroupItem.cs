/*
 * Displays one shop entry as a card-style tile with the shop name, the signboard card art and a
 * colour board. SetData first resets every part to hidden. It then shows the empty-slot object for
 * null data, or the filled layout otherwise. SetCardSkin loads the card art and reuses it when the
 * picture has not changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreGroupItem : UIItemBase<PersonShop>
{
    public GameObject NewCardGroupObj;
    public GameObject FigureObj;
    public GameObject NameObj;
    public GameObject WarningObj;
    public Transform ColorTrans;
    public RectTransform CardFigureRoot;

    private CardIcon _cardIcon;
    public Image Board;
    public Text Name;
    private Image[] _colorImages;
    string _tempStr;
    protected override void OnLoad()
    {
        base.OnLoad();
        // ColorTrans is activated before the lookup because GetComponentsInChildren without
        // includeInactive skips inactive objects.
        ColorTrans.gameObject.SetActive(true);
        _colorImages = ColorTrans.GetComponentsInChildren<Image>();
    }

    public override void SetData(PersonShop data)
    {
        base.SetData(data);
        ResetUI();

        if (data == null)
        {
            NewCardGroupObj.SetActive(true);
        }
        else
        {
            NameObj.SetActive(true);
            Name.text = data.ShopName;
            WarningObj.SetActive(false);
            ColorTrans.gameObject.SetActive(false);
            FigureObj.SetActive(true);
            SetCardSkin(data.SignboardCard.card.pic);
            // The board sprite name comes from the signboard colour, so colour 2 gives
            // "group_pic_bg_2" in Atlas_CardBoard.
            Board.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_CardBoard", "group_pic_bg_" + data.SignboardCard.colour);
            if (_cardIcon != null)
            {
                _cardIcon.SetMask("MaskUI3");
            }
        }

    }

    public void SetCardSkin(string pic)
    {
        _tempStr = pic;
        // The icon object is renamed to its picture name below, so a matching name means the right
        // art is already shown and nothing is reloaded.
        if (_cardIcon != null && _cardIcon.gameObject.name == _tempStr)
        {
            return;
        }
        if (_cardIcon != null)
        {
            ToolUtils.DestroyMyself(_cardIcon.gameObject);
        }
        GameObject go = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/Card/" + _tempStr, true);
        if (go != null)
        {
            GameObject cardIcon = GameObject.Instantiate(go) as GameObject;
            cardIcon.transform.SetParent(CardFigureRoot);
            (cardIcon.transform as RectTransform).anchoredPosition3D = Vector3.zero;
            cardIcon.transform.localScale = Vector3.one;
            _cardIcon = cardIcon.GetComponent<CardIcon>();
            _cardIcon.gameObject.name = _tempStr;
        }
    }

    private void ResetUI()
    {
        NewCardGroupObj.SetActive(false);
        FigureObj.SetActive(false);
        NameObj.SetActive(false);
        ColorTrans.gameObject.SetActive(false);
        WarningObj.SetActive(false);
    }
}
