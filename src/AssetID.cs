/// <summary>
/// Asset ids put in Dialog.ShowCommonAward argument lists. They are ints because the arguments
/// are written out as text and parsed back with int.Parse; money kinds need no id, so Gold is 0.
/// </summary>
public static class AssetID
{
	public const int Gold = 0;
}
