/*
 * Serializer with type callbacks: HasCallbacks asks about one TypeModel.CallbackType, and Callback
 * runs it on a value with a context.
 */
using ProtoBuf.Meta;
namespace ProtoBuf.Serializers
{
	internal interface IProtoTypeSerializer : IProtoSerializer
	{
		bool HasCallbacks(TypeModel.CallbackType callbackType);
		void Callback(object value, TypeModel.CallbackType callbackType, SerializationContext context);
	}
}
