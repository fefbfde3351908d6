/*
 * Passes each of the nine message types declared in MsgGameCommon.cs to the given factory's
 * RegCreator, one call per type, in the order they are declared there.
 */
using game_common.net_msg;

public class GameCommon_register
{
  public static void Register(ProtoBuf.Net.MsgFactory fact)
  {
    fact.RegCreator<PlayerRecordSet>();
    fact.RegCreator<PayRecord>();
    fact.RegCreator<RechargeGameMoney>();
    fact.RegCreator<LoginInfo>();
    fact.RegCreator<ForbiddenIp>();
    fact.RegCreator<PlayerRoleName>();
    fact.RegCreator<Guild>();
    fact.RegCreator<GlobalData>();
    fact.RegCreator<SystemEvent>();
  }
}
