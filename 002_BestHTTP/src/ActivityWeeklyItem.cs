/*
 * Renders one card deck row: its localized name, its colour points, and the art of one card from
 * the deck; a click opens the full card list. SetData collects the deck's cards from its twenty
 * numbered slots and sorts them by SortStr. It then passes the last card's pic to SetCardSkin,
 * which loads and parents the card prefab and reuses it while the pic stays the same.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActivityWeeklyItem : UIItemBase<CardDeckConfig.carddeck>
{
    public Text CardGroupName;
    public Transform ColorsParent;
    public RectTransform CardFigureRoot;

    [TextArea]
    public string SortStr = "cost,color,cpoint,type,kind,id,lv";

    /// <summary>
    /// Cached once in OnLoad from ColorsParent, including its own Image if it has one.
    /// </summary>
    private Image[] colors;
    private List<Card> cards;

    private CardIcon _cardIcon;
    /// <summary>
    /// Pic name of the current art; the clone is renamed to it so that a repeated call can be
    /// detected.
    /// </summary>
    private string _tempStr;

    protected override void OnLoad()
    {
        base.OnLoad();
        if (colors == null) colors = ColorsParent.GetComponentsInChildren<Image>();
    }

    public override void SetData(CardDeckConfig.carddeck data)
    {
        base.SetData(data);
        CardGroupName.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CardDeckConfig, data.id));
        cards = GetCardGroup(data);
        // An empty deck skips SetCardSkin, so art from an earlier binding stays.
        if (cards != null && cards.Count > 0)
        {
            CardUtil.CustomSort(cards, SortStr);
            Card skinCard = cards[cards.Count - 1];
            SetCardSkin(skinCard.card.pic);
        }
        ToolUtils.SetColorPoints(colors, cards);
    }

    public void SetCardSkin(string pic)
    {
        _tempStr = pic;
        // If the pic matches the current clone, the clone is kept and not reloaded.
        if (_cardIcon != null && _cardIcon.gameObject.name == _tempStr) return;
        if (_cardIcon != null) ToolUtils.DestroyMyself(_cardIcon.gameObject);
        // Loads from "Prefabs/Card/" plus the pic name, e.g. pic "x" loads "Prefabs/Card/x"; a
        // null result adds no new art.
        GameObject obj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject(string.Format("Prefabs/Card/{0}", _tempStr), true, false);
        if (obj != null)
        {
            GameObject clone = Object.Instantiate<GameObject>(obj);
            // Parented, then reset to a zero anchored position and unit scale, which places it at
            // CardFigureRoot's anchor.
            clone.transform.SetParent(CardFigureRoot);
            (clone.transform as RectTransform).anchoredPosition3D = Vector3.zero;
            clone.transform.localScale = Vector3.one;

            _cardIcon = clone.GetComponent<CardIcon>();
            _cardIcon.gameObject.name = _tempStr;
        }
    }

    public void Invoke_OnClick()
    {
        // Opens the card list only when the deck yielded at least one card.
        if (cards != null && cards.Count > 0) CardsShowUI.Open(cards);
    }

    private List<Card> GetCardGroup(CardDeckConfig.carddeck carddeck)
    {
        List<Card> tempCards = new List<Card>();
        List<int> cardIds = new List<int>();
        List<int> cardLvs = new List<int>();
        // A slot counts only when both its id and its level are positive, e.g. slots 1 and 3
        // filled plus slot 2 with level 0 yield two ids.
        if (carddeck.card_id_1 > 0 && carddeck.card_lv_1 > 0)
        {
            cardIds.Add(carddeck.card_id_1);
            cardLvs.Add(carddeck.card_lv_1);
        }
        if (carddeck.card_id_2 > 0 && carddeck.card_lv_2 > 0)
        {
            cardIds.Add(carddeck.card_id_2);
            cardLvs.Add(carddeck.card_lv_2);
        }
        if (carddeck.card_id_3 > 0 && carddeck.card_lv_3 > 0)
        {
            cardIds.Add(carddeck.card_id_3);
            cardLvs.Add(carddeck.card_lv_3);
        }
        if (carddeck.card_id_4 > 0 && carddeck.card_lv_4 > 0)
        {
            cardIds.Add(carddeck.card_id_4);
            cardLvs.Add(carddeck.card_lv_4);
        }
        if (carddeck.card_id_5 > 0 && carddeck.card_lv_5 > 0)
        {
            cardIds.Add(carddeck.card_id_5);
            cardLvs.Add(carddeck.card_lv_5);
        }
        if (carddeck.card_id_6 > 0 && carddeck.card_lv_6 > 0)
        {
            cardIds.Add(carddeck.card_id_6);
            cardLvs.Add(carddeck.card_lv_6);
        }
        if (carddeck.card_id_7 > 0 && carddeck.card_lv_7 > 0)
        {
            cardIds.Add(carddeck.card_id_7);
            cardLvs.Add(carddeck.card_lv_7);
        }
        if (carddeck.card_id_8 > 0 && carddeck.card_lv_8 > 0)
        {
            cardIds.Add(carddeck.card_id_8);
            cardLvs.Add(carddeck.card_lv_8);
        }
        if (carddeck.card_id_9 > 0 && carddeck.card_lv_9 > 0)
        {
            cardIds.Add(carddeck.card_id_9);
            cardLvs.Add(carddeck.card_lv_9);
        }
        if (carddeck.card_id_10 > 0 && carddeck.card_lv_10 > 0)
        {
            cardIds.Add(carddeck.card_id_10);
            cardLvs.Add(carddeck.card_lv_10);
        }
        if (carddeck.card_id_11 > 0 && carddeck.card_lv_11 > 0)
        {
            cardIds.Add(carddeck.card_id_11);
            cardLvs.Add(carddeck.card_lv_11);
        }
        if (carddeck.card_id_12 > 0 && carddeck.card_lv_12 > 0)
        {
            cardIds.Add(carddeck.card_id_12);
            cardLvs.Add(carddeck.card_lv_12);
        }
        if (carddeck.card_id_13 > 0 && carddeck.card_lv_13 > 0)
        {
            cardIds.Add(carddeck.card_id_13);
            cardLvs.Add(carddeck.card_lv_13);
        }
        if (carddeck.card_id_14 > 0 && carddeck.card_lv_14 > 0)
        {
            cardIds.Add(carddeck.card_id_14);
            cardLvs.Add(carddeck.card_lv_14);
        }
        if (carddeck.card_id_15 > 0 && carddeck.card_lv_15 > 0)
        {
            cardIds.Add(carddeck.card_id_15);
            cardLvs.Add(carddeck.card_lv_15);
        }
        if (carddeck.card_id_16 > 0 && carddeck.card_lv_16 > 0)
        {
            cardIds.Add(carddeck.card_id_16);
            cardLvs.Add(carddeck.card_lv_16);
        }
        if (carddeck.card_id_17 > 0 && carddeck.card_lv_17 > 0)
        {
            cardIds.Add(carddeck.card_id_17);
            cardLvs.Add(carddeck.card_lv_17);
        }
        if (carddeck.card_id_18 > 0 && carddeck.card_lv_18 > 0)
        {
            cardIds.Add(carddeck.card_id_18);
            cardLvs.Add(carddeck.card_lv_18);
        }
        if (carddeck.card_id_19 > 0 && carddeck.card_lv_19 > 0)
        {
            cardIds.Add(carddeck.card_id_19);
            cardLvs.Add(carddeck.card_lv_19);
        }
        if (carddeck.card_id_20 > 0 && carddeck.card_lv_20 > 0)
        {
            cardIds.Add(carddeck.card_id_20);
            cardLvs.Add(carddeck.card_lv_20);
        }

        for (int i = 0, count = cardIds.Count; i < count; i++)
        {
            // Each id becomes a Card built with the arguments shown; ids whose card data is null
            // are logged and dropped.
            var card = new Card(cardIds[i], 1, 9998u, false, false);
            if (card.card != null)
            {
                tempCards.Add(card);
            }
            else
            {
                RENMERIODebuger.LogError("卡牌为空：" + cardIds[i]);
            }
        }
        return tempCards;
    }
}
