/*
 * A MonoBehaviour that pairs editor-filled property names with object values for lookup by name.
 * It also attaches a logic component named by dynamicComponentName. Awake resolves that name
 * through AssemblyManager, or else through Unity's string lookup, getting or adding the component.
 * InvokeMethod and InvokeValueMember redo that resolution if it has not succeeded, then call
 * public instance methods on the component by reflection. GetFieldByName lets other code read the
 * non-public fields of the runtime subclass.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BindingParams : MonoBehaviour
{
    [HideInInspector]
    public int propsCount;

    /// <summary>
    /// Kept index-aligned with propValues: the name at position i maps to the value at position i.
    /// </summary>
    [HideInInspector]
    public List<string> propNames;

    [HideInInspector]
    public List<UnityEngine.Object> propValues;

    public string dynamicComponentName;

    /// <summary>
    /// The resolved Type and instance of the dynamic component; both must be non-null for the
    /// invoke methods to call anything.
    /// </summary>
    private Type mComponent = null;
    private object mControl = null;
    private GameObject mGo = null;

    public GameObject cachedGameObject
    {
        get
        {
            if (mGo == null)
                mGo = gameObject;
            return mGo;
        }
    }
    
    /// <summary>
    /// The component is reused if already on the object and added otherwise, so Awake never adds a
    /// second copy of a type it can resolve.
    /// </summary>
    protected virtual void Awake()
    {
        if (!string.IsNullOrEmpty(dynamicComponentName))
        {
            mComponent = AssemblyManager.Instance.GetClassTypeByName(dynamicComponentName);
            if (mComponent != null)
            {
                mControl = gameObject.GetComponent(mComponent);
                if (mControl == null)
                {
                    mControl = gameObject.AddComponent(mComponent);
                }
            }
            else
            {
                mControl = gameObject.GetComponent(dynamicComponentName);
                if (mControl == null)
                {
                    mControl = gameObject.AddComponent(dynamicComponentName);
                }
            }
            // If the type still could not be resolved but a component exists under that name, its
            // runtime type is used instead.
            if (mComponent == null || mControl == null)
            {
                if (mControl == null)
                {
                    mControl = gameObject.GetComponent(dynamicComponentName);
                }
                if (mControl != null)
                {
                    mComponent = mControl.GetType();
                }
            }
        }
    }

    /// <summary>
    /// Works only when the stored value is a GameObject; a value stored as a Component gives null.
    /// </summary>
    public T Get<T>(string propName) where T : Component
    {
        var obj = GetObject(propName) as GameObject;
        if (obj != null)
        {
            return obj.GetComponent<T>();
        }

        return null;
    }

    public GameObject[] GetGameObjects(params string[] propNames)
    {
        var objs = new GameObject[propNames.Length];
        for (int i = 0; i < propNames.Length; i++)
            objs[i] = GetGameObject(propNames[i]);
        return objs;
    }

    public T[] GetAll<T>(params string[] propNames) where T : Component
    {
        var cs = new T[propNames.Length];
        for (int i = 0; i < propNames.Length; i++)
            cs[i] = Get<T>(propNames[i]);
        return cs;
    }

    /// <summary>
    /// With duplicate names, IndexOf returns the first one. propValues must be at least as long as
    /// propNames, or an out-of-range index throws.
    /// </summary>
    public UnityEngine.Object GetObject(string propName)
    {
        if (propNames != null && propNames.Contains(propName))
        {
            var index = propNames.IndexOf(propName);
            return propValues[index];
        }
        return null;
    }

    public UnityEngine.Object[] GetObjects(params string[] propNames)
    {
        var objs = new UnityEngine.Object[propNames.Length];
        for (int i = 0; i < propNames.Length; i++)
            objs[i] = GetObject(propNames[i]);
        return objs;
    }

    public GameObject GetGameObject(string propName)
    {
        var obj = (GetObject(propName) as GameObject);
        return obj;
    }

    public object GetPropertyByName(string mName)
    {
        Type type = this.GetType();
        PropertyInfo infop = null;
        infop = type.GetProperty(mName);
        return null;
    }

    /// <summary>
    /// The search covers non-public static and instance fields of the runtime type, such as
    /// AccountBindingParams's private references; public fields are not found. A missing name gives
    /// null.
    /// </summary>
    public object GetFieldByName(string mName)
    {
        Type type = this.GetType();
        FieldInfo infop = null;
        infop = type.GetField(mName, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
        object obj = null;
        if (infop != null)
        {
            obj = infop.GetValue(this);
        }
        return obj;
    }

    /// <summary>
    /// Calls CheckComponent first, so a component that failed to resolve in Awake gets another try;
    /// a null or empty method name is ignored.
    /// </summary>
    public void InvokeMethod(string methodName, params object[] args)
    {
        CheckComponent();
        if (mComponent == null || mControl == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(methodName))
            return;

        ReflectionUtil.InvokeMember(mComponent, methodName, mControl, args);
    }

    public object InvokeValueMember(string methodName, object[] args)
    {
        CheckComponent();
        if (mComponent == null || mControl == null)
        {
            return null;
        }

        if (string.IsNullOrEmpty(methodName))
            return null;

        return ReflectionUtil.InvokeValueMember(mComponent, methodName, mControl, args);
    }

    /// <summary>
    /// Unlike Awake, this always takes mComponent from the found instance's runtime type.
    /// </summary>
    private void CheckComponent()
    {
        if (mComponent == null || mControl == null)
        {
            if (!string.IsNullOrEmpty(dynamicComponentName))
            {
                mComponent = AssemblyManager.Instance.GetClassTypeByName(dynamicComponentName);
                if (mComponent != null)
                {
                    mControl = gameObject.GetComponent(mComponent);
                    if (mControl == null)
                    {
                        mControl = gameObject.AddComponent(mComponent);
                    }
                }
                else
                {
                    mControl = gameObject.GetComponent(dynamicComponentName);
                    if (mControl == null)
                    {
                        mControl = gameObject.AddComponent(dynamicComponentName);
                    }
                }
                if (mControl != null)
                {
                    mComponent = mControl.GetType();
                }
            }
        }
    }
}
