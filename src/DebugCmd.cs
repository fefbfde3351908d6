/*
 * Static debug helpers. One creates a GMPanel only if none exists in the scene; the other builds a
 * MsgChat with the given text and player id and passes it to ZalveLor.instance.SendMsg.
 */
using game_common.net_msg;
using SelvaVik.Client;


public class DebugCmd
{
	public static void CreateGMPanel()
	{
		var exist = UnityEngine.Object.FindObjectOfType<GMPanel>();
		if (exist != null) {
			return;
		}
		var obj = new UnityEngine.GameObject ();
		GMPanel panel = obj.AddComponent<GMPanel>();
	}
	public static void SendChatMsg(string msg, uint playerId = 0)
	{
		// A playerId of 0 means none was given, so the local player's id from PlayerData is used.
		if (playerId == 0) {
			playerId = PlayerData.instance.playerId;
		}
		MsgChat msgForSend = new MsgChat ();
		msgForSend.chatdata = msg;
		msgForSend.playerid = playerId;
		ZalveLor.instance.SendMsg(msgForSend);
	}
}
