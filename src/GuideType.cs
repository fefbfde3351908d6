/// <summary>
/// Guide kinds start at 1: DIALOG is 1, TIP_LEFT 2 and TIP_RIGHT 3, so zero names none.
/// </summary>
public enum GuideType
{
	DIALOG = 1,
	TIP_LEFT,
	TIP_RIGHT,
}
