/*
 * Plays one player's emoji chats one at a time on a single face item. Chat messages for that
 * player are queued, Update plays the oldest when the item is free, and the item calls
 * OnFaceItemComplete once it has faded out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MSG;

public class BattleFaceDisplayPanel : UISinglePanel
{
    public RectTransform OneFaceItemParent;
    public BattleFaceItem OneFaceItem;

    private uint _playerId;
    private List<msg_ChatData> _emojiChats = new List<msg_ChatData>();
    private bool _emojiFree = true;

    /// <summary>
    /// Must run before any queued emoji plays, since PlayEmoji uses the item built here; each call
    /// instantiates a new hidden item under OneFaceItemParent.
    /// </summary>
    public void SetData(uint playerId)
    {
        _playerId = playerId;
        GameObject faceItemPrefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/BattleFaceItem");
        BattleFaceItem faceItem = GameObject.Instantiate<GameObject>(faceItemPrefab.gameObject).GetComponent<BattleFaceItem>();
        faceItem.SetData(this);
        faceItem.gameObject.SetActive(false);
        faceItem.transform.SetParent(OneFaceItemParent);
        faceItem.transform.localScale = Vector3.one;
        (faceItem.transform as RectTransform).anchoredPosition3D = Vector3.zero;
        OneFaceItem = faceItem;

    }

    public override void Init()
    {
        base.Init();
        _emojiChats.Clear();
        _emojiFree = true;
    }

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<msg_ChatData>(MSG_UI.MSG_UI_RES_EMOJI_CHAT.ToString(), OnResEmojiChat);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<msg_ChatData>(MSG_UI.MSG_UI_RES_EMOJI_CHAT.ToString(), OnResEmojiChat);
    }

    /// <summary>
    /// Messages from other players are dropped, so each panel shows only its own player's faces.
    /// </summary>
    private void OnResEmojiChat(MSG.msg_ChatData chatData)
    {
        if (chatData.player_id != _playerId)
        {
            return;
        }
        _emojiChats.Add(chatData);
    }

    /// <summary>
    /// Plays at most one chat per frame, and only while no face is showing.
    /// </summary>
    private void EmojiChatLogic()
    {
        if (_emojiFree && _emojiChats.Count>0)
        {
            msg_ChatData chatData = _emojiChats[0];
            PlayEmoji(chatData);
            _emojiChats.RemoveAt(0);
        }
    }

    private void PlayEmoji(msg_ChatData chatData)
    {
        OneFaceItem.gameObject.SetActive(true);
        OneFaceItem.Play(chatData, OneFaceItemParent.localScale);
        _emojiFree = false;
    }

    public void OnFaceItemComplete()
    {
        _emojiFree = true;
    }

    public override void Update()
    {
        base.Update();
        EmojiChatLogic();
    }
}
