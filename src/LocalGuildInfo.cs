using game_common.net_msg;

/// <summary>
/// The player's own guild as last received from the server, with the two deputies and the
/// player's own member row picked out of its member list.
/// </summary>
public class LocalGuildInfo
{
	/// <summary>
	/// guild_level of a deputy; the president is 100.
	/// </summary>
	public const int DEPUTY_LEVEL = 99;

	private GuildData mGuildData;
	private GuildMember mDeputy1;
	private GuildMember mDeputy2;
	private GuildMember mSelf;

	/// <summary>
	/// Name of the guild the player last asked to join.
	/// </summary>
	public string ApplyGuildName;

	public static LocalGuildInfo instance
	{
		get
		{
			return NSingleton.GetScriptSingleton<LocalGuildInfo>(true);
		}
	}

	/// <summary>
	/// Null when the player has no guild.
	/// </summary>
	public GuildData LocalGuildData
	{
		get { return mGuildData; }
	}

	public GuildMember Deputy1
	{
		get { return mDeputy1; }
	}

	public GuildMember Deputy2
	{
		get { return mDeputy2; }
	}

	public GuildMember SelfInGuile
	{
		get { return mSelf; }
	}

	/// <summary>
	/// Stores the guild (null for none) and finds the deputies, in member order, and the player's
	/// own row.
	/// </summary>
	public void SetGuildData(GuildData data)
	{
		mGuildData = data;
		mDeputy1 = null;
		mDeputy2 = null;
		mSelf = null;
		if (data == null)
		{
			return;
		}
		foreach (GuildMember member in data.member)
		{
			if (member.playerid == PlayerData.instance.playerId)
			{
				mSelf = member;
			}
			if (member.guild_level == DEPUTY_LEVEL)
			{
				if (mDeputy1 == null)
				{
					mDeputy1 = member;
				}
				else if (mDeputy2 == null)
				{
					mDeputy2 = member;
				}
			}
		}
	}
}
