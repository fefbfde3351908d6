/*
 * Length prefix styles: None, Base128 varint, Fixed32 and Fixed32BigEndian.
 */
namespace ProtoBuf
{
	public enum PrefixStyle
	{
		None,
		Base128,
		Fixed32,
		Fixed32BigEndian,
	}
}
