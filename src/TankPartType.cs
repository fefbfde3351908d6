/// <summary>
/// Tank part kinds are declared out of order; the values are PaoGuan 1, ZhuangJia 2, YingQin 3 and
/// PaoTa 4.
/// </summary>
public enum TankPartType
{
	None,
	PaoGuan,
	PaoTa = 4,
	ZhuangJia = 2,
	YingQin = 3,
}
