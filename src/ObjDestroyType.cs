/// <summary>
/// Destroyable object kinds numbered in declaration order, from Wood 0 to Airplane 15.
/// </summary>
public enum ObjDestroyType
{
	Wood,
	Water,
	Lamppost,
	Tree1,
	Tree8,
	Tree12,
	Tree13,
	Tree15,
	Tree16,
	Explosion,
	CustomMovie,
	Building08,
	Building12,
	MuCai,
	Tree14B,
	Airplane,
}
