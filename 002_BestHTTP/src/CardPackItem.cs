/*
 * Shows one stack of identical cards as a single CardItem. The first card supplies the artwork,
 * the new flag and the break marker, and the list length becomes the displayed count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardPackItem : UIItemBase<List<Card>>
{
    public GameObject ItemParent;
    private CardItem _cardItem;

    protected override void OnLoad()
    {
        base.OnLoad();
        // Reuses a CardItem already under ItemParent. Otherwise it instantiates the prefab and
        // disables the Animator on its root child.
        _cardItem = ItemParent.GetComponentInChildren<CardItem>();
        if (_cardItem == null)
        {
            GameObject Prefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/CardItem");
            _cardItem = ToolUtils.AddChild<CardItem>(ItemParent, Prefab);
            _cardItem.transform.Find("root").GetComponent<Animator>().enabled = false;
        }
    }

    public override void SetData(List<Card> data)
    {
        base.SetData(data);
        // data must hold at least one card, since data[0] throws on an empty list. The break
        // marker shows only for Grade1 cards found in ProxyCard's break list.
        _cardItem.SetData(data[0]);
        var isNewCard = Singleton<ProxyCard>.Instance.IsNewCard((uint)data[0].card.id);
        _cardItem.SetNewActive(isNewCard);
        _cardItem.SetCount(data.Count);
        _cardItem.SetBreakObjActive(data[0].card.grade == (int)Define.CardGradeType.Grade1 && Singleton<ProxyCard>.Instance.GetBreakCards().Contains(data[0]));
        _cardItem.onClick = Invoke_Click;
    }

    public void Invoke_Click(Card card)
    {
        if (card != null)
        {
            CardDetailUI.Open(card);
        }
    }

}
