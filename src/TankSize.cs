/// <summary>
/// Tank sizes whose value rises with size: Light is 1, Medium 2 and Heavy 3.
/// </summary>
public enum TankSize
{
	Light = 1,
	Medium,
	Heavy,
}
