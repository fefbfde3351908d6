/*
 * Creates one instance of a prefab as the sole child of this object. Because the component runs in
 * edit mode as well as play mode, Awake triggers this in the editor too. Existing children are
 * cleared first, the instance gets a fixed name, and the component can optionally copy its sibling
 * components onto that instance. CreateNestPrefabInAdvance lets other code force creation early,
 * and later calls return the cached instance.
 */
using ProtoBuf.Net;
using System;
using System.Linq;
using UnityEngine;
using System.Reflection;


public class NestPrefabConfig
{
    /// <summary>
    /// Name given to every nested instance, shared with NestPrefabLite.
    /// </summary>
    public static string NEST_PREFAB_GO_NAME = "NestPrefab";
}


[ExecuteInEditMode]
public class NestPrefab : MonoBehaviour
{
    public GameObject prefab;

    public bool moveComponents;

    private GameObject mNestPrefabGO;


    public GameObject CreateNestPrefabInAdvance()
    {
        if (this.prefab == null)
        {
            return null;
        }

        // Instantiates only when no instance is cached, so repeated calls, including the one from
        // Awake, reuse the same object.
        if (this.mNestPrefabGO == null)
        {
            this.InstantiatePrefab();
        }

        return this.mNestPrefabGO;
    }

    public GameObject nestPrefabGO
    {
        get
        {
            return this.mNestPrefabGO;
        }
    }

    void Awake()
    {
        this.CreateNestPrefabInAdvance();
    }

    void InstantiatePrefab()
    {

        // Clearing the children first leaves the new instance as the only child.
        this.DestroyChildren();

        this.mNestPrefabGO = GameObject.Instantiate(this.prefab) as GameObject;

        this.mNestPrefabGO.name = NestPrefabConfig.NEST_PREFAB_GO_NAME;

        this.mNestPrefabGO.transform.parent = this.transform;

        this.mNestPrefabGO.transform.ExResetLocal();

        if (this.moveComponents)
        {
            MoveComponents(this.gameObject, this.mNestPrefabGO);
        }
    }

    void MoveComponents(GameObject from, GameObject to)
    {
        // Copies every public and private instance field onto a newly added component of the same
        // type. In play mode the source component is then destroyed, which makes this a move; in
        // edit mode the source stays, so the result is a copy.
        Component[] compArr = from.GetComponents(typeof(Component));

        foreach (Component comp in compArr)
        {
            // Skips the Transform, which cannot be added again, and this component itself.
            if (comp as Transform != null || comp as NestPrefab != null)
            {
                continue;
            }

            Type type = comp.GetType();
            Component compDst = to.AddComponent(type);

            FieldInfo[] fieldArr = type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

            foreach (FieldInfo field in fieldArr)
            {
                field.SetValue(compDst, field.GetValue(comp));
            }

            if (Application.isPlaying)
            {
                UnityEngine.Object.Destroy(comp);
            }
        }
    }

    void DestroyChildren()
    {
        // Uses deferred destruction at runtime and immediate destruction in the editor, following
        // Unity's split between Destroy and DestroyImmediate.
        if (Application.isPlaying)
        {
            this.gameObject.ExDestroyChildren();
        }
        else
        {
            this.gameObject.ExDestroyChildrenImmediate();
        }

        this.gameObject.ExDetachChildren();
    }

}
