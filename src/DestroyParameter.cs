/*
 * Serialized destroy settings for an object, which must also carry a Collider.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class DestroyParameter : MonoBehaviour
{
    /// <summary>
    /// 生命周期内的销毁类型
    /// </summary>
    public ObjDestroyType type;
    public bool DestroyParent; //销毁时需要摧毁Parent和其子物体
    public bool DestroyEffect = true;   
}
