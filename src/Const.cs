/// <summary>
/// RankType indexes ActivityCommon.PlayerRankTimer, which holds four timers.
/// </summary>
public static class Const
{
	public enum RankType
	{
		RT_GOLD,
		RT_ARENAPOINT,
		RT_STRENGTH,
	}
}
