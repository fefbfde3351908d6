// Part of the stand-in game server: what the client reports without an answer (its errors,
// MsgClientError, and its play statistics, MsgLogPlayerEvent), kept in memory and logged.
using System.Collections.Generic;
using game_common.net_msg;
using ProtoBuf.Net;
using UnityEngine;

namespace GameServer
{
    public sealed partial class StandInServer
    {
        /// <summary>The error reports received (MsgClientError.error), oldest first.</summary>
        public readonly List<string> clientErrors = new List<string>();

        /// <summary>The play events received: (player id, 0 before the login; event id).</summary>
        public readonly List<KeyValuePair<uint, uint>> playerEvents = new List<KeyValuePair<uint, uint>>();

        partial void RegisterReports()
        {
            m_extraMessages.Add(f => f.RegCreator<MsgClientError>());
            foreach (Dictionary<System.Type, Handler> handlers in new[] { areaHandlers, loginHandlers, sceneHandlers })
            {
                handlers[typeof(MsgClientError)] = OnClientError;
                handlers[typeof(MsgLogPlayerEvent)] = OnLogPlayerEvent;
            }
        }

        void OnClientError(Session session, Msg msg)
        {
            string error = ((MsgClientError)msg).error;
            lock (clientErrors)
            {
                clientErrors.Add(error);
            }
            Debug.Log("StandInServer: client error " + error);
        }

        void OnLogPlayerEvent(Session session, Msg msg)
        {
            uint player = session.player != null ? session.player.id : 0;
            lock (playerEvents)
            {
                playerEvents.Add(new KeyValuePair<uint, uint>(player, ((MsgLogPlayerEvent)msg).eventid));
            }
            Debug.Log("StandInServer: play event " + (LogEventStep)((MsgLogPlayerEvent)msg).eventid + " of player " + player);
        }
    }
}
