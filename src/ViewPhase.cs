/// <summary>
/// View phases: None is 0 and the default, Normal is 1 and Advance is 2.
/// </summary>
public enum ViewPhase
{
	None,
	Normal,
	Advance,
}
