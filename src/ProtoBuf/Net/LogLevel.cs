/*
 * Log levels numbered 0 to 3: Record, Err, Warn and Info.
 */
namespace ProtoBuf.Net
{
	public enum LogLevel
	{
		Record,
		Err,
		Warn,
		Info,
	}
}
