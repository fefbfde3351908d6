/*
 * ==============================================================================================
 * 扩展类说明
 * 
 * 
 * ==============================================================================================
 */
using UnityEngine;
using ProtoBuf;
using Msg = ProtoBuf.Net.Msg;
using TableTool;

/// <summary>
/// Extension helpers that set or reset a Transform's local position, rotation and scale.
/// </summary>
public static class TransformEM
{
    public static void ExResetLocal(this Transform transform) {
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
		transform.localRotation = Quaternion.identity;
	}

    public static void ExSetLocalPosition(this Transform transform, float x, float y, float z)
    {
        transform.localPosition = new Vector3(x, y, z);
    }

    public static void ExSetLocalPositionX(this Transform transform, float x)
    {
        // Replaces only x and keeps the current y and z; ExSetLocalPositionY does the same for y.
        transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
    }

    public static void ExSetLocalPositionY(this Transform transform, float y)
    {
        transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
    }

    public static void ExSetLocalScale(this Transform transform, float x, float y, float z)
    {
        transform.localScale = new Vector3(x, y, z);
    }

    public static void ExSetLocalScale(this Transform transform, ref Vector3 val)
    {
        transform.ExSetLocalScale(val.x, val.y, val.z);
    }

    /// <summary>
    /// Takes raw quaternion components, not Euler angles; (0, 0, 0, 1) is no rotation.
    /// </summary>
    public static void ExSetLocalRotation(this Transform transform, float x, float y, float z, float w)
    {
        transform.localRotation = new Quaternion(x, y, z, w);
    }

	/// <summary>
	/// Adds the deltas to the current scale: (1, 1, 1) changed by (0.5, 0, -0.5) becomes (1.5, 1,
	/// 0.5).
	/// </summary>
	public static void ExChangeLocalScale(this Transform transform, float x, float y, float z)
	{
		transform.ExSetLocalScale (transform.localScale.x + x,transform.localScale.y + y,transform.localScale.z + z);
	}

    public static void ExSetParent(this Transform trans, Transform parentTrans)
    {
        // Assigning parent keeps the world transform, so the following lines snap the object onto
        // the parent's origin with no rotation and unit scale.
        trans.parent = parentTrans;
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;
        trans.localScale = Vector3.one;
    }
}
