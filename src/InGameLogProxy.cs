/// <summary>
/// A generic static StaticLog accepting any key and message types; calls do nothing.
/// </summary>
public class InGameLogProxy
{
	public static void StaticLog<Key, Msg>(Key key, Msg msg)
	{
	}
}
