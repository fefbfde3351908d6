using System;
using System.Collections.Generic;

namespace ProtoBuf.Net
{
    /// <summary>
    /// Builds messages from their id. Every type that can arrive from the network is registered once
    /// with RegCreator; the id is taken from a sample instance, so it is the one its constructor sets.
    /// </summary>
    public class MsgFactory
    {
        Dictionary<uint, Func<Msg>> m_creators = new Dictionary<uint, Func<Msg>>();

        public void RegCreator<T>() where T : Msg, new()
        {
            uint id = new T()._MsgId;
            // Registering a type twice keeps one creator.
            m_creators[id] = () => new T();
        }

        /// <summary>A new, empty message for the id, or null when no type with that id is registered.</summary>
        public Msg CreateMsg(uint msgId)
        {
            Func<Msg> creator;
            if (m_creators.TryGetValue(msgId, out creator))
            {
                return creator();
            }
            return null;
        }
    }
}
