/*
 * Shows a player's head picture with a frame prefab on top, and keeps the head current while the
 * object is enabled. SetData looks up the avatar and border config rows and sets the face sprite
 * from the avatar row. For a head id of 0 or below with a player id, it asks HeadManager for the
 * icon. That icon arrives later through the MSG_HEAD.UPDATE message, which OnUpdateHead matches
 * against the stored player id. The listener is added on enable and removed on disable or destroy,
 * and _addListener prevents adding or removing it twice.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class HeadAndFrameItem : MonoBehaviour
{
    public Transform _headframeParent;
    public Image _headframeMask;
    public Image _head;

    AvatarConfig.avatar _avatar;
    AvatarBorderConfig.avatarborder _avatarborder;
    HeadFrameItem _myFrameItem;
    bool _addListener = false;
    /// <summary>
    /// Empty means no fetched icon is awaited, so OnUpdateHead ignores every update.
    /// </summary>
    string _playerId = "";

    protected virtual void OnEnable()
    {
        if (!_addListener)
        {
            AddListener();
        }
    }

    protected virtual void OnDisable()
    {
        if (_addListener)
        {
            ReleaseListener();
        }
    }

    protected virtual void OnDestroy()
    {
        if (_addListener)
        {
            ReleaseListener();
        }
    }

    protected void AddListener()
    {
        _addListener = true;
        Messenger.AddListener<string>(MSG_HEAD.UPDATE.ToString(), OnUpdateHead);
    }

    protected void ReleaseListener()
    {
        _addListener = false;
        Messenger.RemoveListener<string>(MSG_HEAD.UPDATE.ToString(), OnUpdateHead);
    }

    public void SetData(int head, int frame, string playerId)
    {
        _avatarborder = AvatarBorderConfig.FindavatarborderById(frame);
        _avatar = AvatarConfig.FindavatarById(head);
        // An uploaded head (id 0 or below) has no avatar row; its picture is fetched below.
        _head.sprite = _avatar != null ? NorlaLix.UIPathDefines.GetSpriteByPath("Picture/Face/" + _avatar.draw) : null;

        _playerId = playerId;
        if(head <= 0 && !string.IsNullOrEmpty(_playerId))
        {
            Singleton<HeadManager>.Instance.GetIcon(_playerId);
        }


        // Old frame instances are removed first, so repeated SetData calls leave only one frame
        // under the parent.
        ToolUtils.DestroyChildren(_headframeParent);
        AvatarBorderConfig.avatarborder avatarborder = AvatarBorderConfig.FindavatarborderById(frame);
        // The border row's draw value names the frame prefab that is instantiated.
        _myFrameItem = ToolUtils.CreateItem<HeadFrameItem>(_headframeParent.gameObject, avatarborder.draw);
        if (_myFrameItem != null)
        {
            _myFrameItem.SetData(avatarborder);
        }
    }

    void OnUpdateHead(string playerId)
    {
        if(!string.IsNullOrEmpty(_playerId) && _playerId == playerId)
        {
            _head.sprite = Singleton<HeadManager>.Instance.GetIconSprite(playerId);
        }
    }
}
