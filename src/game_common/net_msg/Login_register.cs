/*
 * Adds to a message factory a creator for each login type: the login, create-player and
 * select-line exchanges, the area-info response, ClientAreaInfo and ServerStateForClient.
 */
namespace game_common.net_msg
{
    /// <summary>
    /// Area-server and login-server messages.
    /// </summary>
    public class Login_register
    {
        /// <summary>
        /// MsgResponseAreaInfo is the only response here without its request.
        /// </summary>
        public static void Register(ProtoBuf.Net.MsgFactory factory)
        {
            factory.RegCreator<MsgResponseAreaInfo>();
            factory.RegCreator<ClientAreaInfo>();
            factory.RegCreator<MsgRequestLogin>();
            factory.RegCreator<MsgResponseLogin>();
            factory.RegCreator<MsgRequestCreatePlayer>();
            factory.RegCreator<MsgResponseCreatePlayer>();
            factory.RegCreator<MsgRequestSelectLine>();
            factory.RegCreator<MsgResponseSelectLine>();
            factory.RegCreator<ServerStateForClient>();
        }
    }
}
