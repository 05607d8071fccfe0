/*
 * Drives the in-battle emoji picker and the two emoji display panels, one for the local player and
 * one for the opponent. OnLoad builds one small face button per face config entry and works out
 * where each sits on an arc. ChangePanel fans the buttons out from the center or pulls them back,
 * and scene click or close messages pull them back too. During the local player's rounds it also
 * sends a fixed emoji after 15 seconds without any own action or emoji.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BattleSelectFacePanel : UISinglePanel
{
    public float CircleR = 150f;
    public float Degree = 90f;
    public BattleFaceDisplayPanel BattleFaceDisplayPanel_Self;
    public BattleFaceDisplayPanel BattleFaceDisplayPanel_Oppo;
    private float _oldDegree;
    private float _oldCircleR;
    public RectTransform RootTrans;
    private float _curSendCount;
    /// <summary>
    /// Counts emojis sent this round; BattleSmallFaceItem raises it and OnRoundBegin sets it back
    /// to 0.
    /// </summary>
    public float CurSendCount
    {
        get
        {
            return _curSendCount;
        }
        set
        {
            _curSendCount = value;
        }
    }
    /// <summary>
    /// Seconds since the local player last acted or sent an emoji; only counted while _calOperate
    /// is set.
    /// </summary>
    private float _operateTiming;

    private bool _calOperate;

    private List<BattleSmallFaceItem> _allItems = new List<BattleSmallFaceItem>();
    private List<Vector3> _poss = new List<Vector3>();
    private bool _openItems;
    /// <summary>
    /// Rebuilds the buttons from scratch: old ones are destroyed, then one is created per config
    /// entry at the center of RootTrans, with a matching slot in _poss.
    /// </summary>
    public override void OnLoad()
    {
        base.OnLoad();
        BattleFaceDisplayPanel_Self.OnLoad();
        BattleFaceDisplayPanel_Oppo.OnLoad();

        if (_allItems != null && _allItems.Count > 0)
        {
            for (int i = 0; i < _allItems.Count; i++)
            {
                Destroy(_allItems[i].gameObject);
            }
        }
        _allItems.Clear();
        _poss.Clear();
        var dict = BattleFaceConfig.GetDict();
        foreach (var item in dict)
        {
            GameObject prefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/BattleSmallFaceItem");
            BattleSmallFaceItem faceItem = GameObject.Instantiate<GameObject>(prefab.gameObject).GetComponent<BattleSmallFaceItem>();
            faceItem.transform.SetParent(RootTrans);
            (faceItem.transform as RectTransform).anchoredPosition3D = Vector3.zero;
            faceItem.SetData(this, item.Value);
            _allItems.Add(faceItem);
            _poss.Add(Vector3.zero);
        }
        _initPos();
    }

    /// <summary>
    /// Spreads the items evenly over Degree degrees, measured from the +x axis, at radius CircleR.
    /// With Degree 90, CircleR 150 and four items, the angles are 0, 30, 60 and 90, giving (150,0),
    /// (130,75), (75,130) and (0,150). Above 90 degrees the direction is flipped to (-1, -tan) so
    /// it lands on the left half; exactly 90 is set straight up because the tangent has no value
    /// there.
    /// </summary>
    private void _initPos()
    {
        float degree = 0;
        Vector3 temp = new Vector3();

        for (int i = 0; i < _allItems.Count; i++)
        {
            degree = Degree /(_allItems.Count-1) * i;
            if(Mathf.Abs(degree) > 90f)
            {
                temp = Vector3.Normalize(new Vector3(-1, -1 * Mathf.Tan(degree * Mathf.Deg2Rad), 0));
            }else if(Mathf.Abs(degree) == 90f)
            {
                temp = Vector3.Normalize(new Vector3(0, 1, 0));
            }else
            {
                temp = Vector3.Normalize(new Vector3(1, 1 * Mathf.Tan(degree * Mathf.Deg2Rad), 0));
            }
            // Items start hidden; OpenSmallFaceItems shows them.
            _allItems[i].gameObject.SetActive(false);
            _poss[i] = temp* CircleR;
        }
        _oldDegree = Degree;
        _oldCircleR = CircleR;
    }

    /// <summary>
    /// Each init resets the idle timer and the send count, and prepares both display panels, one
    /// for the local player and one for the opponent.
    /// </summary>
    public override void Init()
    {
        base.Init();
        _calOperate = false;
        _operateTiming = 0;
        _curSendCount = 0;
        BattleFaceDisplayPanel_Self.Init();
        BattleFaceDisplayPanel_Self.SetData(Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id);
        BattleFaceDisplayPanel_Self.OpenPanel();
        BattleFaceDisplayPanel_Oppo.Init();
        BattleFaceDisplayPanel_Oppo.SetData(Singleton<ProxyRoom>.Instance.OppoPlayerId);
        BattleFaceDisplayPanel_Oppo.OpenPanel();
        _openItems = false;
    }

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_UI.CLICK_SCENE_GRID.ToString(), OnClickOther);
        Messenger.AddListener(MSG_UI.CLICK_SCENE_CHARACTER.ToString(), OnClickOther);
        Messenger.AddListener(MSG_UI.CLICK_SCENE_BATTLECARD.ToString(), OnClickOther);
        Messenger.AddListener(MSG_UI.CLOSE_BATTLE_FACE.ToString(), OnClickOther);
        Messenger.AddListener<bool>(MSG_UI.MSG_UI_ON_HUIHE_START.ToString(), OnRoundBegin);
        Messenger.AddListener<uint>(MSG_UI.MSG_UI_BATTLE_USER_OPERATE.ToString(), OnUserOperate);
        Messenger.AddListener(MSG_UI.MSG_UI_BATTLE_END.ToString(), OnBattleEnd);
        BattleFaceDisplayPanel_Self.AddListener();
        BattleFaceDisplayPanel_Oppo.AddListener();
        Messenger.AddListener<MSG.msg_ChatData>(MSG_UI.MSG_UI_RES_EMOJI_CHAT.ToString(), OnResEmojiChat); ;
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_UI.CLICK_SCENE_GRID.ToString(), OnClickOther);
        Messenger.RemoveListener(MSG_UI.CLICK_SCENE_CHARACTER.ToString(), OnClickOther);
        Messenger.RemoveListener(MSG_UI.CLICK_SCENE_BATTLECARD.ToString(), OnClickOther);
        Messenger.RemoveListener(MSG_UI.CLOSE_BATTLE_FACE.ToString(), OnClickOther);
        Messenger.RemoveListener<bool>(MSG_UI.MSG_UI_ON_HUIHE_START.ToString(), OnRoundBegin);
        Messenger.RemoveListener<uint>(MSG_UI.MSG_UI_BATTLE_USER_OPERATE.ToString(), OnUserOperate);
        Messenger.RemoveListener(MSG_UI.MSG_UI_BATTLE_END.ToString(), OnBattleEnd);
        BattleFaceDisplayPanel_Self.ReleaseListener();
        BattleFaceDisplayPanel_Oppo.ReleaseListener();
        Messenger.RemoveListener<MSG.msg_ChatData>(MSG_UI.MSG_UI_RES_EMOJI_CHAT.ToString(), OnResEmojiChat); ;
    }

    private void OnClickOther()
    {
        CloseSmallFaceItems();
    }

    public override void Update()
    {
        base.Update();
        if (_calOperate)
        {
            _operateTiming += Time.deltaTime;
            // After 15 idle seconds, a fixed emoji id is sent to the opponent and the timer
            // restarts, so it repeats every 15 seconds while the player stays idle.
            if (_operateTiming >= 15f)
            {
                //发送闲置表情
                Singleton<ProxyChat>.Instance.REQ_Chat((int)Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id, ""
                    , MSG.ChatType.CT_Battle_emoji, "6", (int)Singleton<ProxyRoom>.Instance.OppoPlayerId, 0, 0, 0, Singleton<ProxyRoom>.Instance.SocketType);
                _operateTiming = 0f;
            }
        }
    }

    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);
        // Positions are recomputed only if Degree or CircleR changed since the last layout.
        if(_oldDegree!= Degree || _oldCircleR != CircleR)
        {
            _initPos();
        }
    }

    private void LateUpdate()
    {

    }

    /// <summary>
    /// The idle timer runs only during rounds where the flag is true and stops otherwise; the send
    /// count resets either way.
    /// </summary>
    private void OnRoundBegin(bool flag)
    {
        _curSendCount = 0;
        if (flag)
        {
            _calOperate = true;
            _operateTiming = 0f;
        }
        else
        {
            _calOperate = false;
        }
    }

    private void OnUserOperate(uint playerId)
    {
        if (playerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
        {
            _operateTiming = 0f;
        }
    }

    private void OnBattleEnd()
    {
        _calOperate = false;
    }

    /// <summary>
    /// An emoji from the local player, including the idle one, counts as activity.
    /// </summary>
    private void OnResEmojiChat(MSG.msg_ChatData chatData)
    {
        if (chatData.player_id == (int)Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
        {
            _operateTiming = 0f;
        }
    }

    /// <summary>
    /// Fades each button out and moves it back to the center over 0.2 s; the buttons stay active so
    /// the move is visible.
    /// </summary>
    public void CloseSmallFaceItems()
    {
        for (int i = 0; i < _allItems.Count; i++)
        {
            (_allItems[i].transform as RectTransform).DOKill();
            _allItems[i].DisAppear();
            _allItems[i].gameObject.SetActive(true);
            (_allItems[i].transform as RectTransform).DOLocalMove(Vector3.zero, 0.2f);
        }
        _openItems = false;
    }

    /// <summary>
    /// Each button restarts from the center and moves to its arc slot over 0.3 s.
    /// </summary>
    public void OpenSmallFaceItems()
    {
        for (int i = 0; i < _allItems.Count; i++)
        {
            _allItems[i].gameObject.SetActive(true);
            (_allItems[i].transform as RectTransform).DOKill();
            _allItems[i].Appear();
            (_allItems[i].transform as RectTransform).anchoredPosition3D = Vector3.zero;
            (_allItems[i].transform as RectTransform).DOLocalMove(_poss[i], 0.3f);
        }
        _openItems = true;
    }

    public void ChangePanel()
    {
        if (_openItems)
        {
            CloseSmallFaceItems();
        }
        else
        {
            OpenSmallFaceItems();
        }
    }

}
