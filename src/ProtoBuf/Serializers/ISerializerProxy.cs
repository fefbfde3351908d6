/*
 * Proxy contract that exposes, through a getter, the IProtoSerializer it stands for.
 */
namespace ProtoBuf.Serializers
{
	internal interface ISerializerProxy
	{
		IProtoSerializer Serializer { get; }
	}
}
