/*
 * Provides the temporary object that follows the pointer while a card is dragged during deck
 * editing. Create builds it under a given parent and adds a RectTransform. OnLoad attaches a
 * scaled OneCardItem copy once, and SetData shows the dragged card. During the drag, OnDrag
 * records whether the pointer is over the canvas's CardDropContainer. When the drag ends,
 * OnEndDrag broadcasts either an add or a remove message based on that last result.
 */
using UnityEngine;

public class CardDragItem : UIItemBase<Card>, IDragItem
{
    private OneCardItem oneCardItem;
    /// <summary>
    /// Result of the most recent OnDrag hit test; OnEndDrag reads it to choose between the add and
    /// remove broadcasts.
    /// </summary>
    private bool contain;

    public static CardDragItem Create(Transform parent)
    {
        GameObject go = new GameObject("CardDragItem");
        ToolUtils.GetOnly<RectTransform>(go);
        ToolUtils.SetParentAndReset(go.transform, parent);
        var item = ToolUtils.GetOnly<CardDragItem>(go);

        return item;
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        if (oneCardItem == null)
        {
            // The visual is loaded only once per instance, so repeated loads reuse the same
            // OneCardItem.
            GameObject oneCardObj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem", true, false);
            oneCardItem = ToolUtils.AddChild(gameObject, oneCardObj).GetComponent<OneCardItem>();
            // Raycast targeting on the visual is switched off through ToolUtils, and its scale
            // comes from GameConfig's CardEditScale.
            ToolUtils.SetRaycastTarget(oneCardItem.gameObject, false);
            oneCardItem.transform.localScale = Vector3.one * GameConfig.Instance.CardEditScale;
        }
    }

    public override void SetData(Card data)
    {
        base.SetData(data);
        if (_data != null)
        {
            oneCardItem.SetData(_data);
        }

        oneCardItem.gameObject.SetActive(true);
    }

    public void OnBeginDrag()
    {

    }

    public void OnDrag(Vector2 screenPoint)
    {
        // Reset before each test, so a missing canvas or container counts as outside the drop
        // area.
        contain = false;
        CardDropContainer container = null;
        var canvas = GetComponentInParent<Canvas>();
        if (canvas != null)
        {
            // Uses the first CardDropContainer found anywhere under this item's canvas.
            container = canvas.gameObject.GetComponentInChildren<CardDropContainer>();
        }
        if (container != null)
        {
            contain = RectTransformUtility.RectangleContainsScreenPoint(container.transform as RectTransform, screenPoint, canvas.worldCamera);
        }
    }

    public void OnEndDrag()
    {
        if (!oneCardItem.gameObject.activeInHierarchy)
        {
            //拖出空格时，不用移除
            return;
        }
        // Empty cards send no message.
        if (CardUtil.IsEmpty(oneCardItem.Data))
        {
            return;
        }
        if (contain)
        {
            Messenger.Broadcast(MSG_CARD.MSG_CARD_EDIT_ADD_END.ToString(), oneCardItem.Data);
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_fangrukazu");
        }
        else
        {
            Messenger.Broadcast(MSG_CARD.MSG_CARD_EDIT_DEL_END.ToString(), oneCardItem.Data);
        }
    }

    public void OnClick()
    {

    }
}
