// Stand-in for NGUI's event plumbing: EventDelegate, UIEventListener and UICamera (taps are sent as messages).
using System.Collections.Generic;
using UnityEngine;

/// <summary>A callback kept in the List&lt;EventDelegate&gt; of a button, toggle, input, tween...</summary>
[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();
    /// <summary>The game's own addition: a callback that carries one argument.</summary>
    public delegate void CallbackArg(object arg);

    // As in NGUI, a component's method is kept by target and name (set in the inspector: a prefab's '='
    // line), so a copied object calls its own copy's; any other callback is not copied with the object.
    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    Callback mCallback;

    public EventDelegate() { }
    public EventDelegate(Callback call)
    {
        mCallback = call;
        if (call != null && call.Target is MonoBehaviour target) { mTarget = target; mMethodName = call.Method.Name; }
    }
    public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

    Callback Resolve()
    {
        if (mCallback != null || mTarget == null || string.IsNullOrEmpty(mMethodName)) return mCallback;
        for (System.Type t = mTarget.GetType(); t != null && mCallback == null; t = t.BaseType)
        {
            var m = t.GetMethod(mMethodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
            if (m != null) mCallback = (Callback)System.Delegate.CreateDelegate(typeof(Callback), mTarget, m);
        }
        return mCallback;
    }

    /// <summary>Calls the callback; false when there is none.</summary>
    public bool Execute()
    {
        if (Resolve() == null) return false;
        mCallback();
        return true;
    }

    public bool Equals(Callback call) { return Resolve() != null && mCallback.Equals(call); }

    public override string ToString() { return mCallback != null ? mCallback.Method.Name : "[delegate]"; }

    /// <summary>Runs every delegate in the list (the list may change while it runs).</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; ++i)
        {
            EventDelegate del = list[i];
            if (del != null) del.Execute();
        }
    }

    /// <summary>Appends the callback unless an equal one is already in the list (then that one is returned).</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        foreach (EventDelegate existing in list)
            if (existing != null && existing.Equals(callback)) return existing;
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i] != null && list[i].Equals(callback))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }

    /// <summary>The game's own addition: Add when add is true, else Remove.</summary>
    public static void AddOrRemove(List<EventDelegate> list, Callback callback, bool add)
    {
        if (add) Add(list, callback);
        else Remove(list, callback);
    }
}

/// <summary>Turns the touch messages an object receives into delegate calls.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    public void OnClick() { if (onClick != null) onClick(gameObject); }

    /// <summary>The object's listener, added when it has none.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

/// <summary>NGUI's inspector-set button message: a click sends functionName to the target (this object when none).</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    public void OnClick()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        (target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>
/// The UI camera. There are no input devices here: whoever stands for the player's finger calls
/// Notify(go, "OnClick", null), which sends the message to the object's components.
/// </summary>
public class UICamera : MonoBehaviour
{
    public delegate void OnScreenResize();

    public static OnScreenResize onScreenResize;
    public static Vector2 lastTouchPosition = Vector2.zero;
    public static RaycastHit lastHit;

    static Camera mCurrentCamera;

    /// <summary>The camera of the first UICamera in the scene, else Camera.main.</summary>
    public static Camera mainCamera
    {
        get
        {
            UICamera ui = (UICamera)Object.FindObjectOfType(typeof(UICamera));
            Camera cam = ui != null ? ui.GetComponent<Camera>() : null;
            return cam != null ? cam : Camera.main;
        }
    }

    /// <summary>The camera of the event being handled (the main UI camera here).</summary>
    public static Camera currentCamera
    {
        get { return mCurrentCamera != null ? mCurrentCamera : mainCamera; }
        set { mCurrentCamera = value; }
    }

    /// <summary>
    /// Sends funcName(obj) to every component of go, as a tap on it does. An inactive object gets
    /// nothing, nor does an object whose UIButton is disabled (its collider would be off).
    /// </summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy) return;
        UIButton button = go.GetComponent<UIButton>();
        if (button != null && !button.isEnabled) return;
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}
