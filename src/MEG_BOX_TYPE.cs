/// <summary>
/// Message box kinds: BATTLE is 1 and FRIEND is 2, so the default value 0 matches neither.
/// </summary>
public enum MEG_BOX_TYPE
{
	BATTLE = 1,
	FRIEND,
}
