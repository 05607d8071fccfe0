/*
 * Tests that length-prefixed frames come out of the receive path whole and in order. The first
 * test feeds one byte stream to DataBuffer in uneven chunks and checks that GetData yields each
 * frame's type and body, and returns false while no whole frame is buffered. The second test
 * connects a SocketBase to a loopback listener and writes one serialized SyncServerTimeMsg frame
 * in two parts. It waits for the message queue to hold one entry, then checks that the server time
 * changes only once EngineHost.Frame empties the queue.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MSG;
using Xunit;

namespace Game.Tests
{
    public class NetFrameTests
    {
        // Frame on the wire: int32 total length (header included), uint32 MSG_TYPE, body.
        static byte[] Frame(MSG_TYPE type, byte[] body)
        {
            // The length counts the 8-byte header too, so a 3-byte body gives 11 and an empty body
            // gives 8.
            var frame = new byte[8 + body.Length];
            BitConverter.GetBytes(frame.Length).CopyTo(frame, 0);
            BitConverter.GetBytes((uint)type).CopyTo(frame, 4);
            body.CopyTo(frame, 8);
            return frame;
        }

        [Fact]
        public void FramesSplitAcrossReadsAndSeveralInOneReadComeOutWhole()
        {
            byte[] a = Frame(MSG_TYPE.MSG_HEARTBEAT, new byte[] { 1, 2, 3 });
            byte[] b = Frame(MSG_TYPE.MSG_SYNC_SERVER_TIME, Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray());
            byte[] c = Frame(MSG_TYPE.MSG_CLIENT_LOGIN_RES, new byte[0]);
            // a is 11 bytes, b is 5008 and c is 8, so wire is 5027 bytes.
            byte[] wire = a.Concat(b).Concat(c).ToArray();
            var buffer = new DataBuffer(1024);
            var read = new byte[8192];   // reused for every read, as SocketBase does
            sSocketData data;

            // Each chunk overwrites the same read array, so bytes from earlier chunks survive only
            // in the buffer.
            Action<int, int> receive = (from, count) => { Array.Copy(wire, from, read, 0, count); buffer.AddBuffer(read, count); };
            receive(0, 5);                              // not even a whole header
            Assert.False(buffer.GetData(out data));
            // This chunk is 106 bytes: the last 6 of a and the first 100 of b, so only a is
            // complete.
            receive(5, a.Length - 5 + 100);              // rest of a, start of b
            Assert.True(buffer.GetData(out data));
            Assert.Equal(MSG_TYPE.MSG_HEARTBEAT, data._protocallType);
            Assert.Equal(new byte[] { 1, 2, 3 }, data._data);
            Assert.False(buffer.GetData(out data));
            // The 4916 bytes left are 4908 from b plus all 8 of c.
            receive(a.Length + 100, wire.Length - a.Length - 100);   // rest of b and all of c in one read
            Assert.True(buffer.GetData(out data));
            Assert.Equal(MSG_TYPE.MSG_SYNC_SERVER_TIME, data._protocallType);
            // Skip(8) drops the header, leaving the expected body.
            Assert.Equal(b.Skip(8).ToArray(), data._data);
            Assert.True(buffer.GetData(out data));
            Assert.Equal(MSG_TYPE.MSG_CLIENT_LOGIN_RES, data._protocallType);
            Assert.Empty(data._data);
            Assert.False(buffer.GetData(out data));
        }

        [Fact]
        public void FrameQueuedBySocketReceiveReachesProxyHandlerOnNextFrame()
        {
            // Port 0 lets the system choose a free port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var end = (IPEndPoint)listener.LocalEndpoint;
            ProxyLogin login = Singleton<ProxyLogin>.Instance;   // registers its MSG_SYNC_SERVER_TIME handler
            var socket = new SocketBase();
            socket.Init(GameSocketType.GameServer);
            var accepted = listener.AcceptTcpClientAsync();
            socket.Connect(false, end.Address.ToString(), end.Port, null, null);
            try
            {
                using (TcpClient server = accepted.Result)
                {
                    var body = new MemoryStream();
                    ProtoBuf.Serializer.Serialize(body, new SyncServerTimeMsg { cur_time = 1500000000000 });
                    byte[] frame = Frame(MSG_TYPE.MSG_SYNC_SERVER_TIME, body.ToArray());
                    NetworkStream stream = server.GetStream();
                    // Six bytes is less than the 8-byte header, and the pause is there so the
                    // header arrives split across reads.
                    stream.Write(frame, 0, 6);
                    Thread.Sleep(150);
                    stream.Write(frame, 6, frame.Length - 6);

                    var queue = MessageCenter.Instance()._netMessageDataQueue;
                    // The test polls up to 100 times, 50 ms apart, which is about five seconds.
                    for (int i = 0; i < 100 && QueuedCount(queue) == 0; i++)
                    {
                        Thread.Sleep(50);
                    }
                    Assert.Equal(1, QueuedCount(queue));
                    // The message is queued but not handled yet, so handling waits for the frame
                    // call.
                    Assert.NotEqual(ToolUtils.GetDateFromLong(1500000000000), login.GetServerTime());

                    UnityEngine.EngineHost.Frame();

                    Assert.Equal(0, QueuedCount(queue));
                    Assert.Equal(ToolUtils.GetDateFromLong(1500000000000), login.GetServerTime());
                }
            }
            finally
            {
                socket.DisConnect();
                listener.Stop();
            }
        }

        static int QueuedCount(System.Collections.Generic.Queue<sEvent_NetMessageData> queue)
        {
            // The count is read under a lock on the queue, because the queue is filled while this
            // thread polls it.
            lock (queue)
            {
                return queue.Count;
            }
        }
    }
}
