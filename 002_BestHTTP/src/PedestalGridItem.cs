/*
 * One grid cell for a Pedestal. SetData resets the using, selection and new markers, lazily
 * creates a PedestalItem preview from the prefab loaded in OnLoad, tints it by ownership and marks
 * the equipped and chosen pedestals. Clicking broadcasts the pedestal id. Every cell listens for
 * that message to move the selection frame, and for the change-success message to move the using
 * marker.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PedestalGridItem : UIItemBase<Pedestal> , IPointerClickHandler
{
    //frame是否选择框
    public Transform _using;
    public Image _selectFrame;
    public Image _newproduct;
    public Transform parent;

    private PedestalItem _pedestalItem;
    private GameObject obj;
    /// <summary>
    /// Chosen pedestal id read during SetData and cleared to -1 at the end of each call.
    /// </summary>
    private int _selectId = -1;

    protected override void AddListener()
    {
        base.AddListener();

        Messenger.AddListener<int>(Define.Pedestal_Select_Notify.ToString(), PedestalSelectNotify);
        Messenger.AddListener<int>(Define.SUCCESS_CHANGE_PEDESTAL_Notify.ToString(), SuccessBuy);//更换底座成功
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();

        Messenger.RemoveListener<int>(Define.Pedestal_Select_Notify.ToString(), PedestalSelectNotify);
        Messenger.RemoveListener<int>(Define.SUCCESS_CHANGE_PEDESTAL_Notify.ToString(), SuccessBuy);
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        obj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/PedestalItem", true, false);
    }

    public override void SetData(Pedestal data)
    {
        base.SetData(data);

        SetUsing(false);
        SetSelectFrame(false);
        SetNewProduct(false);
        _selectId = Singleton<ProxyUser>.Instance.GetChoiceIdByLookDataType(ProxyUser.LookDataType.pedestal);

        // An empty slot hides any preview left from earlier data and returns before the config
        // lookup.
        if (_pedestalItem != null)
            _pedestalItem.gameObject.SetActive(data != Pedestal.Empty);

        if (data == Pedestal.Empty) return;

        if (_pedestalItem == null)
        {
            // The preview is created once per cell and reused when the cell receives new data.
            _pedestalItem = Instantiate(obj).GetComponent<PedestalItem>();
            ToolUtils.SetParentAndReset(_pedestalItem.transform, parent);
            // Making the preview the first sibling draws it behind the cell's other children.
            _pedestalItem.transform.SetAsFirstSibling();
        }

        PedestalConfig.pedestal pedestal = PedestalConfig.FindpedestalById(data.PedestalId, true);

        if (_pedestalItem != null)
            _pedestalItem.SetData(pedestal);

        if (_selectId == -1)
            _selectId = Singleton<ProxyUser>.Instance.GetChoiceIdByLookDataType(ProxyUser.LookDataType.pedestal);

        // Owned pedestals are drawn white and the others dark.
        if (data.Status == FigureStatus.Already)
        {
            ToolUtils.SetColor(_pedestalItem.gameObject, ToolUtils.UIWhiteColor, true);//白色
        }
        else
        {
            ToolUtils.SetColor(_pedestalItem.gameObject, ToolUtils.UIDarkColor, true);//暗色
        }

        // The using marker follows the equipped pedestal from SyncCharMsg, while the frame follows
        // the current choice, so the two can sit on different cells.
        SetUsing(data.PedestalId == Singleton<ProxyUser>.Instance.SyncCharMsg.pedestal);
        SetSelectFrame(data.PedestalId == _selectId);
        SetNewProduct(false);
        _selectId = -1;
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        if (this._data != Pedestal.Empty)
        {
            // The panel and every cell receive this broadcast, so the frame moves to this cell and
            // the figure preview updates.
            Messenger.Broadcast<int>(Define.Pedestal_Select_Notify.ToString(), _data.PedestalId);
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_xuanzhong");
            RENMERIODebuger.Log("不为空!!!");
        }
        else
        {
            RENMERIODebuger.Log("测试出啦！！！为空");
        }
    }

    public void SetUsing(bool isUsing)
    {
        _using.gameObject.SetActive(isUsing);
    }

    public void SetSelectFrame(bool isSelect)
    {
        _selectFrame.gameObject.SetActive(isSelect);
    }
    public void SetNewProduct(bool isNew)
    {
        _newproduct.gameObject.SetActive(isNew);
    }
    void PedestalSelectNotify(int select)
    {
        // Cells that never received data keep their current frame state.
        if (_data != null)
            SetSelectFrame(_data.PedestalId == select);
    }
    void SuccessBuy(int select)
    {
        if (_data != null)
            SetUsing(_data.PedestalId == select);
    }
}
