/// <summary>
/// Common base for config tables; this byte-array loader does nothing.
/// </summary>
public class BaseConfig
{
	public static void ReadConfig(byte[] bytes)
	{
		
	}
}
