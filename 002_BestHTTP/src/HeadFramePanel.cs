/*
 * Builds the head-frame selection grid. HeadFrame wraps one avatar-border config row with a
 * status, and sorts by show order, then status, then id. HeadFramePanel fetches the list from
 * ProxyUser, sorts it and hands it to the scroll view, which fills HeadFrameGridItem cells. A cell
 * click broadcasts the frame id on HeadFrame_Select_Notif; each registered cell re-marks its
 * highlight, and the panel pushes the id to the information view of its ReviseHeadUI. A purchase
 * or a confirmed frame change re-runs UpdateUI, so statuses and the equipped marker are rebuilt
 * from ProxyUser.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using MSG;

public class HeadFrame : IComparable<HeadFrame>
{
    //ID
    private int hframeId;
    //状态
    private FigureStatus _status;
    //名称
    private string name;
    //描述
    private string desc;
    //选择状态
    private bool select;
    //使用状态
    private bool _using;
    //图片
    private string _draw;

    private AvatarBorderConfig.avatarborder Config;
    private SyncCharMsg SyncCharMsg;

    /// <summary>
    /// Shared sentinel built with id 0. The constructor returns before reading SyncCharMsg or
    /// config, so every field stays default and Config stays null. Cells compare against this
    /// instance by reference to skip drawing and clicks.
    /// </summary>
    public static HeadFrame Empty = new HeadFrame(0, FigureStatus.None);

    public HeadFrame(int lookid, FigureStatus figureStatus)
    {
        // Id 0 skips both the SyncCharMsg read and Init, leaving all fields at their defaults.
        if (lookid == 0) return;
        SyncCharMsg = Singleton<ProxyUser>.Instance.SyncCharMsg;
        Init(lookid, figureStatus);
    }

    public int HFrameID
    {
        get { return hframeId; }
    }

    public FigureStatus Status
    {
        get { return _status; }
    }

    public string Name
    {
        get { return name; }
    }

    public string Desc
    {
        get { return desc; }
    }

    public bool Select
    {
        get { return select; }
    }

    public bool Using
    {
        get { return _using; }
    }

    public string Draw
    {
        get { return _draw; }
    }

    public void Init(int lookid, FigureStatus figureStatus)
    {
        // When no config row exists for the id, only the status is stored. Id, name, description
        // and draw stay default, and Select and Using stay false.
        Config = AvatarBorderConfig.FindavatarborderById(lookid);
        _status = figureStatus;

        if (Config != null)
        {
            hframeId = Config.id;
            name = Config.name;
            desc = Config.desc;
            _draw = Config.draw;
            // Select and Using both start true only for the frame equipped in the SyncCharMsg
            // captured at construction.
            select = lookid == SyncCharMsg.head_frame;
            _using = lookid == SyncCharMsg.head_frame;
        }
    }

    public int CompareTo(HeadFrame other)
    {
        // Orders by ascending show_order, then FigureStatus enum order, then id. Example: two
        // frames with show_order 5 and equal status fall back to their ids, so id 3 sorts before
        // id 7. Both instances need a non-null Config.
        int result = Config.show_order.CompareTo(other.Config.show_order);
        if (result == 0) result = _status.CompareTo(other._status);
        if (result == 0) result = hframeId.CompareTo(other.hframeId);
        return result;
    }
}

/// <summary>
/// One scroll-view cell. It keeps a child HeadFrameItem that shows the frame art, tinted by status,
/// plus a _select highlight that follows HeadFrame_Select_Notif broadcasts.
/// </summary>
public class HeadFrameGridItem : UIItemBase<HeadFrame>, IPointerClickHandler
{
    public Image _select;
    public Transform parent;
    private HeadFrameItem _headFrameItem;
    private string _headFrameDraw;
    private int _selectid = -1;

    protected override void AddListener()
    {
        base.AddListener();
        // Each cell registers its own handler, so one broadcast reaches every live cell. The same
        // handler is removed in ReleaseListener.
        Messenger.AddListener<int>(Define.HeadFrame_Select_Notif.ToString(), HeadFrame_Select_Notif);
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<int>(Define.HeadFrame_Select_Notif.ToString(), HeadFrame_Select_Notif);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Reference check against the sentinel: padding cells holding HeadFrame.Empty produce no
        // broadcast and no sound.
        if (Data != HeadFrame.Empty)
        {
            Messenger.Broadcast<int>(Define.HeadFrame_Select_Notif.ToString(), Data.HFrameID);
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_xuanzhong");
        }
    }

    public override void SetData(HeadFrame data)
    {
        base.SetData(data);
        // The highlight is cleared first so a recycled cell drops the previous data's selection.
        // This also applies to the empty sentinel, which returns right after.
        SetSelect(false);
        if (data == HeadFrame.Empty) return;

        // The frame view is reused per cell while the draw stays the same, and rebuilt when the
        // draw changes; later data with the same draw only updates the config.
        if (_headFrameItem != null && _headFrameDraw != data.Draw)
        {
            UnityEngine.Object.Destroy(_headFrameItem.gameObject);
            _headFrameItem = null;
        }
        if (_headFrameItem == null)
        {
            // The frame prefab is created under parent from the draw name and scaled to 70% to fit
            // the cell.
            _headFrameItem = ToolUtils.CreateItem<HeadFrameItem>(parent.gameObject, data.Draw);
            _headFrameDraw = data.Draw;
            _headFrameItem.transform.localScale = Vector3.one * 0.7f;
        }

        // The config is looked up again by id rather than taken from the HeadFrame. The frame view
        // is only given new data when that lookup succeeds.
        AvatarBorderConfig.avatarborder headFrameCfg = AvatarBorderConfig.FindavatarborderById(data.HFrameID);
        if (headFrameCfg != null)
        {
            _headFrameItem.SetData(headFrameCfg);
        }

        // Frames with status Already are drawn white; every other status is drawn dark.
        if (data.Status == FigureStatus.Already)
        {
            ToolUtils.SetColor(_headFrameItem.gameObject, ToolUtils.UIWhiteColor);
        }
        else
        {
            ToolUtils.SetColor(_headFrameItem.gameObject, ToolUtils.UIDarkColor);
        }

        // The initial highlight marks the equipped frame; later clicks move it through
        // HeadFrame_Select_Notif.
        SetSelect(data.Using);
    }

    public void SetSelect(bool isSelect)
    {
        _select.gameObject.SetActive(isSelect);
    }

    private void HeadFrame_Select_Notif(int id)
    {
        // Only cells whose frame id equals the broadcast id stay highlighted.
        SetSelect(Data.HFrameID == id);
    }
}

/// <summary>
/// Frame view whose effect child is hidden on load and again whenever new config data arrives.
/// PlayFx toggles it.
/// </summary>
public class HeadFrameItem : UIItemBase<AvatarBorderConfig.avatarborder>
{
    public Transform _FxObj;

    protected override void OnLoad()
    {
        base.OnLoad();
        if (_FxObj == null)
        {
            // Falls back to a fixed child path when the inspector field is unset. PlayFx needs one
            // of the two to have found the object.
            _FxObj = transform.Find("Root/HeadFrame/fx");
        }

        ResetUI();
    }

    public override void SetData(AvatarBorderConfig.avatarborder data)
    {
        base.SetData(data);
        ResetUI();
    }

    private void ResetUI()
    {
        PlayFx(false);
    }

    public void PlayFx(bool state)
    {
        _FxObj.gameObject.SetActive(state);
    }

}

/// <summary>
/// Panel hosting the frame grid. It listens to the same selection broadcast as its cells and
/// forwards the chosen id to the sibling information view.
/// </summary>
public class HeadFramePanel : UISinglePanel
{
    public DynamicInfinityScrollView hframeDy;
    private int _lookId = -1;
    private LookData HeadFrameList;
    private SyncCharMsg SyncCharMsg;
    private int iMax;
    private List<HeadFrame> hframeDatas;
    List<uint> HeadFrameSortList;
    private HeadFrameItem _myheadFrameItem;
    private AvatarBorderConfig.avatarborder avatarborder;

    public override void AddListener()
    {
        base.AddListener();
        // A shop purchase and a confirmed frame change both rebuild the list, because
        // SyncCharMsg.head_frame feeds each HeadFrame's Select and Using flags.
        Messenger.AddListener(MSG_SHOP.MSG_SHOP_BUY_SUCESS.ToString(), ON_SYNC_CHAR);
        Messenger.AddListener(Define.SUCCESS_CHANGE_HEADFRAME_Notify.ToString(), ON_SYNC_CHAR);
        // Listening to the cell broadcast means one click both moves the highlight and refreshes
        // the information view.
        Messenger.AddListener<int>(Define.HeadFrame_Select_Notif.ToString(), Invoke_Selected);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_SHOP.MSG_SHOP_BUY_SUCESS.ToString(), ON_SYNC_CHAR);
        Messenger.RemoveListener(Define.SUCCESS_CHANGE_HEADFRAME_Notify.ToString(), ON_SYNC_CHAR);
        Messenger.RemoveListener<int>(Define.HeadFrame_Select_Notif.ToString(), Invoke_Selected);

    }

    public override void Init()
    {
        base.Init();
        UpdateUI();

        // The scroll view is reset after UpdateUI has set its data provider.
        hframeDy.ResetUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        hframeDatas = Singleton<ProxyUser>.Instance.GetHeadFrameData();
        HeadFrameSortList = Singleton<ProxyUser>.Instance._ownheadframes;
        SyncCharMsg = Singleton<ProxyUser>.Instance.SyncCharMsg;
        _lookId = SyncCharMsg.head_frame;
        // Sorted in place with HeadFrame.CompareTo before being given to the scroll view.
        hframeDatas.Sort();
        hframeDy.SetDataProvider(hframeDatas);
        // Re-selects the equipped frame after every rebuild, replacing any earlier clicked
        // selection in the information view.
        Invoke_Selected(_lookId);
    }

    //最底层uimanager委托方法
    public void Invoke_Selected(int id)
    {
        _lookId = id;
        // Requires _baseUI to be a ReviseHeadUI; the as cast yields null otherwise.
        ReviseHeadUI reviseHeadUI = _baseUI as ReviseHeadUI;
        // In frame mode the head shown stays the equipped icon, while the frame follows the
        // selection.
        reviseHeadUI.HeadInformationUI.SetData(ProxyUser.LookDataType.headPortraitBoard, SyncCharMsg.icon, _lookId);
    }

    private void ON_SYNC_CHAR()
    {
        UpdateUI();
    }
}
