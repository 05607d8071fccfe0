/*
 * Keeps one connection stack for each server type, GameServer and BattleServer. Each stack is a
 * socket plus exception, heartbeat, reconnect and connect-check helpers, all held in parallel
 * dictionaries under the same enum key. Init must run first because it builds these dictionaries,
 * and most methods index them directly, so they throw on an unknown key. Update ticks the sockets,
 * heartbeat helpers and connect checkers each frame. Disconnect reports enter OnServerNoConnected,
 * which picks reconnect arguments by whether a battle has been entered; the success and failure
 * callbacks then pass the result on to the helpers, proxies and UI messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using MSG;
using ProtoBuf;
using UnityEngine;

public class GameSocketManager : Singleton<GameSocketManager>
{
    /// <summary>
    /// Sockets keyed by server type; Init fills it with exactly the two entries GameServer and
    /// BattleServer.
    /// </summary>
    private Dictionary<GameSocketType, SocketBase> _sockets;
    private Dictionary<GameSocketType, SocketExceptionHelper> _socketExceptionHelpers;
    private Dictionary<GameSocketType, HeartBeatHelper> _heartBeatHelpers;
    /// <summary>
    /// Reconnect helpers are built without a server type; the type is passed in on each Reconnect
    /// call instead.
    /// </summary>
    private Dictionary<GameSocketType, ReconnectHelper> _reconnectHelpers;

    private Dictionary<GameSocketType, SocketCheckConnect> _socketCheckConnects;

    /// <summary>
    /// Returns the live dictionary itself, so callers can read it and also add or remove entries.
    /// </summary>
    public Dictionary<GameSocketType, SocketCheckConnect> SocketCheckConnects
    {
        get => _socketCheckConnects;
    }

    /// <summary>
    /// Calling Init again replaces every dictionary with fresh objects and drops the old sockets
    /// without calling DisConnect on them.
    /// </summary>
    public override void Init()
    {
        base.Init();
        _sockets = new Dictionary<GameSocketType, SocketBase>();
        _socketExceptionHelpers = new Dictionary<GameSocketType, SocketExceptionHelper>();
        _heartBeatHelpers = new Dictionary<GameSocketType, HeartBeatHelper>();
        _reconnectHelpers = new Dictionary<GameSocketType, ReconnectHelper>();
        _socketCheckConnects = new Dictionary<GameSocketType, SocketCheckConnect>();

        var socket = new SocketBase();
        socket.Init(GameSocketType.GameServer);
        _sockets.Add(GameSocketType.GameServer, socket);
        var socket1 = new SocketBase();
        socket1.Init(GameSocketType.BattleServer);
        _sockets.Add(GameSocketType.BattleServer, socket1);

        var socketExceptionHelper = new SocketExceptionHelper(GameSocketType.GameServer);
        _socketExceptionHelpers.Add(GameSocketType.GameServer, socketExceptionHelper);
        var socketExceptionHelper1 = new SocketExceptionHelper(GameSocketType.BattleServer);
        _socketExceptionHelpers.Add(GameSocketType.BattleServer, socketExceptionHelper1);

        var heartBeatHelper = new HeartBeatHelper(GameSocketType.GameServer);
        _heartBeatHelpers.Add(GameSocketType.GameServer, heartBeatHelper);
        var heartBeatHelper1 = new HeartBeatHelper(GameSocketType.BattleServer);
        _heartBeatHelpers.Add(GameSocketType.BattleServer, heartBeatHelper1);

        var reconnectHelper = new ReconnectHelper();
        _reconnectHelpers.Add(GameSocketType.GameServer, reconnectHelper);
        var reconnectHelper1 = new ReconnectHelper();
        _reconnectHelpers.Add(GameSocketType.BattleServer, reconnectHelper1);

        var checkConnect = new SocketCheckConnect(GameSocketType.GameServer);
        _socketCheckConnects.Add(GameSocketType.GameServer, checkConnect);
        var checkConnect1 = new SocketCheckConnect(GameSocketType.BattleServer);
        _socketCheckConnects.Add(GameSocketType.BattleServer, checkConnect1);
    }

    /// <summary>
    /// Starts the exception and heartbeat helpers before connecting. For BattleServer it then
    /// clears the room's battle-reconnect flag, which ReConnect sets to true.
    /// </summary>
    public void StartSocketConnect(GameSocketType gameSocketType, string ip, int port,
        System.Action<object> succeedCallback, System.Action<object> failCallback = null, string log = "")
    {
        _socketExceptionHelpers[gameSocketType].Start();
        if (gameSocketType == GameSocketType.GameServer)
        {
            _heartBeatHelpers[gameSocketType].Start();
        }
        else
        {
            _heartBeatHelpers[gameSocketType].Start();
        }

        _sockets[gameSocketType].Connect(false, ip, port, succeedCallback, failCallback, log);
        if (gameSocketType == GameSocketType.BattleServer)
        {
            ProxyRoom.Instance.IsInBattleReconnect = false;
        }
    }

    /// <summary>
    /// Stops both helpers, then disconnects; the reconnect helper and the connect checker are left
    /// as they are.
    /// </summary>
    public void StopSocketConnect(GameSocketType gameSocketType, string log = "")
    {
        _socketExceptionHelpers[gameSocketType].Stop();
        _heartBeatHelpers[gameSocketType].Stop();
        _sockets[gameSocketType].DisConnect(log);
    }

    /// <summary>
    /// Delegates to the socket's own ReConnect; for BattleServer it also sets the room flag that
    /// StartSocketConnect clears.
    /// </summary>
    public void ReConnect(GameSocketType gameSocketType, System.Action<object> successCallback,
        System.Action<object> failCallback, string log = "")
    {
        _sockets[gameSocketType].ReConnect(successCallback, failCallback, log);
        if (gameSocketType == GameSocketType.BattleServer)
        {
            ProxyRoom.Instance.IsInBattleReconnect = true;
        }
    }

    public SocketBase GetSocketBase(GameSocketType gameSocketType)
    {
        return _sockets[gameSocketType];
    }

    /// <summary>
    /// Unlike most methods here, this checks for a missing dictionary or key and returns false
    /// instead of throwing. A true result only means the message was handed to the socket.
    /// </summary>
    public bool SendMsg(MSG.MSG_TYPE _protocalType, IExtensible data,
        GameSocketType gameSocketType = GameSocketType.GameServer)
    {
        if (_sockets == null || !_sockets.ContainsKey(gameSocketType))
        {
            return false;
        }

        _sockets[gameSocketType].SendMsg(_protocalType, data);
        return true;
    }

    /// <summary>
    /// An empty array returns default(T), which is null for a message class, without calling the
    /// serializer. Otherwise the bytes are read through a MemoryStream that is disposed after
    /// deserializing.
    /// </summary>
    public static T ProtoBuf_Deserialize<T>(byte[] _data)
    {
        if (_data.Length<= 0)
        {
            return default(T);
        }
        using (var ms = new MemoryStream(_data))
        {
            return Serializer.Deserialize<T>(ms);
        }
    }

    /// <summary>
    /// Exception helpers and reconnect helpers are not ticked here; each block checks for null, so
    /// calling Update before Init does nothing.
    /// </summary>
    public override void Update()
    {
        if (_sockets != null)
        {
            foreach (var item in _sockets)
            {
                item.Value.Update();
            }
        }

        if (_heartBeatHelpers != null)
        {
            foreach (var item in _heartBeatHelpers)
            {
                item.Value.Update();
            }
        }

        if (_socketCheckConnects != null)
        {
            foreach (var item in _socketCheckConnects)
            {
                item.Value.Update();
            }
        }
    }

    public void ReturnTo()
    {
    }


    public void logout()
    {
    }


    #region Socket状态相关

    /// <summary>
    /// A lobby drop during battle reconnects in the background with no UI notice and much larger
    /// arguments. A battle drop, or any drop outside battle, first broadcasts
    /// START_RECONNECT_SOCKET and uses the smaller 2, 2 arguments.
    /// </summary>
    public void OnServerNoConnected(GameSocketType gameSocketType)
    {
        Debug.LogError("通知某个服务器自己不小心断线了 : " + gameSocketType);
        if (BattleManager.Instance.IsEnterBattle)
        {
            if (gameSocketType == GameSocketType.GameServer)
            {
                // 进入战斗，大厅服发生了断线，后台重连且重连不停
                _reconnectHelpers[gameSocketType].Reconnect(gameSocketType, _backgroundReconnectSuccess,
                    _backgroundReconnectFail, _backgroundReconnectEnd, 9999, 5);
            }
            else
            {
                Messenger.Broadcast(MSG_UI.START_RECONNECT_SOCKET.ToString());
                // 进入战斗 战斗服发生了断线，普通重连
                _reconnectHelpers[gameSocketType].Reconnect(gameSocketType, _backgroundReconnectSuccess,
                    _backgroundReconnectFail, _backgroundReconnectEnd, 2, 2);
            }
        }
        else
        {
            Messenger.Broadcast(MSG_UI.START_RECONNECT_SOCKET.ToString());
            // 未进入战斗，提示重连并普通重连
            _reconnectHelpers[gameSocketType].Reconnect(gameSocketType, _backgroundReconnectSuccess,
                _backgroundReconnectFail, _backgroundReconnectEnd, 2, 2);
        }
    }

    /// <summary>
    /// Tells the matching proxy that the connection is back (the login proxy for GameServer, the
    /// room proxy for BattleServer), then notifies both helpers, and finally closes the reconnect
    /// UI.
    /// </summary>
    private void _backgroundReconnectSuccess(GameSocketType gameSocketType, object obj)
    {
        Debug.LogError("背后重连成功");
        if (gameSocketType == GameSocketType.GameServer)
        {
            ProxyLogin.Instance.ConcatennonSucceed(null);
        }
        else
        {
            ProxyRoom.Instance.ConnectBattleServerSuccess(null);
        }

        _socketExceptionHelpers[gameSocketType].OnReconnectSuccess(obj);
        _heartBeatHelpers[gameSocketType].OnReconnectSuccess(obj);
        Messenger.Broadcast(MSG_UI.END_RECONNECT_SOCKET.ToString());
    }

    /// <summary>
    /// The retry action passes this same method as its fail callback, so each failed manual retry
    /// broadcasts HAND_RECONNECT again and the prompt repeats until a retry succeeds. The only case
    /// with no prompt is a lobby failure during battle.
    /// </summary>
    public void _backgroundReconnectFail(GameSocketType gameSocketType, object obj)
    {
        _socketExceptionHelpers[gameSocketType].OnReconnectFail(obj);
        _heartBeatHelpers[gameSocketType].OnReconnectFail(obj);
        Messenger.Broadcast(MSG_UI.END_RECONNECT_SOCKET.ToString());
        if (BattleManager.Instance.IsEnterBattle)
        {
            if (gameSocketType == GameSocketType.GameServer)
            {
                // 进入战斗 大厅服发生了断线 ，已经重连不会失败，什么也不做
            }
            else
            {
                // 进入战斗 战斗服发生了断线 普通重连失败
                Messenger.Broadcast(MSG_UI.HAND_RECONNECT.ToString(), new System.Action(() =>
                {
                    _reconnectHelpers[gameSocketType].Reconnect(gameSocketType, _backgroundReconnectSuccess,
                        _backgroundReconnectFail, _backgroundReconnectEnd, 3, 3);
                }));
            }
        }
        else
        {
            // 未进入战斗 重连失败，提示手动重连
            Messenger.Broadcast(MSG_UI.HAND_RECONNECT.ToString(), new System.Action(() =>
            {
                _reconnectHelpers[gameSocketType].Reconnect(gameSocketType, _backgroundReconnectSuccess,
                    _backgroundReconnectFail, _backgroundReconnectEnd, 3, 3);
            }));
        }
    }

    /// <summary>
    /// Only closes the reconnect UI; the helpers are not notified.
    /// </summary>
    private void _backgroundReconnectEnd(GameSocketType gameSocketType, object obj)
    {
        Messenger.Broadcast(MSG_UI.END_RECONNECT_SOCKET.ToString());
    }

    public void HandleException(GameSocketType gameSocketType, SOCKET_EXCEPTION socketException)
    {
        _socketExceptionHelpers[gameSocketType].HandleException(socketException);
    }

    /// <summary>
    /// Routes a heartbeat response to the helper for that server type.
    /// </summary>
    public void OnHeartBeat(GameSocketType gameSocketType)
    {
        _heartBeatHelpers[gameSocketType].ResHeartBeat();
    }

    /// <summary>
    /// Leaving a battle ends battle reconnect attempts and battle connect checks. It then asks the
    /// login proxy to reconnect the lobby if the lobby socket is not connected.
    /// </summary>
    public void OnRemoveBattle()
    {
        Debug.LogError("OnRemoveBattle");
        _reconnectHelpers[GameSocketType.BattleServer].End();
        _socketCheckConnects[GameSocketType.BattleServer].Stop();
        if (!_sockets[GameSocketType.GameServer].IsSocketConnected())
        {
            ProxyLogin.Instance.ReqConnectGameServer();
        }
    }

    #endregion
    /// <summary>
    /// Forwards to the connect checker for that type, passing reConnect through unchanged.
    /// </summary>
    public void CheckSocketConnect(bool reConnect, GameSocketType gameSocketType, Action<object> successCallback,
        Action<object> failCallback)
    {
        _socketCheckConnects[gameSocketType].Check(reConnect, successCallback, failCallback);
    }

}
