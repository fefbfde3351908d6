/*
 * protobuf-net wire encodings for numeric fields (Default, ZigZag, TwosComplement and FixedSize),
 * plus Group for sub-messages.
 */
namespace ProtoBuf
{
	public enum DataFormat
	{
		Default,
		ZigZag,
		TwosComplement,
		FixedSize,
		Group,
	}
}
