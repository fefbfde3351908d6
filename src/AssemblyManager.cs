/*
 * Resolves class names to Types from one assembly passed to OnInit, caching every hit in a
 * dictionary. AddDynamicComponent uses it to attach a component by name. When the name is not
 * found, AddDynamicComponent logs the miss and falls back to Unity's string-based AddComponent.
 * The instance comes from OzSingleton and is cleared when destroyed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
public class AssemblyManager : MonoBehaviour
{
    /// <summary>
    /// Cleared in OnDestroy, so the next Instance call fetches a singleton again.
    /// </summary>
    private static AssemblyManager _instance;
    private bool mInit;
    private Assembly mAssembly;
    private Dictionary<string, Type> mAssemblyTypes;

    public static AssemblyManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = OzSingleton.GetSingleTon<AssemblyManager>();
            }
            return _instance;
        }
    }

    void OnDestroy()
    {
        _instance = null;
    }

    public bool IsInit
    {
        get { return mInit; }
    }

    /// <summary>
    /// Only the first call takes effect; later calls, even with a different assembly, are ignored
    /// and keep the existing cache.
    /// </summary>
    public void OnInit(Assembly ass)
    {
        if (mInit == false)
        {
            this.mInit = true;
            this.mAssembly = ass;
            mAssemblyTypes = new Dictionary<string, Type>();
        }
    }

    /// <summary>
    /// Returns null before OnInit. Names the assembly cannot resolve are not cached, so each repeat
    /// miss calls Assembly.GetType again.
    /// </summary>
    public Type GetClassTypeByName(string name)
    {
        Type t = null;
        if (mInit)
        {
            mAssemblyTypes.TryGetValue(name, out t);
            if (t == null)
            {
                t = this.mAssembly.GetType(name);
                if (t != null)
                {
                    mAssemblyTypes.Add(name, t);
                }
            }
            return t;
        }
        return null;
    }

    /// <summary>
    /// Returns null when obj is null; otherwise it tries the resolved Type first, then the name
    /// string.
    /// </summary>
    public static Component AddDynamicComponent(GameObject obj, string componentName)
    {
        if (Instance == null || obj == null)
            return null;
        Type t = Instance.GetClassTypeByName(componentName);
        if (t != null)
        {
            return obj.AddComponent(t);
        }
        else
        {
            Debug.Log("AssemblyManager.GetClassTypeByName fail: " + componentName);
            return obj.AddComponent(componentName);
        }
    }
}
