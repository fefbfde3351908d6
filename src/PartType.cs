/// <summary>
/// Part kinds, where None is 0, followed by Tank 1 through TankSuper 5.
/// </summary>
public enum PartType
{
	None,
	Tank,
	Sign,
	Coat,
	Part,
	TankSuper,
}
