/*
 * Runs one TCP connection for a GameSocketType. Connect picks the address family, opens the socket
 * with a 4-second wait, then starts a background receive thread and asks GameSocketManager to
 * check the link. Received bytes go through DataBuffer and come out as messages queued to
 * MessageCenter. Outgoing protobuf messages get a length-and-type header and are sent
 * asynchronously. Failures go to the fail callback (1 for failure, 2 for timeout) and to
 * GameSocketManager.HandleException, and ReConnect tears the link down and reconnects with the
 * last ip and port.
 */
using MSG;
using ProtoBuf;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public class SocketBase : ISocketBase
{
	public delegate void Callback_GameSever_Succeed(object _data);

	private GameSocketType _gameSocketType;

	private string _ip;

	private bool _reConnect;

	/// <summary>
	/// Accumulates received bytes; GetData is called in a loop, so one read can yield several
	/// messages.
	/// </summary>
	private DataBuffer _databuffer = new DataBuffer(1024);

	private int _port;

	private Socket clientSocket;

	private Thread receiveThread;

	private Action<object> _succeedCallback;

	private Action<object> _failCallback;

	/// <summary>
	/// Scratch buffer for one Receive call; a read returns at most 4096 bytes and the rest arrives
	/// on later reads.
	/// </summary>
	private byte[] _tmpReceiveBuff = new byte[4096];

	private sSocketData _socketData = default(sSocketData);

	private bool _reConnecting;

	private bool isConn = false;

	public GameSocketType GameSoketType
	{
		get
		{
			return _gameSocketType;
		}
	}

	public bool ReConnecting
	{
		get
		{
			return _reConnecting;
		}
		set
		{
			_reConnecting = value;
		}
	}

	/// <summary>
	/// Must run before Connect, because the socket type set here tags every queued incoming message
	/// and every exception report.
	/// </summary>
	public void Init(GameSocketType gameSocketType)
	{
		_gameSocketType = gameSocketType;
		_tmpReceiveBuff = new byte[4096];
	}

	public void Connect(bool reConnect, string ip, int port, Action<object> succeedCallback, Action<object> failCallback, string log = "")
	{
		_reConnect = reConnect;
		_ip = ip;
		_port = port;
		_succeedCallback = succeedCallback;
		_failCallback = failCallback;
		try
		{
			// Fresh buffers for each connection, so bytes left over from a previous link are not
			// mixed into the new stream.
			_tmpReceiveBuff = new byte[4096];
			_databuffer = new DataBuffer(1024);
            if (!GameConfigInfo.Instance.IsLocalNet)
            {
                // Resolving a fixed public host shows which address family the network uses. If
                // its first address is IPv6, an IPv6 socket is made and ip is replaced by the
                // server host's first IPv6 address. If the lookup returns nothing, Connect returns
                // without calling either callback.
                IPAddress[] address = Dns.GetHostAddresses("www.baidu.com");
                if (address == null || address.Length == 0)
                {
                    return;
                }
                if (address[0].AddressFamily == AddressFamily.InterNetworkV6)
                {
                    clientSocket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
                    Debug.LogError("ipv6网络");
                    IPHostEntry hostInfo = Dns.GetHostEntry(ip);
                    foreach (IPAddress ipV6 in hostInfo.AddressList)
                    {
                        if (ipV6.AddressFamily == AddressFamily.InterNetworkV6)
                        {
                            ip = ipV6.ToString();
                            break;
                        }
                    }
                }
                else
                {
                    clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }
            }
            else
            {
                clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }
			// IPAddress.Parse needs a literal address; a host name that was not replaced above
			// throws, lands in the catch and reports failure code 1.
			IPAddress aAddress = IPAddress.Parse(ip);
            IPEndPoint iPEndPoint = new IPEndPoint(aAddress, port);
            IAsyncResult result = this.clientSocket.BeginConnect(iPEndPoint, new AsyncCallback(this._onConnectCallback), this.clientSocket);
			// Blocks the caller for up to 4000 ms; true means the connect attempt completed in
			// that time, and _onConnectCallback records in isConn whether EndConnect succeeded.
			bool success = result.AsyncWaitHandle.WaitOne(4000, true);
			if (!success)
			{
				_onConnect_Outtime();
			}
            else
            {
                _afterConnect();
            }
		}
		catch (Exception ex)
		{
			Debug.LogError("_onConnect_Fail : " + ex.ToString());
			_onConnect_Fail(null);
		}
	}

	public void DisConnect(string log = "")
	{
		if (receiveThread != null)
		{
			// Thread.Abort throws ThreadAbortException inside the blocking Receive loop, which is
			// how that loop is stopped; before the socket closes, or its Receive throws first.
			receiveThread.Abort();
		}
		if (clientSocket != null)
		{
			clientSocket.Close();
		}
		clientSocket = null;
		receiveThread = null;
	}

	/// <summary>
	/// Reuses the ip and port from the last Connect; ReConnecting stays true until the receive
	/// thread starts or the attempt times out.
	/// </summary>
	public void ReConnect(Action<object> successCallback, Action<object> failCallback, string log = "")
	{
		ReConnecting = true;
		DisConnect(log);
		Connect(true, _ip, _port, successCallback, failCallback, log);
	}

	private void _afterConnect()
	{
		try
		{
			// A background thread, so it does not keep the process alive on exit; it starts before
			// the connection check so incoming data is read from then on.
			receiveThread = new Thread(_onReceiveSocket);
			receiveThread.IsBackground = true;
			receiveThread.Start();
			ReConnecting = false;
			Singleton<GameSocketManager>.Instance.CheckSocketConnect(_reConnect, _gameSocketType, _succeedCallback, _onConnect_Fail);
        }
        catch (Exception)
		{
			Singleton<GameSocketManager>.Instance.HandleException(_gameSocketType, SOCKET_EXCEPTION.CONNECT_SUCCESS_BUT_CREATE_THREAD);
		}
	}

	private void _onConnectCallback(IAsyncResult iar)
	{
		try
		{
			Socket socket = (iar.AsyncState as Socket);
			if (socket != null)
			{
				socket.EndConnect(iar);
				isConn = true;
			}
		}
		catch (Exception)
		{
            isConn = false;
		}
	}

	private void _onConnect_Outtime()
    {
		ReConnecting = false;
		Singleton<GameSocketManager>.Instance.HandleException(_gameSocketType, SOCKET_EXCEPTION.CONNECT_TIMEOUT);
		if (_failCallback != null)
		{
			// Failure code 2 means timeout; _onConnect_Fail passes 1 for other failures.
			_failCallback(2);
		}
	}

	private void _onConnect_Fail(object obj)
	{
		if (_failCallback != null)
		{
			_failCallback(1);
		}
	}

	private void _onSendMsg(IAsyncResult asyncSend)
	{
		try
		{
			Socket socket = (Socket)asyncSend.AsyncState;
			socket.EndSend(asyncSend);
		}
		catch (Exception)
		{
			Singleton<GameSocketManager>.Instance.HandleException(_gameSocketType, SOCKET_EXCEPTION.SEND_MSG_ERROR);
		}
	}

	/// <summary>
	/// Loops until aborted or the server closes the connection. Messages are only queued here, and
	/// MessageCenter drains the queue on the main thread.
	/// </summary>
	private void _onReceiveSocket()
	{
		while (true)
		{
			// A closed socket makes Receive return 0, which ends the loop, or throw.
			int dataLength = clientSocket.Receive(_tmpReceiveBuff);
			if (dataLength == 0)
			{
				break;
			}
			if (dataLength > 0)
			{
				_databuffer.AddBuffer(_tmpReceiveBuff, dataLength);
				while (_databuffer.GetData(out _socketData))
				{
					sEvent_NetMessageData sEvent_NetMessageData = new sEvent_NetMessageData();
					sEvent_NetMessageData.GameSocketType = _gameSocketType;
					sEvent_NetMessageData._eventType = _socketData._protocallType;
					sEvent_NetMessageData._eventData = _socketData._data;
					lock (SingletonMonoBehaviour<MessageCenter>.Instance()._netMessageDataQueue)
					{
						SingletonMonoBehaviour<MessageCenter>.Instance()._netMessageDataQueue.Enqueue(sEvent_NetMessageData);
					}
				}
			}
			// Pauses 50 ms between reads; bytes that arrive meanwhile wait in the socket's receive
			// buffer.
			Thread.Sleep(50);
		}
	}

	public bool IsSocketConnected()
	{
		return clientSocket != null && clientSocket.Connected;
	}

	private sSocketData BytesToSocketData(MSG_TYPE _protocalType, byte[] _data)
	{
		sSocketData result = default(sSocketData);
		result._buffLength = Constants.HEAD_LEN + _data.Length;
		result._dataLength = _data.Length;
		result._protocallType = _protocalType;
		result._data = _data;
		return result;
	}

	/// <summary>
	/// Frame layout: the total length (header plus payload) in the first HEAD_DATA_LEN bytes, then
	/// the message type, then the payload from HEAD_LEN onward, with BitConverter writing in the
	/// machine's byte order. A 10-byte payload gives a frame of HEAD_LEN + 10 bytes whose length
	/// field holds that same sum.
	/// </summary>
	private byte[] SocketDataToBytes(sSocketData tmpSocketData)
	{
		byte[] array = new byte[tmpSocketData._buffLength];
		byte[] bytes = BitConverter.GetBytes(tmpSocketData._buffLength);
		byte[] bytes2 = BitConverter.GetBytes((uint)tmpSocketData._protocallType);
		Array.Copy(bytes, 0, array, 0, Constants.HEAD_DATA_LEN);
		Array.Copy(bytes2, 0, array, Constants.HEAD_DATA_LEN, Constants.HEAD_TYPE_LEN);
		Array.Copy(tmpSocketData._data, 0, array, Constants.HEAD_LEN, tmpSocketData._dataLength);
		return array;
	}

	private byte[] DataToBytes(MSG_TYPE _protocalType, byte[] _data)
	{
		return SocketDataToBytes(BytesToSocketData(_protocalType, _data));
	}

	/// <summary>
	/// Serialises into a memory stream, rewinds it and copies out exactly Length bytes.
	/// </summary>
	public static byte[] ProtoBuf_Serializer(IExtensible data)
	{
		using (MemoryStream memoryStream = new MemoryStream())
		{
			byte[] array = null;
			Serializer.Serialize(memoryStream, data);
			memoryStream.Position = 0L;
			int num = (int)memoryStream.Length;
			array = new byte[num];
			memoryStream.Read(array, 0, num);
			return array;
		}
	}

	/// <summary>
	/// Silently sends nothing when there is no socket or it reports not connected; send errors
	/// surface later in _onSendMsg as SEND_MSG_ERROR.
	/// </summary>
	public void SendMsgBase(MSG_TYPE _protocalType, byte[] _data)
	{
		if (clientSocket == null)
		{
			return;
		}
		if (!IsSocketConnected())
		{
			return;
		}
		byte[] array = DataToBytes(_protocalType, _data);
		clientSocket.BeginSend(array, 0, array.Length, SocketFlags.None, _onSendMsg, clientSocket);
	}

	public void SendMsg(MSG_TYPE _protocalType, IExtensible data)
	{
		SendMsgBase(_protocalType, ProtoBuf_Serializer(data));
	}

	public void Update()
	{
	}
}
