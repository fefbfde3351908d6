/*
 * Hands 40 message types to the given factory through RegCreator, one generic call per type: 22 in
 * the first block and 18 in the block after the blank line. The method holds no state and returns
 * nothing, so each type is passed to RegCreator exactly once per call to Register, and calling
 * Register twice passes every type twice.
 */
namespace game_common.net_msg
{
  public class Dungeon_register
  {
    public static void Register(ProtoBuf.Net.MsgFactory factory)
    {
      // Not every registered type has the Msg prefix; PickItemInfo and PlayerFrameSyncInfo go
      // through the same single RegCreator call as the rest.
      factory.RegCreator<PickItemInfo>();
      factory.RegCreator<MsgRequestFindDungeon>();
      factory.RegCreator<MsgResponseFindDungeon>();
      factory.RegCreator<MsgRequestEnterDungeon>();
      factory.RegCreator<MsgResponseEnterDungeon>();
      factory.RegCreator<MsgNotifyInviteEnterDungeon>();
      factory.RegCreator<MsgRequestLeaveDungeon>();
      factory.RegCreator<MsgResponseLeaveDungeon>();
      factory.RegCreator<MsgNotifyPlayerAdd>();
      factory.RegCreator<MsgNotifyPlayerLeave>();
      factory.RegCreator<PlayerFrameSyncInfo>();
      factory.RegCreator<MsgRequestFrameSync>();
      factory.RegCreator<MsgNotifyFrameSync>();
      factory.RegCreator<MsgNotifyAddPickItem>();
      factory.RegCreator<MsgNotifyDungeonPlayerInfo>();
      factory.RegCreator<MsgNotifyHint>();
      factory.RegCreator<MsgNotifyRankList>();
      factory.RegCreator<MsgNotifyGameOver>();
      factory.RegCreator<MsgRequestRebornByGold>();
      factory.RegCreator<MsgNotifyPickItemPrepared>();
      factory.RegCreator<MsgNotifyCheat>();
      factory.RegCreator<MsgNotifyClearPickItem>();

      // A type added to either block needs only one more RegCreator line here; the blank line only
      // separates the two blocks and does not change what is registered.
      factory.RegCreator<MsgRequestInviteTeamMember>();
      factory.RegCreator<MsgNotifyInviteTeamMember>();
      factory.RegCreator<MsgNotifyInviteList>();
      factory.RegCreator<MsgRequestQuitTeam>();
      factory.RegCreator<MsgResponseQuitTeam>();
      factory.RegCreator<MsgRequestKickTeamMember>();
      factory.RegCreator<MsgNotifyKickTeamMember>();
      factory.RegCreator<MsgRequestAnswerInviteTeamMember>();
      factory.RegCreator<MsgNotifyAnswerInviteTeamMember>();
      factory.RegCreator<MsgEnterBaseRange>();
      factory.RegCreator<MsgLeaveBaseRange>();
      factory.RegCreator<MsgUpdateBaseRangeInfo>();
      factory.RegCreator<MsgEnrollToMatch>();
      factory.RegCreator<MsgEnterOrNotToMatch>();
      factory.RegCreator<MsgUseItemInDungeon>();
      factory.RegCreator<MsgNotifyViewer>();
      factory.RegCreator<MsgBaseSyncInfo>();
      factory.RegCreator<MsgClientInfo>();
    }
  }
}
