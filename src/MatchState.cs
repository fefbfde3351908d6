/// <summary>
/// Matching states, where None is 0 and BattleTeam 1 through UnMatching 4 follow.
/// </summary>
public enum MatchState
{
	None,
	BattleTeam,
	BattleLegion,
	Matching,
	UnMatching,
}
