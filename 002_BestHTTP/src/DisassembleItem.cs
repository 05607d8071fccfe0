/*
 * A cell for one card on the disassemble details list. It shows the card through a OneCardItem
 * child and marks it selected when ProxyCard's current break list contains it. On click it flips
 * that state and broadcasts the change that DisassembleDetailsUI listens for.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using NorlaLix;
using System.Collections.Generic;

public class DisassembleItem : UIItemBase<Card>, IPointerClickHandler
{
    public GameObject SelObj;            //选中游戏物体
    public GameObject NoSelObj;          //非选中游戏物体

    private OneCardItem _oneCardItem;
    private List<Card> _breakDatas;

    protected override void OnLoad()
    {
        base.OnLoad();
        // An existing child is reused. Otherwise one is loaded, added at half scale and moved to
        // first sibling so it draws behind the cell's other children.
        _oneCardItem = gameObject.GetComponentInChildren<OneCardItem>();
        if (_oneCardItem == null)
        {
            GameObject obj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem");
            _oneCardItem = ToolUtils.AddChild<OneCardItem>(gameObject, obj);
            _oneCardItem.transform.localScale = Vector3.one * 0.5f;
            _oneCardItem.transform.SetAsFirstSibling();
        }
    }

    public override void SetData(Card data)
    {
        base.SetData(data);
        _breakDatas = Singleton<ProxyCard>.Instance.GetCurBreakCard();
        _oneCardItem.SetData(_data);
        if (_breakDatas != null)
        {
            SelectShow(_breakDatas.Contains(_data));
        }
    }

    public void OnPointerClick(PointerEventData pointerEventData)
    {
        if(_data == null)
        {
            return;
        }

        _breakDatas = Singleton<ProxyCard>.Instance.GetCurBreakCard();
        // Read fresh on each click; this flag decides which ProxyCard call is made and is also
        // sent as the message's second argument.
        bool _isAdd = _breakDatas.Contains(_data);
        if (_isAdd)
        {
            SelectShow(false);
            Singleton<ProxyCard>.Instance.AddBreakCard(_data);
        }
        else
        {
            SelectShow(true);
            Singleton<ProxyCard>.Instance.RemoveBreakCard(_data); 
        }
        Messenger.Broadcast<Card, bool>(MSG_DiSASSEMBLEDETAILS.MSG_CARD_NUM_CHANGE.ToString(), _data, _isAdd);
    }

    /// <summary>
    /// 选择显示
    /// </summary>
    /// <param name="isShow"></param>
    private void SelectShow(bool isShow)
    {
        SelObj.SetActive(isShow);
        // The non-selected object is hidden in both states.
        NoSelObj.SetActive(false);
    }
}
