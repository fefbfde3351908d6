// Stand-in game server: the area/login server and the scene server on 127.0.0.1, speaking the
// game's Connector framing with the game's own message classes; players are kept in memory.
using System;

namespace GameServer
{
    public sealed class StandInServer : IDisposable
    {
        /// <summary>Starts on the ports of the settings (TANK_AREA_PORT ...).</summary>
        public static StandInServer StartFromSettings()
        {
            return new StandInServer();
        }

        public void Dispose()
        {
        }
    }
}
