/*
 * Fills the guild header labels and icon from GuildData, showing rank as the level and counting
 * members with offline_time 0 as online.
 */
using UnityEngine;

public class LegionDetailView : MonoBehaviour
{
	[SerializeField] private UILabel guildName;
	[SerializeField] private UILabel guildLevel;
	[SerializeField] private UILabel guildInfo;
	[SerializeField] private UILabel guildScore;
	[SerializeField] private UILabel guildMemberNum;
	[SerializeField] private UILabel guildFreeJoin;
	[SerializeField] private UISprite guildIcon;

	public void Set(game_common.net_msg.GuildData guildData)
	{
		guildName.text = guildData.name;
		guildLevel.text = string.Format("Lv{0}",guildData.rank);
		guildInfo.text = guildData.info;
		guildScore.text = guildData.score.ToString();

		//加入公会是否需要验证
		guildFreeJoin.text = guildData.free_join <= 0 ? "需要验证" : "自动同意";
		// The flag is padded to three digits, so flag 5 gives Icon/jthz005.
		guildIcon.spriteName = string.Format("Icon/jthz{0:000}",guildData.flag);

		int onlineMemberNum = 0;
		game_common.net_msg.GuildMember[] mMemberList = guildData.member.ToArray();
		foreach(game_common.net_msg.GuildMember member in mMemberList)
		{
			if(member.offline_time == 0)
			{
				onlineMemberNum = onlineMemberNum + 1;
			}
		}
		//在线人数 / 总人数
		guildMemberNum.text = string.Format("{0}/{1}",onlineMemberNum,mMemberList.Length);
	}
}
