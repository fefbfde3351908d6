/// <summary>
/// Minimap item kinds numbered 0 to 3: Backgroud, Direction, Tank and Flag.
/// </summary>
public enum MiniMapItemType
{
	Backgroud,
	Direction,
	Tank,
	Flag,
}
