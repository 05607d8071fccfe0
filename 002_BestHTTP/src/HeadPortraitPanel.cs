/*
 * Runs the portrait grid. HeadPortraitPanel fetches the head list, sorts it with
 * AvatarHelper.AvartarSort and pads it with id-99999 placeholder entries. It then hands the list
 * to the scroll view, whose HeadPortraitItem cells draw each head. A click broadcasts the head id
 * on Head_Select_Notify: cells update their select marker, and the panel forwards the id with the
 * equipped frame to the ReviseHeadUI information view. A confirmed look change re-runs UpdateUI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using NorlaLix;
using MSG;

public class HeadPortraitItem : UIItemBase<AvatarConfig.avatar>, IPointerClickHandler
{
    public Image _using;
    public Image _select;
    public Image _face;
    public Image _bg;
    
    protected override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<int>(Define.Head_Select_Notify.ToString(), Head_Select_Notify);
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<int>(Define.Head_Select_Notify.ToString(), Head_Select_Notify);
    }

    public override void SetData(AvatarConfig.avatar data)
    {
        base.SetData(data);
        // Both markers are cleared and the face is re-shown first, because recycled cells may have
        // held a placeholder or the equipped head.
        UseState(false);
        _face.gameObject.SetActive(true);
        SelectState(false);

        //增加加号图标
        if(data.id == 99999)
        {
            _bg.sprite = UIPathDefines.GetSpriteByPath("Picture/Face/player_bg_head");
            _face.gameObject.SetActive(false);
            return;
        }

        // Clears the background that a recycled placeholder cell may still carry.
        _bg.sprite = null;
        // Both markers start on the equipped icon; only the select marker follows later clicks.
        UseState(data.id == Singleton<ProxyUser>.Instance.SyncCharMsg.icon);
        SelectState(data.id == Singleton<ProxyUser>.Instance.SyncCharMsg.icon);
        // Id 0 takes the player's icon from HeadManager by player id instead of a face sprite
        // path.
        if (data.id == 0)
        {
            _face.sprite = Singleton<HeadManager>.Instance.GetIconSprite(Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
        }
        else
        {
            _face.sprite = UIPathDefines.GetSpriteByPath("Picture/Face/" + data.draw);
        }
    }

    public void UseState(bool state)
    {
        _using.gameObject.SetActive(state);
    }

    public void SelectState(bool state)
    {
        _select.gameObject.SetActive(state);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Null data and placeholders never broadcast.
        if (Data != null && Data.id != 99999)
        {
            Messenger.Broadcast<int>(Define.Head_Select_Notify.ToString(), Data.id);
        }
    }

    private void Head_Select_Notify(int id)
    {
        SelectState(id == Data.id);
    }
}

public class HeadPortraitPanel : UISinglePanel
{
    public DynamicInfinityScrollView headDy;
    [Header("头像显示个数")]
    public int ShowCount = 24;
    private int _lookId;
    private List<AvatarConfig.avatar> _avatarList;
    private int iMax;
    private SyncCharMsg syncCharMsg;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(Define.SUCCESS_CHANGE_LOOK_Notify.ToString(), ON_SYNC_CHAR);
        Messenger.AddListener<int>(Define.Head_Select_Notify.ToString(), Invoke_Selected);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(Define.SUCCESS_CHANGE_LOOK_Notify.ToString(), ON_SYNC_CHAR);
        Messenger.RemoveListener<int>(Define.Head_Select_Notify.ToString(), Invoke_Selected);
    }

    public override void Init()
    {

        base.Init();
        UpdateUI();
        headDy.ResetUI();
        // Read after UpdateUI has set syncCharMsg, then pushes the equipped icon to the
        // information view.
        _lookId = syncCharMsg.icon;
        Invoke_Selected(_lookId);

    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        syncCharMsg = Singleton<ProxyUser>.Instance.SyncCharMsg;
        _avatarList = Singleton<ProxyUser>.Instance.GetHeadData();
        _avatarList.Sort(AvatarHelper.AvartarSort);
        // iMax is the larger of the list size and ShowCount, so only lists shorter than ShowCount
        // get padding. Example: 10 heads with ShowCount 24 add 14 placeholders for 24 entries,
        // while 30 heads add none.
        iMax = _avatarList.Count > ShowCount ? _avatarList.Count : ShowCount;
        //这种情况已经有24多了，什么也不用干
        if (iMax > ShowCount && iMax % 4 == 0)
        {
            iMax = _avatarList.Count;
        }

        //多出来矫正一下
        int iCount = _avatarList.Count;
        if (iMax != _avatarList.Count)
        {
            for (int i = 0; i < Mathf.Abs(iMax - iCount); i++)
            {
                AvatarConfig.avatar avatar = new AvatarConfig.avatar();
                avatar.id = 99999;
                _avatarList.Add(avatar);
            }
        }
        headDy.SetDataProvider(_avatarList);

    }

    //最底层uimanager委托方法
    public void Invoke_Selected(int id)
    {

        _lookId = id;
        ReviseHeadUI reviseHeadUI = _baseUI as ReviseHeadUI;
        // Portrait mode keeps the equipped frame while showing the selected head. Requires _baseUI
        // to be a ReviseHeadUI.
        reviseHeadUI.HeadInformationUI.SetData(ProxyUser.LookDataType.headPortrait, _lookId, syncCharMsg.head_frame);
    }

    private void ON_SYNC_CHAR()
    {
        UpdateUI();
    }
}
