/*
 * Shows one inventory slot: it shows or hides a child KnapsackItem for its ItemModel and lights a
 * highlight frame when the model matches the last selection id broadcast. Clicks on a filled slot
 * broadcast the item's config id and play a UI sound; PropUI listens for that id and sends the
 * selection back over MSG_UI_PROP_SELECT_CHANGE.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GridItem : UIItemBase<ItemModel>, IPointerClickHandler
{
    public GameObject ItemParent;
    public GameObject LightObj;    // 物品选中高亮框;

    private KnapsackItem _knapItem;
    /// <summary>
    /// Last selection id received from the broadcast. It starts at -1, so no slot is highlighted
    /// until the first broadcast arrives.
    /// </summary>
    private int _selectId = -1;

    protected override void OnLoad()
    {
        base.OnLoad();

        // An existing child KnapsackItem is reused; a new one is created under ItemParent only
        // when none exists. Its raycast target is then turned off so clicks reach this slot's
        // OnPointerClick.
        _knapItem = GetComponentInChildren<KnapsackItem>();
        if (_knapItem == null)
        {
            _knapItem = ToolUtils.CreateItem<KnapsackItem>(ItemParent, "KnapItem");
        }

        ToolUtils.SetRaycastTarget(_knapItem.gameObject, false);
    }
    protected override void AddListener()
    {
        base.AddListener();

        Messenger.AddListener<int>(MSG_UI.MSG_UI_PROP_SELECT_CHANGE.ToString(), OnSelect);
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();

        Messenger.RemoveListener<int>(MSG_UI.MSG_UI_PROP_SELECT_CHANGE.ToString(), OnSelect);
    }


    public override void SetData(ItemModel data)
    {
        base.SetData(data);

        if (_knapItem != null)
        {
            bool show = ItemHelper.IsNullOrEmpty(data) == false;
            _knapItem.gameObject.SetActive(show);

            if (show)
            {
                _knapItem.Set(data);
                _knapItem.SetNameActive(false);
            }

            // The highlight needs a non-empty model whose Type equals the stored selection id, so
            // empty padding slots are never lit.
            LightObj.SetActive(show && data.Type == _selectId);
        }
    }

    private void OnSelect(int selectId)
    {
        _selectId = selectId;
        // Stores the new id, then sends the current data through Set again so the highlight can be
        // updated.
        Set(_data);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (ItemHelper.IsNullOrEmpty(this._data) == false)
        {
            // Empty slots do nothing when clicked. Filled slots send the config id, not the
            // model's Type.
            Messenger.Broadcast(MSG_UI.MSG_UI_PROP_GRID_ITEM.ToString(), _data.Config.id);

            Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI,
                "UISfx_xuanzhong");
        }

    }

}
