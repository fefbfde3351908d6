/*
 * Hands each rank-list request, response and row type, plus the rank-reward request and response,
 * to the given factory's RegCreator, one call per type; the static method keeps no state of its
 * own.
 */
namespace game_common.net_msg
{
    /// <summary>
    /// Rank-list messages and their rows, and the rank-reward pair of DataRanking.cs.
    /// </summary>
    public class RankListMsg_register
    {
        public static void Register(ProtoBuf.Net.MsgFactory factory)
        {
            factory.RegCreator<MsgResponseTopList>();
            factory.RegCreator<MsgResponseGuildTopList>();
            factory.RegCreator<MsgResponseGuildSummary>();
            factory.RegCreator<MsgResponseTopSummary>();
            factory.RegCreator<MsgResponseRank>();
            factory.RegCreator<MsgRequestCommonList>();
            factory.RegCreator<MsgResponseCommonList>();
            factory.RegCreator<MsgRequestCommonListSummary>();
            // Three row types follow, registered through the same call as the messages though they
            // are not requests or responses themselves.
            factory.RegCreator<TopListData>();
            factory.RegCreator<GuildSummary>();
            factory.RegCreator<CommonListSummary>();
            factory.RegCreator<MsgRequestRankReward>();
            factory.RegCreator<MsgResponseRankReward>();
        }
    }
}
