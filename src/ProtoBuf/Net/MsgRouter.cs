/*
 * Routes each incoming message to the handlers registered for its exact runtime type, and passes
 * connection changes on to connectResultHandler subscribers. All handlers for one type are held as
 * a single multicast delegate under one dictionary key. FireMsg looks that delegate up by
 * msg.GetType(), so a handler keyed on a base type does not receive subclasses.
 */
using System;
using System.Collections.Generic;

namespace ProtoBuf.Net
{
    //当链接发生变化的响应
    //当接收到协议消息时响应
    public class MsgRouter : MsgFactory
    {
        public delegate void ConnectResult(bool bValue);
        ConnectResult m_connectResult;

        /// <summary>
        /// A key exists only while it has at least one handler, so a stored value is never null.
        /// </summary>
        Dictionary<System.Type, MsgHandler> m_handlers = new Dictionary<Type, MsgHandler>();

        public event ConnectResult connectResultHandler
        {
            add
            {
                m_connectResult += value;
            }
            remove
            {
                m_connectResult -= value;
            }
        }

        public delegate void MsgHandler(Msg msg, MsgRouter target);

        public void AddMessageListener<M>(MsgHandler handler) where M : Msg
        {
            // Removing first stops a handler from being attached twice to one type, so it runs
            // once per message.
            this.RemoveMessageListener<M>(handler);

            Type type = typeof(M);

            if (m_handlers.ContainsKey(type))
            {
                m_handlers[type] = m_handlers[type] + handler;
            }
            else
            {
                m_handlers[type] = handler;
            }
        }

        public void RemoveMessageListener<M>(MsgHandler handler) where M : Msg
        {
            Type type = typeof(M);

            if (m_handlers.ContainsKey(type))
            {
                MsgHandler myHandler = Delegate.Remove(m_handlers[type], handler) as MsgHandler;
                // Null means the last handler was removed, and dropping the key keeps FireMsg from
                // invoking null.
                if (myHandler == null)
                {
                    m_handlers.Remove(type);
                }
                else
                {
                    m_handlers[type] = myHandler;
                }
            }
        }

        public void AddOrRemoveListener<M>(MsgHandler handler, bool val) where M : Msg
        {
            if (val)
                AddMessageListener<M>(handler);
            else
                RemoveMessageListener<M>(handler);
        }

        public void FireMsg(Msg msg)
        {
            Type type = msg.GetType();
            if (m_handlers.ContainsKey(type))
            {
                m_handlers[type](msg, this);
            }
        }

        public void FireConnectEvent(bool bConnect)
        {
            if (m_connectResult != null)
                m_connectResult(bConnect);
        }
    }
}
