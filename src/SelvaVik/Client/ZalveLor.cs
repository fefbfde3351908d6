/*
 * Keeps a client connection alive with a ping/pong heartbeat on top of the message router. Connect
 * builds a Connector, from OnMakeConnector if it is set or directly otherwise, and resets the
 * heartbeat clocks. Update must be called each frame with the elapsed time: it pulls received
 * data, logs receive errors, closes the connection after 30 seconds without a pong, and sends a
 * ping every PING_INTERVAL seconds. The pong handler registered in Init refreshes the pong clocks
 * and sets the latency that isNetworkSlow reads.
 */
using System;
using System.Net.Sockets;
using ProtoBuf.Net;
using game_common.net_msg;
using SelvaVik.Common;

namespace SelvaVik.Client
{
    // 这个类主要用于游戏应该类
    public class ZalveLor : MsgRouter
    {
        const float PING_INTERVAL = 5.0f;
        const float NETWORK_SLOW_THRESHOLD = 3.0f;   // 网络延迟大于3秒，认为网络不好
        public delegate Connector             MakeConnector();
        public MakeConnector                  OnMakeConnector = null;

        Connector                             m_kNet;

        float                                 m_fPingTimer;
        float                                 m_fPongTimer;
        float                                 m_fLastPingTime;
        float                                 m_fLastPongTime;
        float                                 m_fLatency;

        public uint                           account_id;         //账户ID
        public string                         username;           //玩家账号名字

        private bool                          m_bLinking;            // 正处于链接状态

        public ZalveLor()
        {
            // Init is virtual and runs from the constructor, so an override executes before any
            // derived constructor body.
            Init();
            m_kNet = null;
        }

        static public ZalveLor instance
        {
            get
            {
                return NSingleton.GetScriptSingleton<ZalveLor>( bAutoCreate: true );
            }
        }

        protected virtual void Init()
        {
            //注册协议工厂
            OzFactoryRegistor.Register(this);

            //注册网络消息处理接口
            connectResultHandler += netChangeHanlder;

            //注册pong消息的回调函数，心跳消息
            AddMessageListener<MsgPongPackage>(OnPongMsg);
        }

        public virtual void Connect(string addr, int iPort)
        {
            if (m_kNet != null)
            {
                m_kNet.Close();
            }

            if (OnMakeConnector != null)
            {
                m_kNet = OnMakeConnector();
            }
            else
            {
                m_kNet = new Connector(this);
            }

            m_kNet.Connect(addr, iPort);

            m_fPongTimer = 0;
            m_fPingTimer = 0;
            // Starting the pong clock at the current time gives the new link the full 30 seconds
            // before Update treats it as dead.
            m_fLastPongTime = UnityEngine.Time.realtimeSinceStartup;
        }

        //判断是否正处于连接状态
        public virtual bool IsLinking()
        {
            return m_bLinking;
        }

        protected virtual void netChangeHanlder(bool bConnect)//断线处理
        {
            // This handler is subscribed in Init and receives FireConnectEvent calls, so IsLinking
            // reports the last connect state raised.
            m_bLinking = bConnect;
        }

        public void ResetPongTime()
        {
            m_fPongTimer = 0;
            m_fLastPongTime = UnityEngine.Time.realtimeSinceStartup;
        }

        protected virtual void OnPongMsg(Msg msg, MsgRouter router)
        {
            this.m_fPongTimer = 0;
            // The pong time recorded here also closes the latency window: latency is half of this
            // time minus the last ping time, so a ping at 10.0 and a pong at 10.6 give 0.3
            // seconds.
            m_fLastPongTime = UnityEngine.Time.realtimeSinceStartup;

            //计算延迟
            this.m_fLatency = (m_fLastPongTime - m_fLastPingTime) / 2;
        }

        public virtual bool isNetworkSlow()
        {
            // The link counts as slow when latency exceeds 3 seconds or no pong has arrived for 8
            // seconds, which flags a stall well before Update's 30-second timeout.
            if (getLatency() > NETWORK_SLOW_THRESHOLD ||
                (UnityEngine.Time.realtimeSinceStartup - m_fLastPongTime) > 8.0f)
                return true;
            return false;
        }

        public virtual float getLatency()
        {
            return m_fLatency;
        }

        public virtual void Update(float fDelta)
        {
            if (m_kNet == null)
            {
                return;
            }

            // Receiving runs whenever a connector exists, while the heartbeat steps below run only
            // while the connector reports connected.
            m_kNet.ReceiveMsgs();
            if (m_kNet.LastException != null)
            {
                DebugConsole.Log(String.Format("TcpClient, receive error:{0}", m_kNet.LastException.Message));
                Logger.Log(String.Format("TcpClient, receive error:{0}", m_kNet.LastException.Message), LogLevel.Err);
                // Clearing the exception means each error is logged only once.
                m_kNet.LastException = null;
            }

            if (!m_kNet.isConnected)
            {
                return;
            }

            float curTime = UnityEngine.Time.realtimeSinceStartup;

            m_fPongTimer += fDelta;
            // Both the summed frame deltas and the real clock are checked, so either one passing
            // 30 seconds without a pong closes the connection.
            if (m_fPongTimer > 30 ||
                (curTime - m_fLastPongTime) > 30)
            {
                //pong超时
                DebugConsole.Log(String.Format("TcpClient, lost connect, pong time out"));
                Logger.Log(String.Format("TcpClient, lost connect, pong time out"), LogLevel.Err);

                Close();
                return;
            }

            //发送心跳包
            m_fPingTimer += fDelta;
            if (m_fPingTimer >= PING_INTERVAL)
            {
                // Resetting to zero rather than subtracting the interval drops any overshoot, so
                // pings go out at least 5 seconds apart.
                m_fPingTimer = 0;

                MsgPingPackage msg = new game_common.net_msg.MsgPingPackage();
                SendMsg(msg);

                // The time is stamped after sending, and OnPongMsg measures latency from it.
                m_fLastPingTime = UnityEngine.Time.realtimeSinceStartup;
            }
        }

        public void SendMsg(Msg msg)
        {
            if (m_kNet != null)
            {
                m_kNet.SendMsg(msg);
            }
        }

        public bool isConnected
        {
            get { return m_kNet != null && m_kNet.isConnected; }
        }

        public void Close()
        {
            if (m_kNet != null)
            {
                m_kNet.Close();
            }
        }

        public bool isSocketConnected
        {
            get { return m_kNet != null && m_kNet.isSocketConnected; }
        }

        public uint ReadMsgCount
        {
            get { return m_kNet == null ? 0 : m_kNet.ReadMsgCount; }
        }
    }

}
