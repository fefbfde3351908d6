/// <summary>
/// Network kinds numbered 0 to 3, with NETTYPE_NONE as the zero default.
/// </summary>
public enum NETTYPE
{
	NETTYPE_NONE,
	NETTYPE_WIFI,
	NETTYPE_3G,
	NETTYPE_2G,
}
