/*
 * Renders one cell of the magic container scroll view. It loads the item prefab once, then
 * instantiates one MagicContainerItem per cell on first use and reuses it as the scroll view
 * assigns new data. SetData tints unowned containers dark and marks the in-use and selected ones
 * from ProxyUser. A click broadcasts the container id on MagicContainer_Select_Notify, and each
 * active cell listens to that and to the change-success broadcast to move its own selection frame
 * and in-use marker.
 */
using UnityEngine;
using UnityEngine.UI;
using NorlaLix;
using UnityEngine.EventSystems;
using DG.Tweening;

public class MaigicGridItem : UIItemBase<MagicContainer>,IPointerClickHandler
{
    //使用中
    public Transform Using;
    //选中框
    public Image SelectFrame;
    //new产品标签
    public Image NewProduct;
    //父节点
    public Transform Parent;
    private MagicContainerItem _magicItem;

    private GameObject obj;

    private int _selectId = -1;
    protected override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<int>(Define.MagicContainer_Select_Notify.ToString(), MaigicSelectNotify);
        Messenger.AddListener<int>(Define.SUCCESS_CHANGE_MAGICCONTAINER_Notify.ToString(), SuccessBuy);
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<int>(Define.MagicContainer_Select_Notify.ToString(), MaigicSelectNotify);
        Messenger.RemoveListener<int>(Define.SUCCESS_CHANGE_MAGICCONTAINER_Notify.ToString(), SuccessBuy);
    }

    protected override void OnLoad()    //只加载一次。
    {
        base.OnLoad();
        // Only the prefab is loaded here, and SetData instantiates it.
        obj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/MagicContainerItem", true, false);
    }

    public override void SetData(MagicContainer data)
    {
        base.SetData(data);
        // Badges are cleared first so a recycled cell never keeps markers from earlier data.
        SetUsing(false);
        SetSelectFrame(false);
        SetNewProduct(false);
        _selectId = Singleton<ProxyUser>.Instance.GetChoiceIdByLookDataType(ProxyUser.LookDataType.magiccontainer);

        if(_magicItem != null)
        {
            // The Empty sentinel hides the instantiated item, and a cell that has never had real
            // data has no item to hide.
            _magicItem.gameObject.SetActive(data != MagicContainer.Empty);
        }
        if (data == MagicContainer.Empty)
            return;
        if (_magicItem == null)
        {
            // Created lazily and placed as the first child of Parent, so it renders behind
            // Parent's other children.
            _magicItem = GameObject.Instantiate<GameObject>(obj).GetComponent<MagicContainerItem>();
            ToolUtils.SetParentAndReset(_magicItem.transform, Parent);
            _magicItem.transform.SetAsFirstSibling();
        }
        if (_magicItem != null)
        {
            _magicItem.SetData(data.Config);
        }
        _selectId = Singleton<ProxyUser>.Instance.GetChoiceIdByLookDataType(ProxyUser.LookDataType.magiccontainer);
        if (data.Status == FigureStatus.Already)
        {
            ToolUtils.SetColor(_magicItem.gameObject, ToolUtils.UIWhiteColor);
        }
        else
        {
            // Containers without the Already status are darkened.
            ToolUtils.SetColor(_magicItem.gameObject, ToolUtils.UIDarkColor, true, false, 0);
        }
        // The in-use marker follows the artifact in SyncCharMsg, while the frame follows the
        // current choice, and the two can differ.
        SetUsing(data.WeaponID == Singleton<ProxyUser>.Instance.SyncCharMsg.artifact);
        SetSelectFrame(data.WeaponID == Singleton<ProxyUser>.Instance.GetChoiceIdByLookDataType(ProxyUser.LookDataType.magiccontainer));
        SetNewProduct(false);
        _selectId = -1;
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // _data is null until the first SetData.
        if (_data != null)
        {
            // Every listening cell and MagicContainerPanel receive this id, so one click moves the
            // frame and reloads the preview.
            Messenger.Broadcast<int>(Define.MagicContainer_Select_Notify.ToString(), _data.WeaponID);
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_xuanzhong");
            RENMERIODebuger.Log("不为空!!!", string.Empty);
        }
        else
        {
            RENMERIODebuger.Log("测试出啦！！！为空", string.Empty);
        }
    }
    /// <summary>
    /// 设置是否使用中
    /// </summary>
    /// <param name="isUsing"></param>
    public void SetUsing(bool isUsing)
    {
        Using.gameObject.SetActive(isUsing);
    }
    /// <summary>
    /// 设置是否选择
    /// </summary>
    /// <param name="isSelect"></param>
    public void SetSelectFrame(bool isSelect)
    {
        SelectFrame.gameObject.SetActive(isSelect);
    }
    /// <summary>
    /// 设置是否为new产品
    /// </summary>
    /// <param name="isNew"></param>
    public void SetNewProduct(bool isNew)
    {
        NewProduct.gameObject.SetActive(isNew);
    }
    /// <summary>
    /// 选中响应
    /// </summary>
    /// <param name="select"></param>
    void MaigicSelectNotify(int select)
    {
        if(_data!=null)
        {
            // Each cell compares itself with the broadcast id, so only cells with that id show the
            // frame.
            SetSelectFrame(_data.WeaponID == select);
        }
    }
    /// <summary>
    /// 切换成功
    /// </summary>
    /// <param name="select"></param>
    void SuccessBuy(int select)
    {
        if(_data !=null)
        {
            // Moves the in-use marker to the cell whose id was broadcast.
            SetUsing(_data.WeaponID == select);
        }
    }
}
