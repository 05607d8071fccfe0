/*
 * Sends a heartbeat for one socket type at a fixed interval and reports a BEAT_HEART exception to
 * the socket manager when sends get ahead of replies. Update does its work only after Start, while
 * no connection check is running for this socket, and until an exception is raised.
 * OnReconnectSuccess clears the exception and the counters so the heartbeats resume.
 */
using UnityEngine;

public class HeartBeatHelper
{
	private GameSocketType _gameSocketType;

	/// <summary>
	/// Interval in seconds of frame time between heartbeat sends, not a reply timeout.
	/// </summary>
	private float _timeOut = 5;
	private float _timing;
	private bool Using;
	private float _sendingTiming;

	private int _sendCount;
	private int _receiveCount;

	private bool _exception;

	public HeartBeatHelper(GameSocketType gameSocketType)
	{
		_gameSocketType = gameSocketType;
	}

	public GameSocketType GameSocketType
	{
		get { return _gameSocketType; }
	}

	public void Start()
	{
		Using = true;
		_sendingTiming = 0;
		_timing = 0;
		
		_exception = false;
		_sendCount = 0;
		_receiveCount = 0;
	}

	public void Stop()
	{
		Using = false;
	}

	public void Update()
	{
		if (Singleton<GameSocketManager>.Instance.SocketCheckConnects[_gameSocketType].Using)
		{
			return;
		}
		if (!Using)
		{
			return;
		}

		if (_exception)
		{
			return;
		}
		_sendHeartBeatLogic();
		CheckLogic();
	
	}

	private void _sendHeartBeat()
	{
		MSG.msg_IntValues msg = new MSG.msg_IntValues();
		// The message carries the socket type followed by the value 1.
		msg._value.Add((int)_gameSocketType);
		msg._value.Add(1);

		bool result = Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_HEARTBEAT, msg, _gameSocketType);

		// Only sends the socket manager accepted are counted, so failed sends cannot trip the
		// check.
		if (result)
		{
			_sendCount++;
		}
	}

	private void _sendHeartBeatLogic()
	{
		_timing += Time.deltaTime;

		if (_timing >= _timeOut)
		{
			_timing = 0;

			_sendHeartBeat();
		}
	}

	public void ResHeartBeat()
	{
		_receiveCount++;
	}
	
	public void CheckLogic()
	{
		// Trips once sends exceed replies by two or more: 3 sent and 1 received gives 3 > 2 and
		// fires, while 2 sent and 1 received waits. Resetting the counters lets counting start
		// fresh after a reconnect.
		if (_sendCount > _receiveCount + 1 && _exception == false)
		{
			//确认了连续超时之后执行的操作

			bool result = true;
			if (result)
			{
				_exception = true;
				_sendCount = 0;
				_receiveCount = 0;

				Debug.LogError("心跳检测到网络不行了: " + _gameSocketType);

				Singleton <GameSocketManager>.Instance.HandleException(_gameSocketType,SOCKET_EXCEPTION.BEAT_HEART);
			}
		}
	}

	public void OnReconnectSuccess(object obj)
	{
		_exception = false;
		_sendCount = 0;
		_receiveCount = 0;
	}

	public void OnReconnectFail(object obj)
	{

	}
}
