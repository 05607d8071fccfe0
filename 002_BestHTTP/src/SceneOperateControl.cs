/*
 * Routes scene input for every player in a battle. SceneOperateControl keeps a per-player operate
 * state and a per-player SceneOperateHelper keyed by player id. A helper's Update reads the local
 * mouse for the local player, sends down, held and up events while that player is in round, and
 * raycasts on a press to pick a target. Events for other players arrive through SYNC_MOUSE, are
 * mirrored through the screen centre, and set the flags that Update acts on.
 */
using MSG;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 场景操作控制
/// </summary>
public class SceneOperateControl : IBattleControl
{
    /// <summary>
    /// 场景操作辅助
    /// </summary>
    private Dictionary<uint, SceneOperateHelper> _sceneOperateHelpers = new Dictionary<uint, SceneOperateHelper>();

    /// <summary>
    /// 场景操作类型
    /// </summary>
    private Dictionary<uint, SceneOperateStateType> _sceneOperateStateTypes = new Dictionary<uint, SceneOperateStateType>();

    /// <summary>
    /// 预操作类型
    /// </summary>
    public Dictionary<uint, SceneOperateStateType> SceneOperateStateTypes
    {
        get { return _sceneOperateStateTypes; }
        set { _sceneOperateStateTypes = value; }
    }

    /// <summary>
    /// 是否重置移动时候的角色选中
    /// </summary>
    public CharacterBase ReSelectCharWhenMovedOrSpawn = null;

    public SceneOperateControl()
    {
    }

    public void OnEnterBattle()
    {
        //预留操控接口 其他玩家选择
        Messenger.AddListener<uint, int, Vector3>(MSG_BATTLE.SYNC_MOUSE.ToString(), OnSyncMouse);

        // Resets the operate state to None for every player in the room; Add throws if the room
        // lists the same player id twice.
        _sceneOperateStateTypes.Clear();
        for(int i = 0;i < ProxyRoom.Instance.PlayerDatas.Count;i++)
        {
            _sceneOperateStateTypes.Add(ProxyRoom.Instance.PlayerDatas[i].player_id, SceneOperateStateType.None);
        }
    }

    public void OnRemoveBattle()
    {
        Messenger.RemoveListener<uint, int, Vector3>(MSG_BATTLE.SYNC_MOUSE.ToString(), OnSyncMouse);
    }

    public void Update()
    {
    }

    public void LateUpdate()
    {
    }

    /// <summary>
    /// 获取当前操控的角色
    /// </summary>
    /// <param name="playerId"></param>
    /// <returns></returns>
    public CharacterBase GetCurCharacter(uint playerId)
    {
        // Every per-player accessor below checks ContainsKey first, so an unknown player id yields
        // null or a silent no-op instead of an exception.
        if (!_sceneOperateHelpers.ContainsKey(playerId))
        {
            return null;
        }

        return _sceneOperateHelpers[playerId].CurCharacter;
    }

    public void SetCurCharacter(uint playerId, CharacterBase character)
    {
        if (!_sceneOperateHelpers.ContainsKey(playerId))
        {
            return;
        }

        _sceneOperateHelpers[playerId].CurCharacter = character;
    }

    public IPoolObject GetCurSelectObj(uint playerId)
    {
        if (!_sceneOperateHelpers.ContainsKey(playerId))
        {
            return null;
        }

        return _sceneOperateHelpers[playerId].CurSelectObj;
    }

    public void SetCurSelectObj(uint playerId, IPoolObject poolObj)
    {
        if (!_sceneOperateHelpers.ContainsKey(playerId))
        {
            return;
        }

        // Goes through the helper's CurSelectObj setter, which also updates CurCharacter when the
        // object is a character.
        _sceneOperateHelpers[playerId].CurSelectObj = poolObj;
    }

    public IPoolObject GetWillSelectObj(uint playerId)
    {
        if (!_sceneOperateHelpers.ContainsKey(playerId))
        {
            return null;
        }

        return _sceneOperateHelpers[playerId].WillSelectObj;
    }

    public void SetWillSelectObj(uint playerId, IPoolObject poolObj)
    {
        if (!_sceneOperateHelpers.ContainsKey(playerId))
        {
            return;
        }

        _sceneOperateHelpers[playerId].WillSelectObj = poolObj;
    }

    public IPoolObject GetObjsHitObj(List<GameObject> objs, uint playerId)
    {
        if (!_sceneOperateHelpers.ContainsKey(playerId))
        {
            return null;
        }

        return _sceneOperateHelpers[playerId].GetObjsHitObj(objs);
    }

    private void OnSyncMouse(uint playerId, int eventType, Vector3 worldPos)
    {
        if (!_sceneOperateHelpers.ContainsKey(playerId))
        {
            return;
        }

        // The world position is projected to this screen and then point-reflected through the
        // screen centre, so each axis becomes the screen size minus the coordinate; with a width
        // of 1920 and x of 500, off is 460, and since 500 is left of 960, x becomes 500 + 920 =
        // 1420.
        Vector3 mousePos = Camera.main.WorldToScreenPoint(worldPos);

        float off = Mathf.Abs(Screen.width / 2f - mousePos.x);
        if (mousePos.x > Screen.width / 2f)
        {
            mousePos.x -= 2 * off;
        }
        else
        {
            mousePos.x += 2 * off;
        }

        // Applies the same reflection on y; the z value from WorldToScreenPoint is dropped when
        // the Vector3 is passed to the helper as a Vector2.
        off = Mathf.Abs(Screen.height / 2f - mousePos.y);
        if (mousePos.y > Screen.height / 2f)
        {
            mousePos.y -= 2 * off;
        }
        else
        {
            mousePos.y += 2 * off;
        }

        if (eventType == (int) MouseEventType.MouseDown)
        {
            _sceneOperateHelpers[playerId].OnSyncMouseDown(mousePos);
        }
        else if (eventType == (int) MouseEventType.MouseKeep)
        {
            _sceneOperateHelpers[playerId].OnSyncMouse(mousePos);
        }
        else if (eventType == (int) MouseEventType.MouseUp)
        {
            _sceneOperateHelpers[playerId].OnSyncMouseUp(mousePos);
        }
    }

    /// <summary>
    /// The operate-state reset goes through BattleManager rather than this object, so it acts on
    /// whichever SceneOperateControl BattleManager holds.
    /// </summary>
    public void ResetAll()
    {
        ResetBattleField();
        Messenger.Broadcast<bool>(MSG_UI.SKILL_OPERATE_RESET.ToString(), true);
        
        BattleUtil.ChangeSceneColorOver();
        BattleManager.Instance.SceneOperateControl.ChangeMySceneOperateState(SceneOperateStateType.None);
        
        ProxyBattle.Instance.PreBattleCardTotalValue = null;

        TooltipUI.Instance.CloseLoopTooltip();

        Messenger.Broadcast<int>(MSG_UI.NOTIF_NEED_COST_ENERGE_COUNT.ToString(), 0);
    }

    /// <summary>
    /// 重置战场
    /// </summary>
    public void ResetBattleField()
    {
        // Returns every character and every grid to Normal for the local player's id; this needs
        // MapControl to exist, so SceneControl.OnEnterBattle must already have run.
        BattleManager.Instance.SceneCharacterControl.ChangeCharactersOperateState(
            CharacterOperateStateType.Normal);

        BattleManager.Instance.SceneControl.MapControl.ChangeAllGridStateType(
            GridStateType.Normal, ProxyRoom.Instance.GetMyPlayerData().player_id);
    }

    public void ChangeSceneOperateState(uint playerId, SceneOperateStateType type)
    {
        // The indexer adds the key when it is missing, unlike the helper accessors, so this also
        // works for ids that OnEnterBattle did not set up.
        SceneOperateStateTypes[playerId] = type;
    }

    public void ChangeMySceneOperateState(SceneOperateStateType type)
    {
        SceneOperateStateTypes[ProxyRoom.Instance.GetMyPlayerData().player_id] = type;
    }
}

/// <summary>
/// Per-player input state: mouse flags and position, the object about to be selected, the selected
/// object and character, and long-press tracking. For the local player the flags come from Unity
/// Input on each Update; for other players only the OnSync methods change them.
/// </summary>
public class SceneOperateHelper
{
    private uint _playerId = 0;

    /// <summary>
    /// Seconds the pointer must stay held, within 5 pixels of where it went down, before a long
    /// press is flagged.
    /// </summary>
    private float _longTouchTime = 0.7f;

    public uint PlayerId
    {
        get { return _playerId; }
    }

    /// <summary>
    /// 将要选择的对象
    /// </summary>
    private IPoolObject _willSelectObj;

    public IPoolObject WillSelectObj
    {
        get { return _willSelectObj; }
        set
        {
            _willSelectObj = value;
        }
    }

    /// <summary>
    /// 当前选择的对象
    /// </summary>
    public IPoolObject _curSelectObj;

    public IPoolObject CurSelectObj
    {
        get { return _curSelectObj; }
        set
        {
            _curSelectObj = value;

            // Only a character updates CurCharacter; assigning null or a non-character object
            // leaves the previous CurCharacter in place.
            if (value is CharacterBase)
            {
                CurCharacter = value as CharacterBase;
            }
        }
    }

    public CharacterBase CurCharacter = null;

    /// <summary>
    /// 射线检测碰撞信息
    /// </summary>
    private RaycastHit hit;

    /// <summary>
    /// 射线
    /// </summary>
    private Ray ray;

    /// <summary>
    /// 长按计时
    /// </summary>
    private float _longTouchTiming;

    /// <summary>
    /// 鼠标位置
    /// </summary>
    private Vector2 _longTouchMousePosition;

    /// <summary>
    /// 长按标记
    /// </summary>
    private bool _longTouchFlag;

    public SceneOperateHelper()
    {
        
    }

    public void OnEnterBattle(uint playerId)
    {
        _playerId = playerId;
    }

    public void OnRemoveBattle()
    {
    }

    private bool _getMouseButtonDown;

    public bool GetMouseButtonDown
    {
        get { return _getMouseButtonDown; }
    }

    private bool _getMouseButton;

    public bool GetMouseButton
    {
        get { return _getMouseButton; }
    }

    private bool _getMouseButtonUp;

    public bool GetMouseButtonUp
    {
        get { return _getMouseButtonUp; }
    }

    private Vector3 _mousePosition;

    public Vector3 MousePosition
    {
        get { return _mousePosition; }
    }

    public void Update()
    {
        // Flags are cleared and re-read only for the local player; for other players the values
        // from the last OnSync call carry over, so a synced down runs the press branch on every
        // Update until another sync arrives.
        if (_playerId == ProxyRoom.Instance.GetMyPlayerData().player_id)
        {
            _getMouseButtonDown = false;
            _getMouseButton = false;
            _getMouseButtonUp = false;

            // Down is checked before held because GetMouseButton is also true on the press frame;
            // checking held first would never report a down.
            if (Input.GetMouseButtonDown(0))
            {
                _getMouseButtonDown = true;
                _getMouseButton = false;
                _getMouseButtonUp = false;
                if (BattleManager.Instance.BattleMode.PlayerIdInRound == _playerId)
                {
                    ProxyBattle.Instance.MSG_SYNC_MOUSE_EVENT_REQ((int)MouseEventType.MouseDown);
                }
            }
            else if (Input.GetMouseButton(0))
            {
                _getMouseButtonDown = false;
                _getMouseButton = true;
                _getMouseButtonUp = false;
                if (BattleManager.Instance.BattleMode.PlayerIdInRound == _playerId)
                {
                    // Held events are throttled to one per 0.1 s, so at 60 fps the timer reaches
                    // zero about every sixth frame; outside the player's round the timer is
                    // zeroed, so the first held frame in round sends at once.
                    _canReqMouseBtnTiming -= Time.deltaTime;
                    if (_canReqMouseBtnTiming <= 0)
                    {
                        ProxyBattle.Instance.MSG_SYNC_MOUSE_EVENT_REQ((int) MouseEventType.MouseKeep);
                        _canReqMouseBtnTiming = 0.1f;
                    }
                }
                else
                {
                    _canReqMouseBtnTiming = 0;
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                _getMouseButtonDown = false;
                _getMouseButton = false;
                _getMouseButtonUp = true;
                if (BattleManager.Instance.BattleMode.PlayerIdInRound == _playerId)
                {
                    ProxyBattle.Instance.MSG_SYNC_MOUSE_EVENT_REQ((int) MouseEventType.MouseUp);
                }
            }

            _mousePosition = Input.mousePosition;
        }

        if (_getMouseButtonDown)
        {
            // On a press the ray is stored in the field and reused later by the long-press check
            // while the button is held.
            ray = Camera.main.ScreenPointToRay(_mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                if (!hit.transform)
                {
                    return;
                }

                // Any object under the press becomes WillSelectObj, and it becomes CurSelectObj
                // only if its OnClick accepts it for this player; a hit without an IPoolObject
                // broadcasts the click-on-nothing message, but only for the local player.
                IPoolObject target = hit.collider.gameObject.GetComponent<IPoolObject>();
                if (target == null)
                {
                    if (_playerId == ProxyRoom.Instance.GetMyPlayerData().player_id)
                    {
                        Messenger.Broadcast(MSG_BATTLE.MSG_BATTLE_CLICK_NO_IPPOLOBJECT.ToString());
                    }
                }
                else
                {
                    WillSelectObj = target;
                    if (target.OnClick(true, _playerId))
                    {
                        CurSelectObj = target;
                    }
                }
            }

            _longTouchTiming = 0;
            _longTouchFlag = false;
            _longTouchMousePosition = _mousePosition;
        }
        else if (_getMouseButton)
        {
            // Moving 5 or more pixels on either axis restarts the timer, so a drift of x from 100
            // to 104 keeps timing while a drift to 105 resets it.
            if (Mathf.Abs(_mousePosition.x - _longTouchMousePosition.x) < 5 &&
                Mathf.Abs(_mousePosition.y - _longTouchMousePosition.y) < 5)
            {
            }
            else
            {
                _longTouchTiming = 0;
                _longTouchFlag = false;
            }

            // A long press is timed only for the local player and fires once per hold: after 0.7 s
            // the flag is set and timing stops until a new press or a move clears it.
            if (!_longTouchFlag && _playerId == ProxyRoom.Instance.GetMyPlayerData().player_id)
            {
                _longTouchTiming += Time.deltaTime;
                if (_longTouchTiming >= _longTouchTime)
                {
                    // Reuses the ray from the press, not one built from the current pointer
                    // position.
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (!hit.transform)
                        {
                            return;
                        }

                        IPoolObject target = hit.collider.gameObject.GetComponent<IPoolObject>();
                    }

                    _longTouchFlag = true;
                }
            }
        }
        else if (_getMouseButtonUp)
        {
            _longTouchMousePosition = Vector2.zero;
            _longTouchTiming = 0;
            _longTouchFlag = false;
        }
    }

    public IPoolObject GetMouseHitObj()
    {
        // Casts up to 500 units from the main camera through the stored mouse position; the
        // component is read from the hit transform, so the result is null if that object has none.
        if (!Physics.Raycast(Camera.main.ScreenPointToRay(_mousePosition), out hit, 500.0f))
        {
            return null;
        }

        if (!hit.transform)
        {
            return null;
        }

        var poolObject = hit.transform.GetComponent<IPoolObject>();

        return poolObject;
    }

    private IPoolObject _temp;

    /// <summary>
    /// 修正 调整单位位置之后 鼠标与单位的位置关系发生变化，但是转发消息没有更新，这里重新取一遍
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    public IPoolObject GetObjsHitObj(List<GameObject> objs)
    {
        // A hit under the pointer wins; otherwise each object, in list order, is projected through
        // the UI camera to a screen point and raycast from the main camera, and the first ray that
        // hits anything decides the result, even when that hit returns null.
        _temp = GetMouseHitObj();
        if (_temp != null)
        {
            return _temp;
        }

        for (int i = 0; i < objs.Count; i++)
        {
            var screenPos = (Vector2)(UIRoot.Instance.UICamera.WorldToScreenPoint(objs[i].transform.position));

            if (!Physics.Raycast(Camera.main.ScreenPointToRay(screenPos), out hit, 500.0f))
            {
                continue;
            }

            if (!hit.transform)
            {
                continue;
            }

            var poolObject = hit.transform.GetComponent<IPoolObject>();

            return poolObject;
        }

        return null;
    }

    public void OnSyncMouseDown(Vector2 mousePos)
    {
        // Each OnSync method sets exactly one of the three flags plus the position, matching what
        // Update reads from Input for the local player.
        _getMouseButtonDown = true;
        _getMouseButton = false;
        _getMouseButtonUp = false;

        _mousePosition = mousePos;
    }

    public void OnSyncMouse(Vector2 mousePos)
    {
        _getMouseButtonDown = false;
        _getMouseButton = true;
        _getMouseButtonUp = false;

        _mousePosition = mousePos;
    }

    public void OnSyncMouseUp(Vector2 mousePos)
    {
        _getMouseButtonDown = false;
        _getMouseButton = false;
        _getMouseButtonUp = true;

        _mousePosition = mousePos;
    }

    /// <summary>
    /// Countdown in seconds for throttling held-button sync requests; it starts at 0, so the first
    /// held frame can send at once.
    /// </summary>
    private float _canReqMouseBtnTiming;
}
