/// <summary>
/// Battle type numbers as the server sends them (MsgRequestEnterDungeon.battletype,
/// DungeonManager.SetBattleType). A garage test drive asks for 3.
/// </summary>
public enum BattleType
{
	NONE = 0,
	NORMAL = 1,
	MELEE = 2,
	PRACTICE = 3,
	TEAM = 4,
	LEGION_WAR_1 = 5,
	LEGION_WAR_2 = 6,
}
