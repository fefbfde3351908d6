/*
 * Adds to a message factory a creator for each guild type: the data, join and set-member
 * exchanges, the set-guild request, and the GuildData and GuildMember contracts.
 */
namespace game_common.net_msg
{
    /// <summary>
    /// Guild messages and the guild contracts.
    /// </summary>
    public class GuildMsg_register
    {
        /// <summary>
        /// MsgRequestSetGuild alone is registered without a response.
        /// </summary>
        public static void Register(ProtoBuf.Net.MsgFactory factory)
        {
            factory.RegCreator<MsgRequestGuildData>();
            factory.RegCreator<MsgResponseGuildData>();
            factory.RegCreator<MsgRequestJoinGuild>();
            factory.RegCreator<MsgResponseJoinGuild>();
            factory.RegCreator<MsgRequestSetGuild>();
            factory.RegCreator<MsgRequestSetGuildMember>();
            factory.RegCreator<MsgResponseSetGuildMember>();
            factory.RegCreator<GuildData>();
            factory.RegCreator<GuildMember>();
        }
    }
}
