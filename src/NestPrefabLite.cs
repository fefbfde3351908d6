/*
 * Does the same job as NestPrefab, but without ExecuteInEditMode, so Awake creates the nested
 * instance only in play mode. The edit-mode branch in DestroyChildren is reached only when other
 * code calls CreateNestPrefabInAdvance in the editor. It uses the same child name as NestPrefab,
 * through NestPrefabConfig.
 */
using ProtoBuf.Net;
using System;
using System.Linq;
using UnityEngine;
using System.Reflection;

public class NestPrefabLite : MonoBehaviour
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
        // Each field of a component, public or private, is copied into a fresh component of the
        // same type on the instance. The source component is destroyed afterwards only during
        // play.
        Component[] compArr = from.GetComponents(typeof(Component));

        foreach (Component comp in compArr)
        {
            // Excludes the Transform and this component, so the instance does not nest again.
            if (comp as Transform != null || comp as NestPrefabLite != null)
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
        if (Application.isPlaying)
        {
            this.gameObject.ExDestroyChildren();
        }
        else
        {
            // In the editor, children are destroyed at once rather than deferred.
            this.gameObject.ExDestroyChildrenImmediate();
        }

        this.gameObject.ExDetachChildren();
    }
}
