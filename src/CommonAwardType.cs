/// <summary>
/// Award kind codes held as int constants rather than an enum, so they compare directly with plain
/// ints; the values run 1 to 11 without repeats but are declared out of numeric order.
/// </summary>
public static class CommonAwardType
{
	public const int Gold = 1;
	public const int Score = 2;
	public const int Coin = 3;
	public const int Energy = 7;
	public const int Coat = 4;
	public const int Sign = 5;
	public const int Tank = 6;
	public const int Materials = 8;
	public const int Props = 9;
	public const int GuildPoint = 10;
	public const int GuildScore = 11;
}
