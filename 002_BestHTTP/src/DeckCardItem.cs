using System;
using UnityEngine;
using UnityEngine.UI;
public class DeckCardItem : UIItemBase<Card>, IDragItem
{
    public GameObject EmptyObj;
    public GameObject LockObj;
    public Text LockText;
    private CardItem _cardItem;

    public float CardItemScale = 0.45f;

    protected override void OnLoad()
    {
        base.OnLoad();
        _cardItem = gameObject.GetComponentInChildren<CardItem>();
        if (_cardItem == null)
        {
            var go = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/CardItem");
            _cardItem = ToolUtils.AddChild<CardItem>(gameObject, go);
        }
#if UNITY_5_6_OR_NEWER
        _cardItem.transform.localScale = Vector3.one*CardItemScale;
#else
		_cardItem.transform.localScale = Vector3.one *CardItemScale;
#endif
        _cardItem.RotationAni.enabled = false;
    }

    public override void SetData(Card data)
    {
        base.SetData(data);
        var lockActive = ReferenceEquals(data, Card.EmptyLock);
        var emptyActive = CardUtil.IsEmpty(data);
        LockObj.SetActive(lockActive);
        EmptyObj.SetActive(!lockActive && emptyActive);
        _cardItem.gameObject.SetActive(!emptyActive);
        if (LockObj.activeInHierarchy)
        {
            int lv = GetComponent<DynamicInfinityItem>().DRect.Index;
            LockText.text = string.Format(TextUtil.StageUnlockLv, CardUtil.GetCardGridUnlockLv(lv + 1));
        }

        if (_cardItem.gameObject.activeInHierarchy)
        {
            _cardItem.SetData(data);
            _cardItem.onClick = OnClick;
            ToolUtils.SetColor(_cardItem.gameObject, ToolUtils.UIWhiteColor);
        }
    }

    private void OnClick(Card card)
    {
        if (CardUtil.IsEmpty(card))
        {
            return;
        }

        ICardHandle icardHandle = GetComponentInParent<ICardHandle>();
        if (icardHandle != null)
        {
            icardHandle.OnClick(card, true);
        }
    }

    public void OnBeginDrag()
    {
        if (!CardUtil.IsEmpty(_data))
        {
            if (UIDragDropRoot.root != null)
            {
                var dragItem = CardDragItem.Create(UIDragDropRoot.root);
                dragItem.SetData(_data);
                UIDragDropRoot.dragObj = dragItem.gameObject;
            }
            Messenger.Broadcast(MSG_CARD.MSG_CARD_EDIT_DEL.ToString(), _data);
        }
        else
        {
            RENMERIODebuger.LogError("_data is null");
        }
    }

    public void OnDrag(Vector2 screenPoint)
    {
    }

    public void OnEndDrag()
    {
    }

    public void OnClick()
    {
    }
}
