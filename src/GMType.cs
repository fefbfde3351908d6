/// <summary>
/// GM send kinds: NORMAL is 0 and the default, and SEND_IMMEDIATELY is 1.
/// </summary>
internal enum GMType
{
	NORMAL,
	SEND_IMMEDIATELY,
}
