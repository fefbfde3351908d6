namespace game_common.net_msg
{
    /// <summary>
    /// Stored-record contracts that travel inside the common record messages (GameCommon_register holds the records themselves).
    /// </summary>
    public class DB_register
    {
        public static void Register(ProtoBuf.Net.MsgFactory factory)
        {
            factory.RegCreator<PlayerRecord>();
        }
    }
}
