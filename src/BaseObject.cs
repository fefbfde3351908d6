/*
 * Base type exposing an object's network message and config entry; both default to null.
 */
using ProtoBuf.Net;

/// <summary>
/// 分配和构造无后缀类
/// </summary>
public class BaseObject
{
	public BaseObject()
	{
	}
    public virtual Msg GetNetObject()
    {
        return null;
    }
    public virtual BaseConfig GetConfig()
    {
        return null;
    }
}
