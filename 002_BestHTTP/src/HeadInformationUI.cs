/*
 * Drives the detail pane beside the head and frame lists: a head-plus-frame preview, name and
 * description text, and the Change, Buy and Upload buttons. The portrait and frame panels call
 * SetData with a look type and ids. SetData refreshes the preview and the owned-frame list, then
 * ShowDisplay picks texts by look type. ShowDisplay decides the Change button from the equipped
 * ids and, for frames, from ownership. Invoke_Change sends the shown head or frame as one
 * ImageData entry through MSG_CHANGE_CHAR_LOOK_REQ, and the Upload button is shown only on
 * Android.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MSG;

public class HeadInformationUI : UISinglePanel
{
    public Button UpLoadBtn;
    public Button BuyBtn;
    public Button ChangeBtn;
    public Text Name;
    public Text Describe;
    public Transform HfParents;

    /// <summary>
    /// Created once in OnLoad if not assigned; SetData skips the preview while it is null.
    /// </summary>
    public HeadAndFrameItem _headAndFrameItem;
    private int _headId;
    private int _headFrameId;
    private ProxyUser.LookDataType _lookDataType;
    private AvatarBorderConfig.avatarborder _avatarborder;
    private AvatarConfig.avatar _avatar;
    List<uint> HeadFrameSortList;
    private Define.ItemType _itemType;

    public override void OnLoad()
    {
        base.OnLoad();
        if (_headAndFrameItem == null)
        {
            _headAndFrameItem = ToolUtils.CreateItem<HeadAndFrameItem>(HfParents.gameObject);
        }

        
        bool state = (Application.platform == RuntimePlatform.Android);
        UpLoadBtn.gameObject.SetActive(state);

    }

    public void SetData(ProxyUser.LookDataType lookDataType, int headId, int headFrameId)
    {
        _lookDataType = lookDataType;
        _headId = headId;
        _headFrameId = headFrameId;
        if (_headAndFrameItem != null)
        {
            // The preview also receives the logged-in player's id along with the head and frame
            // ids.
            _headAndFrameItem.SetData(headId, headFrameId, Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
        }
        // Re-read on every call so the ownership check in ShowDisplay uses the current owned list.
        HeadFrameSortList = Singleton<ProxyUser>.Instance._ownheadframes;
        ShowDisplay();

    }

    private void ShowDisplay()
    {
        // Portrait mode returns right after its texts and Change button. The owned-frame check
        // below therefore runs for frame mode and for unrecognised types, which only log an error
        // first.
        if (_lookDataType == ProxyUser.LookDataType.headPortrait)
        {
            Name.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.AvatarConfig, _headId));
            Describe.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.AvatarConfig, _headId, true));
            // Change is offered only when the shown head differs from the equipped icon.
            ChangeBtn.gameObject.SetActive(Singleton<ProxyUser>.Instance.SyncCharMsg.icon != _headId);
            return;
        }
        else if (_lookDataType == ProxyUser.LookDataType.headPortraitBoard)
        {
            Name.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.AvatarBorderConfig, _headFrameId));
            Describe.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.AvatarBorderConfig, _headFrameId, true));
        }

        else
        {
            RENMERIODebuger.LogError("未找到改类型_lookDataType: " + _lookDataType);
        }

        // When the owned list is null or empty, the Change button keeps whatever state it already
        // had.
        if(HeadFrameSortList !=null && HeadFrameSortList.Count != 0)
        {
            // A frame missing from the owned list cannot be equipped. Its description is replaced
            // with a hint chosen by the row's get_type; other get_type values keep the config
            // description.
            if (!HeadFrameSortList.Contains((uint)_headFrameId))
            {
                _avatarborder = AvatarBorderConfig.FindavatarborderById(_headFrameId);
                if (_avatarborder != null)
                {
                    switch (_avatarborder.get_type)
                    {
                        case (int)MSG.AvatarOrderType.GOTEMBLEM_TYPE_EXCHANGE:
                            Describe.text = LanguageConfig.Get("A1366");
                            break;
                        case (int)MSG.AvatarOrderType.GOTEMBLEM_TYPE_LEVEL:
                            Describe.text = LanguageConfig.Get("A1367");
                            break;
                        case (int)MSG.AvatarOrderType.GOTEMBLEM_TYPE_BUY:
                            // Buy-type frames show an empty description.
                            Describe.text = string.Empty;
                            break;
                    }
                }
                ChangeBtn.gameObject.SetActive(false);
            }
            else
            {
                // An owned frame offers Change only when it is not the one currently equipped.
                ChangeBtn.gameObject.SetActive(Singleton<ProxyUser>.Instance.SyncCharMsg.head_frame != _headFrameId);

            }
        }
    }

    public void Invoke_Change()
    {
        // The list stays empty for look types other than portrait and frame, and is still sent.
        List<ImageData> imageDataList = new List<ImageData>();
        if(_lookDataType == ProxyUser.LookDataType.headPortrait)
        {
            ImageData imageData = new ImageData();
            // look_type carries the LookDataType value cast to uint, and look_id the matching head
            // or frame id.
            imageData.look_type = (uint)_lookDataType;
            imageData.look_id = (uint)_headId;
            imageDataList.Add(imageData);
        }
        else if(_lookDataType == ProxyUser.LookDataType.headPortraitBoard)
        {
            ImageData imageData = new ImageData();
            imageData.look_type = (uint)_lookDataType;
            imageData.look_id = (uint)_headFrameId;
            imageDataList.Add(imageData);
        }
        Singleton<ProxyUser>.Instance.MSG_CHANGE_CHAR_LOOK_REQ(imageDataList);
    }

    public void Invoke_OpenAlbum()
    {
        PlatformSdk.OpenAlbum();
    }

    public void Invoke_OpenPhoto()
    {
        PlatformSdk.OpenPhoto();
    }

    public void Invoke_Buy()
    {
        // Acts only in portrait mode. It looks up the shop row by head id under ItemType.HeadFrame
        // and records that type on ProxyUser. ChoicesNumberUI opens only when a shop row is found.
        if (_lookDataType == ProxyUser.LookDataType.headPortrait)
        {
            _itemType = Define.ItemType.HeadFrame;

            ShopConfig.shop shopCfg = ShopHelper.GetShopConfig(Define.ItemType.HeadFrame,_headId);
            Singleton<ProxyUser>.Instance.itemType = Define.ItemType.HeadFrame;
            if (shopCfg != null)
            {
                ChoicesNumberUI.Create(shopCfg);
            }
        }
    }
}
