/*
 * Adds to a message factory a creator for each friend type: the add and remove friend exchanges,
 * the blacklist requests, the FriendData and PlayerFriends contracts, the summary and summary-list
 * exchanges, and the followed notice.
 */
namespace game_common.net_msg
{
    /// <summary>
    /// Friend messages, including the friend-summary messages of msg_friend.cs.
    /// </summary>
    public class Friends_register
    {
        /// <summary>
        /// Fifteen types in all; the blacklist changes register only requests, with no response
        /// type beside them.
        /// </summary>
        public static void Register(ProtoBuf.Net.MsgFactory factory)
        {
            factory.RegCreator<MsgRequestAddFriend>();
            factory.RegCreator<MsgResponseAddFriend>();
            factory.RegCreator<MsgRequestRemoveFriend>();
            factory.RegCreator<MsgResponseRemoveFriend>();
            factory.RegCreator<MsgRequestAddBlacklist>();
            factory.RegCreator<MsgRequestRemoveBlacklist>();
            factory.RegCreator<FriendData>();
            factory.RegCreator<PlayerFriends>();
            factory.RegCreator<MsgRequestFriendSummary>();
            factory.RegCreator<MsgResponseFriendSummary>();
            factory.RegCreator<MsgRequestFriendSummaryByName>();
            factory.RegCreator<MsgResponseFriendSummaryByName>();
            factory.RegCreator<MsgNotifyFollowed>();
            factory.RegCreator<MsgRequestSummaryList>();
            factory.RegCreator<MsgResponseSummaryList>();
        }
    }
}
