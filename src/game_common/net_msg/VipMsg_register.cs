/*
 * Calls RegCreator on the supplied MsgFactory for each of the five VIP message classes, one call
 * per type.
 */
using ProtoBuf;
using ProtoBuf.Net;
using game_common.net_msg;

namespace game_common.net_msg {
	public class VipMsg_register {
		public static void Register(MsgFactory factory) {
			factory.RegCreator<MsgBecomeVipNotice>();
			factory.RegCreator<MsgGetVipDayLeftTimes>();
			factory.RegCreator<MsgEnergyPourInto>();
			factory.RegCreator<MsgVipGiftBuyRecord>();
			factory.RegCreator<MsgBuyVipGift>();
		}
	}	
}
