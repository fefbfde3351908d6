namespace game_common.net_msg
{
    /// <summary>
    /// Framework messages: the heartbeat pair and the server's game-close notice.
    /// </summary>
    public class Artemis_register
    {
        public static void Register(ProtoBuf.Net.MsgFactory factory)
        {
            factory.RegCreator<MsgPingPackage>();
            factory.RegCreator<MsgPongPackage>();
            factory.RegCreator<global::NotifyEscGame>();
        }
    }
}
