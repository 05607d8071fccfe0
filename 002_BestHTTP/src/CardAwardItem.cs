/*
 * Shows one awarded card: on load it finds or creates a OneCardItem under CardRoot, and SetData
 * passes the card to it and toggles a break marker.
 */
using MSG;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CardAwardItem : UIItemBase<Card>
{
    public GameObject CardRoot;

    [Header("分解")]
    public GameObject BreakObj;                                     //分解的物体

    private OneCardItem _oneCardItem;

    protected override void OnLoad()
    {
        base.OnLoad();
        _oneCardItem = CardRoot.GetComponentInChildren<OneCardItem>();
        if (_oneCardItem == null)
        {
           GameObject _item= Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem", true, false);
           _oneCardItem = ToolUtils.AddChild<OneCardItem>(CardRoot, _item);
            // Moving it to first sibling makes it draw beneath any later siblings under CardRoot.
            _oneCardItem.transform.SetAsFirstSibling();
        }
    }

    public override void SetData(Card data)
    {
        base.SetData(data);
        if (_oneCardItem != null)
        {
            _oneCardItem.SetData(data);
        }
        // The marker shows only for grade 1 cards that are also in ProxyCard's break list.
        bool bShowBreak = data.card.grade == 1 && Singleton<ProxyCard>.Instance.GetBreakCards().Contains(data);
        BreakObj.SetActive(bShowBreak);
    }
}
