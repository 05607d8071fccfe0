/*
 * Shows one card in a row. The OneCardItem is created under ItemParent on the first SetData and
 * reused afterwards, and each call forwards the card to it.
 */
using System;
using DG.Tweening;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;
using UnityEngine;
using MSG;

public class CorrelationItem : UIItemBase<Card>
{
    public GameObject ItemParent;

    private OneCardItem _oneCardItem;

    public override void SetData(Card data)
    {
        base.SetData(data);
        if (this._oneCardItem == null)
        {
            this._oneCardItem = ToolUtils.CreateItem<OneCardItem>(ItemParent, string.Empty);
        }
        if (_oneCardItem != null)
        {
            _oneCardItem.SetData(data);
        }
    }
}
