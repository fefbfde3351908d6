using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using ProtoBuf.Meta;

namespace ProtoBuf.Net
{
    /// <summary>
    /// TCP link of a MsgRouter to a server. Connecting and reading run on a background thread; what
    /// they produce (the connect result, received frames, a lost link) waits in a queue until the owner
    /// calls ReceiveMsgs on its own thread, which turns each frame into a message through the router's
    /// factory and fires it through the router. Sending writes the frame at once on the caller's thread.
    ///
    /// Frame: [4-byte little-endian length of what follows][4-byte little-endian message id][protobuf
    /// body written by Msg.Write], so the length is 4 + the body length.
    /// </summary>
    public class Connector
    {
        public delegate void DebugMsgHandler(Msg msg, bool bSend);

        /// <summary>
        /// Every message going through a connector: bSend is true for a message being sent and false
        /// for a received message, just before it is dispatched.
        /// </summary>
        public static event DebugMsgHandler OnDebugMsg;

        /// <summary>Largest length field accepted from a peer; a larger one means a corrupt stream.</summary>
        public const int MAX_FRAME_LENGTH = 16 * 1024 * 1024;

        /// <summary>One thing produced by the background thread, handed over in order.</summary>
        class NetEvent
        {
            public bool isFrame;
            public bool connected;      // for a connect-result event
            public bool fromClose;      // the loss reported by Close itself
            public Exception error;     // error to report with the event, if any
            public uint msgId;
            public byte[] body;
        }

        readonly MsgRouter m_kRouter;
        readonly ConcurrentQueue<NetEvent> m_kEvents = new ConcurrentQueue<NetEvent>();
        readonly object m_kSendLock = new object();

        TcpClient m_kClient;
        NetworkStream m_kStream;
        Thread m_kThread;
        volatile bool m_bClosed;
        int m_iLost;                    // 1 once a lost link has been queued for delivery
        bool m_bConnected;
        uint m_uReadMsgCount;

        public Connector(MsgRouter router)
        {
            m_kRouter = router;
        }

        /// <summary>The last error of this link (connect, receive, decode or send), until the owner resets it.</summary>
        public Exception LastException { get; set; }

        /// <summary>True from the delivery of a successful connect result until the link is lost or closed.</summary>
        public bool isConnected
        {
            get { return m_bConnected && !m_bClosed; }
        }

        /// <summary>Whether the underlying socket is connected right now.</summary>
        public bool isSocketConnected
        {
            get
            {
                TcpClient client = m_kClient;
                return client != null && client.Client != null && client.Connected;
            }
        }

        /// <summary>Messages dispatched by ReceiveMsgs since this connector was made.</summary>
        public uint ReadMsgCount
        {
            get { return m_uReadMsgCount; }
        }

        /// <summary>
        /// Starts connecting in the background and returns at once; the result reaches the router's
        /// connect-result event from a later ReceiveMsgs call.
        /// </summary>
        public void Connect(string addr, int port)
        {
            m_kClient = new TcpClient();
            m_kClient.NoDelay = true;
            TcpClient client = m_kClient;
            m_kThread = new Thread(() => Run(client, addr, port));
            m_kThread.IsBackground = true;
            m_kThread.Name = "Connector " + addr + ":" + port;
            m_kThread.Start();
        }

        void Run(TcpClient client, string addr, int port)
        {
            try
            {
                client.Connect(addr, port);
            }
            catch (Exception e)
            {
                if (!m_bClosed)
                {
                    m_kEvents.Enqueue(new NetEvent { connected = false, error = e });
                }
                return;
            }

            NetworkStream stream;
            lock (m_kSendLock)
            {
                if (m_bClosed)
                {
                    client.Close();
                    return;
                }
                stream = client.GetStream();
                m_kStream = stream;
            }
            m_kEvents.Enqueue(new NetEvent { connected = true });

            try
            {
                uint msgId;
                byte[] body;
                while (ReadFrame(stream, out msgId, out body))
                {
                    m_kEvents.Enqueue(new NetEvent { isFrame = true, msgId = msgId, body = body });
                }
                ReportLost(new IOException("connection closed by the server"));
            }
            catch (Exception e)
            {
                ReportLost(e);
            }
        }

        /// <summary>Queues the loss of the link once, unless the owner closed it.</summary>
        void ReportLost(Exception e)
        {
            if (m_bClosed || Interlocked.Exchange(ref m_iLost, 1) != 0)
            {
                return;
            }
            m_kEvents.Enqueue(new NetEvent { connected = false, error = e });
        }

        /// <summary>
        /// Delivers everything received so far, in order, on the calling thread: connect results go to
        /// the router's connect-result event, frames become messages (created by id through the
        /// router's factory, unknown ids skipped) fired through the router.
        /// </summary>
        public void ReceiveMsgs()
        {
            NetEvent ev;
            while (m_kEvents.TryDequeue(out ev))
            {
                // After Close only its own loss event is delivered; anything the background thread
                // queued while the link was being closed is dropped.
                if (m_bClosed && !ev.fromClose)
                {
                    continue;
                }
                if (!ev.isFrame)
                {
                    if (ev.error != null)
                    {
                        LastException = ev.error;
                    }
                    m_bConnected = ev.connected;
                    if (!ev.connected)
                    {
                        CloseSocket();
                    }
                    m_kRouter.FireConnectEvent(ev.connected);
                    continue;
                }

                Msg msg = m_kRouter.CreateMsg(ev.msgId);
                if (msg == null)
                {
                    Logger.Log(string.Format("Connector, unregistered message id {0}", ev.msgId), LogLevel.Warn);
                    continue;
                }
                try
                {
                    ReadBody(msg, ev.body);
                }
                catch (Exception e)
                {
                    LastException = e;
                    continue;
                }
                m_uReadMsgCount++;
                if (OnDebugMsg != null)
                {
                    OnDebugMsg(msg, false);
                }
                m_kRouter.FireMsg(msg);
            }
        }

        /// <summary>
        /// Writes the message to the server. A message sent while there is no open link is dropped; a
        /// failed write loses the link (reported by the next ReceiveMsgs).
        /// </summary>
        public void SendMsg(Msg msg)
        {
            if (OnDebugMsg != null)
            {
                OnDebugMsg(msg, true);
            }

            byte[] frame = EncodeFrame(msg);
            lock (m_kSendLock)
            {
                if (m_kStream == null || m_bClosed)
                {
                    return;
                }
                try
                {
                    m_kStream.Write(frame, 0, frame.Length);
                }
                catch (Exception e)
                {
                    ReportLost(e);
                    m_kClient.Close();
                    m_kStream = null;
                }
            }
        }

        /// <summary>
        /// Ends the link. Anything received but not yet delivered is dropped; if the link was up, the
        /// next ReceiveMsgs reports it lost (connect result false).
        /// </summary>
        public void Close()
        {
            bool wasConnected = isConnected;
            m_bClosed = true;
            CloseSocket();
            NetEvent ev;
            while (m_kEvents.TryDequeue(out ev))
            {
            }
            if (wasConnected)
            {
                m_kEvents.Enqueue(new NetEvent { connected = false, fromClose = true });
            }
        }

        void CloseSocket()
        {
            lock (m_kSendLock)
            {
                if (m_kClient != null)
                {
                    m_kClient.Close();
                }
                m_kStream = null;
            }
        }

        #region framing

        /// <summary>The protobuf body of a message, as Msg.Write produces it.</summary>
        public static byte[] WriteBody(Msg msg)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                ProtoWriter writer = new ProtoWriter(ms, RuntimeTypeModel.Default, null);
                msg.Write(writer);
                writer.Close();
                return ms.ToArray();
            }
        }

        /// <summary>Fills a message from a protobuf body.</summary>
        public static void ReadBody(Msg msg, byte[] body)
        {
            using (MemoryStream ms = new MemoryStream(body, 0, body.Length, false))
            {
                ProtoReader reader = new ProtoReader(ms, RuntimeTypeModel.Default, null);
                msg.Read(reader);
                reader.Dispose();
            }
        }

        /// <summary>The whole frame of a message: length, id, body.</summary>
        public static byte[] EncodeFrame(Msg msg)
        {
            byte[] body = WriteBody(msg);
            byte[] frame = new byte[8 + body.Length];
            PutUInt32(frame, 0, (uint)(4 + body.Length));
            PutUInt32(frame, 4, msg._MsgId);
            Buffer.BlockCopy(body, 0, frame, 8, body.Length);
            return frame;
        }

        /// <summary>Writes the frame of a message to a stream.</summary>
        public static void WriteFrame(Stream stream, Msg msg)
        {
            byte[] frame = EncodeFrame(msg);
            stream.Write(frame, 0, frame.Length);
            stream.Flush();
        }

        /// <summary>
        /// Reads one frame. Returns false when the stream ends cleanly before a frame starts; a stream
        /// ending inside a frame or a bad length throws IOException.
        /// </summary>
        public static bool ReadFrame(Stream stream, out uint msgId, out byte[] body)
        {
            msgId = 0;
            body = null;
            byte[] header = new byte[8];
            int got = ReadFully(stream, header, 0, 4);
            if (got == 0)
            {
                return false;
            }
            if (got < 4)
            {
                throw new IOException("stream ended inside a frame header");
            }
            uint length = GetUInt32(header, 0);
            if (length < 4 || length > MAX_FRAME_LENGTH)
            {
                throw new IOException("bad frame length " + length);
            }
            if (ReadFully(stream, header, 4, 4) < 4)
            {
                throw new IOException("stream ended inside a frame header");
            }
            msgId = GetUInt32(header, 4);
            body = new byte[length - 4];
            if (ReadFully(stream, body, 0, body.Length) < body.Length)
            {
                throw new IOException("stream ended inside a frame body");
            }
            return true;
        }

        /// <summary>
        /// Reads frames until one carries a message the factory knows and returns it filled; null when
        /// the stream ends cleanly. Frames with unregistered ids are skipped.
        /// </summary>
        public static Msg ReadMsg(Stream stream, MsgFactory factory)
        {
            uint msgId;
            byte[] body;
            while (ReadFrame(stream, out msgId, out body))
            {
                Msg msg = factory.CreateMsg(msgId);
                if (msg != null)
                {
                    ReadBody(msg, body);
                    return msg;
                }
            }
            return null;
        }

        static int ReadFully(Stream stream, byte[] buffer, int offset, int count)
        {
            int total = 0;
            while (total < count)
            {
                int n = stream.Read(buffer, offset + total, count - total);
                if (n <= 0)
                {
                    break;
                }
                total += n;
            }
            return total;
        }

        static void PutUInt32(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)value;
            buffer[offset + 1] = (byte)(value >> 8);
            buffer[offset + 2] = (byte)(value >> 16);
            buffer[offset + 3] = (byte)(value >> 24);
        }

        static uint GetUInt32(byte[] buffer, int offset)
        {
            return (uint)(buffer[offset] | (buffer[offset + 1] << 8) | (buffer[offset + 2] << 16) | (buffer[offset + 3] << 24));
        }

        #endregion
    }
}
