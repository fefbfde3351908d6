/*
 * Contract for objects that hold extension data; the createIfMissing argument says whether the
 * storage may be created.
 */
namespace ProtoBuf
{
	public interface IExtensible
	{
		IExtension GetExtensionObject(bool createIfMissing);
	}
}
