/*
 * Calls RegCreator on the given factory for the two types defined in MsgDaemonTool.cs, MsgNotice
 * and MsgKickByServer.
 */
namespace game_common.net_msg
{
  public class DaemonToolCS_register
  {
    public static void Register(ProtoBuf.Net.MsgFactory factory)
    {
      factory.RegCreator<MsgNotice>();
      factory.RegCreator<MsgKickByServer>();
    }
  }
}
