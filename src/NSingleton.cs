using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One process-wide instance per type. A plain class is created with its parameterless constructor on
/// first use whatever bAutoCreate says (CoatManager, SignManager... call it without the flag and use
/// the result at once). A Component type lives on its own GameObject that survives scene loads; it is created
/// only when bAutoCreate is true, and a destroyed instance is replaced on the next auto-creating call.
/// </summary>
public static class NSingleton
{
    static readonly Dictionary<Type, object> s_instances = new Dictionary<Type, object>();

    public static T GetScriptSingleton<T>(bool bAutoCreate = false) where T : class
    {
        Type type = typeof(T);
        object instance;
        if (s_instances.TryGetValue(type, out instance))
        {
            // A destroyed component compares equal to null through UnityEngine.Object.
            Component component = instance as Component;
            if (!(instance is Component) || component != null)
            {
                return (T)instance;
            }
            s_instances.Remove(type);
        }

        if (typeof(Component).IsAssignableFrom(type))
        {
            if (!bAutoCreate)
            {
                return null;
            }
            GameObject go = new GameObject(type.Name);
            UnityEngine.Object.DontDestroyOnLoad(go);
            instance = go.AddComponent(type);
        }
        else
        {
            instance = Activator.CreateInstance(type, true);
        }
        s_instances[type] = instance;
        return (T)instance;
    }

    /// <summary>Forgets every instance, so the next call creates a new one.</summary>
    internal static void Clear()
    {
        s_instances.Clear();
    }
}
