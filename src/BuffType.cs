/// <summary>
/// Buff kinds numbered with gaps: AddMoveSpeed is 2, AddFireSpeed 4 and Money 8, then Invincible 9
/// to OnFire 11, the guild entries 15 to 32, and BufMax 33, one past them.
/// </summary>
public enum BuffType
{
	BuffMin,
	AddAttack,
	AddMoveSpeed = 2,
	AddFireSpeed = 4,
	Money = 8,
	Invincible,
	TrackDestroyed,
	OnFire,
	GUILD_DEF_15 = 15,
	GUILD_DEF_16,
	GUILD_DEF_17,
	GUILD_DEF_18,
	GUILD_DEF_19,
	GUILD_DEF_20,
	GUILD_DEF_21,
	GUILD_DEF_22,
	GUILD_DEF_23,
	GUILD_DEF_24,
	GUILD_DEF_25,
	GUILD_DEF_26,
	GUILD_DEF_27,
	GUILD_DEF_28,
	GUILD_DEF_29,
	GUILD_DEF_30,
	GUILD_DEF_31,
	GUILD_DEF_32,
	BufMax,
}
