/*
 * Checks that one socket type answers a heartbeat. Check sends a heartbeat carrying the socket
 * type and the value 2, then Start listens for the reply and arms a timer that Update advances
 * each frame. A matching reply calls the success callback, and 1.7 seconds without one calls the
 * fail callback. Either way Stop removes the listener and clears both callbacks, so each Check
 * reports once.
 */
using MSG;
using System;
using UnityEngine;

public class SocketCheckConnect
{
	public GameSocketType _gameSocketType;

	private bool _addListener;

	public bool Using;

	private bool _reConnect;

	private Action<object> _successCallback;

	private Action<object> _failCallback;

	private bool _waittingRes;

	private float _waitingTiming;

	public SocketCheckConnect(GameSocketType gameSocketType)
	{
		_gameSocketType = gameSocketType;
	}

	public void Start()
	{
		// _addListener keeps repeated Start calls from registering the handler twice.
		if (!_addListener)
		{
			SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_HEARTBEAT, MSG_HEARTBEAT);
			_addListener = true;
		}
		Using = true;
		_waitingTiming = 0f;
		_waittingRes = true;
	}

	public void Stop()
	{
		if (_addListener)
		{
			SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_HEARTBEAT, MSG_HEARTBEAT);
			_addListener = false;
		}
		_waittingRes = false;
		_waitingTiming = 0f;
		Using = false;
		_successCallback = null;
		_failCallback = null;
	}

	public void Check(bool reConnect, Action<object> successCallback, Action<object> failCallback)
	{
		_reConnect = reConnect;
		_successCallback = successCallback;
		_failCallback = failCallback;
		msg_IntValues data = new msg_IntValues();
		// The reply must echo both values in this order; MSG_HEARTBEAT ignores any heartbeat whose
		// first value is another socket type or whose second value is not 2.
		data._value.Add((int)_gameSocketType);
		data._value.Add(2);
        Debug.LogError("發送心跳 : 2 " + _gameSocketType);
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_HEARTBEAT, data, _gameSocketType);
		Start();
	}

	private void MSG_HEARTBEAT(byte[] _msgData)
	{
		if (Using && _waittingRes)
		{
			msg_IntValues msg_IntValues = GameSocketManager.ProtoBuf_Deserialize<msg_IntValues>(_msgData);
            if (msg_IntValues == null || msg_IntValues._value == null || msg_IntValues._value.Count <= 1)
            {
                return;
            }
            if (msg_IntValues._value[0] != (int)_gameSocketType)
            {
                return;
            }
            if (msg_IntValues._value[1] != 2)
            {
                return;
            }
            Debug.LogError("成功了");
            OnResult(true);
        }
	}

	public void Update()
	{
		if (!Using)
		{
			return;
		}
		if (!_waittingRes)
		{
			return;
		}
		_waitingTiming += Time.deltaTime;
		// Time.deltaTime only accumulates while Update is called, so the 1.7-second limit counts
		// frame time.
		if (_waitingTiming >= 1.7f)
		{
			OnResult(false);
		}
	}

	private void OnResult(bool success)
	{
		if (success)
		{
			if (_successCallback != null)
			{
				_successCallback(null);
			}
		}
		else
		{
			if (_failCallback != null)
			{
				_failCallback(null);
			}
            if (!_reConnect)
            {
                Debug.LogError("xxxxxx");
            }
        }
		Stop();
	}
}
