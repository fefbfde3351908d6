using UnityEngine;

/// <summary>
/// Host of the component singletons: one GameObject kept across scene loads, carrying one
/// component of each singleton type (GameManager, NetworkManager, AssemblyManager...) and the
/// "*Impl" managers that AssemblyManager adds to it by name. Once that object has been destroyed
/// (the game is quitting) IsDestroy stays true and no new host is made, so late callers get null.
/// </summary>
public static class OzSingleton
{
    private static GameObject mSingletonGameObject;
    private static bool mIsDestroy = false;

    /// <summary>
    /// Watches the host object; its OnDestroy marks the singletons as gone.
    /// </summary>
    private class SingletonHost : MonoBehaviour
    {
        void OnDestroy()
        {
            if (mSingletonGameObject == gameObject || mSingletonGameObject == null)
            {
                mIsDestroy = true;
                mSingletonGameObject = null;
            }
        }
    }

    public static bool IsDestroy
    {
        get { return mIsDestroy; }
    }

    public static GameObject SingletonGameObject
    {
        get
        {
            if (mSingletonGameObject == null && !mIsDestroy)
            {
                mSingletonGameObject = new GameObject("_OzSingleton_");
                Object.DontDestroyOnLoad(mSingletonGameObject);
                mSingletonGameObject.AddComponent<SingletonHost>();
            }
            return mSingletonGameObject;
        }
    }

    /// <summary>
    /// The component T on the host, added on first use. Null once the host is destroyed.
    /// </summary>
    public static T GetSingleTon<T>() where T : Component
    {
        GameObject go = SingletonGameObject;
        if (go == null)
        {
            return null;
        }
        T component = go.GetComponent<T>();
        if (component == null)
        {
            component = go.AddComponent<T>();
        }
        return component;
    }
}
