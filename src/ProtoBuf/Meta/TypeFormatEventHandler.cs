/*
 * Handler that receives the sender and a TypeFormatEventArgs for type formatting events.
 */
namespace ProtoBuf.Meta
{
	public delegate void TypeFormatEventHandler(object sender, TypeFormatEventArgs args);
}
