/// <summary>
/// Tip kinds numbered 1 to 5, from Task to Arsenal, so zero names none.
/// </summary>
public enum TipType
{
	Task = 1,
	Chat,
	Legion,
	Garage,
	Arsenal,
}
