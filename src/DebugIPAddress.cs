/// <summary>
/// Six string constants, each holding an IPv4 address under a two-letter name; the class is
/// internal, so only this assembly can see them.
/// </summary>
internal static class DebugIPAddress
{
	public const string HG = "219.233.252.38";
	public const string ZL = "172.16.231.157";
	public const string XS = "172.16.231.143";
	public const string JL = "172.16.231.174";
	public const string WR = "172.16.232.131";
	public const string WW = "172.16.232.173";
}
