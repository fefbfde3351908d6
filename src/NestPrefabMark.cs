/*
 * Deletes its own GameObject when play starts, so the object exists only in edit mode.
 */
using ProtoBuf.Net;
using UnityEngine;


[ExecuteInEditMode]
public class NestPrefabMark : MonoBehaviour
{
    void Awake()
    {
        if (Application.isPlaying)
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
