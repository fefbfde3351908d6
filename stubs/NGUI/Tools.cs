// Stand-in for NGUI's helpers: NGUITools, NGUIMath, NGUIText, RealTime (with the game's own additions to NGUITools).
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public static class NGUITools
{
    /// <summary>
    /// Activates or deactivates go. Activating also activates the children when every one of them is
    /// inactive (objects switched off one by one, Unity 3.5 style), and so on down.
    /// </summary>
    public static void SetActive(GameObject go, bool state)
    {
        if (go == null) return;
        if (!state) { go.SetActive(false); return; }
        Activate(go.transform);
    }

    static void Activate(Transform t)
    {
        t.gameObject.SetActive(true);
        int count = t.childCount;
        for (int i = 0; i < count; ++i)
            if (t.GetChild(i).gameObject.activeSelf) return;
        for (int i = 0; i < count; ++i) Activate(t.GetChild(i));
    }

    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

    public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }

    /// <summary>A new empty child of parent, local transform reset, on the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject("GameObject");
        Attach(parent, go);
        return go;
    }

    /// <summary>An instance of prefab under parent, local transform reset, on the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null) Attach(parent, go);
        return go;
    }

    /// <summary>The game's own addition: moves an existing object under parent and returns it.</summary>
    public static GameObject AddChild(GameObject parent, Transform child)
    {
        if (child == null) return null;
        Attach(parent, child.gameObject);
        return child.gameObject;
    }

    /// <summary>A new child named after T carrying a T.</summary>
    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = AddChild(parent);
        go.name = typeof(T).Name;
        return go.AddComponent<T>();
    }

    static void Attach(GameObject parent, GameObject go)
    {
        if (parent == null) return;
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    public static T AddMissingComponent<T>(this GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        return comp;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go != null ? FindInParents<T>(go.transform) : null;
    }

    /// <summary>The first T on t or above it.</summary>
    public static T FindInParents<T>(Transform t) where T : Component
    {
        for (; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }

    public static void SetLayer(GameObject go, int layer)
    {
        if (go == null) return;
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; ++i) SetLayer(t.GetChild(i).gameObject, layer);
    }

    /// <summary>Destroys obj; a GameObject leaves its parent at once.</summary>
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        Object.Destroy(obj);
    }

    /// <summary>The game's own addition: gives every sprite on go and below it this colour.</summary>
    public static void ApplySpriteColor(GameObject go, Color color)
    {
        if (go == null) return;
        foreach (UISprite sprite in go.GetComponentsInChildren<UISprite>(true)) sprite.color = color;
    }

    /// <summary>Premultiplies the colour by its alpha.</summary>
    public static Color ApplyPMA(Color c)
    {
        if (c.a != 1f) { c.r *= c.a; c.g *= c.a; c.b *= c.a; }
        return c;
    }

    /// <summary>A random int from min to max, both included.</summary>
    public static int RandomRange(int min, int max)
    {
        if (min >= max) return min;
        return Random.Range(min, max + 1);
    }

    /// <summary>One more than the highest widget depth under go.</summary>
    public static int CalculateNextDepth(GameObject go)
    {
        int depth = -1;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) depth = Mathf.Max(depth, w.depth);
        return depth + 1;
    }

    /// <summary>A new "UI Root" (UIRoot + UIPanel) with a "Camera" child (Camera + UICamera); returns the panel.</summary>
    public static UIPanel CreateUI(bool advanced3D)
    {
        GameObject root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        UIPanel panel = root.AddComponent<UIPanel>();
        GameObject cam = AddChild(root);
        cam.name = "Camera";
        cam.AddComponent<Camera>();
        cam.AddComponent<UICamera>();
        return panel;
    }

    /// <summary>The children of t in order (only the active ones when activeOnly).</summary>
    internal static List<Transform> Children(Transform t, bool activeOnly)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (!activeOnly || child.gameObject.activeSelf) list.Add(child);
        }
        return list;
    }
}

public static class NGUIMath
{
    /// <summary>Pixel rect to UV rect (v counted from the bottom).</summary>
    public static Rect ConvertToTexCoords(Rect rect, int width, int height)
    {
        if (width == 0 || height == 0) return rect;
        return new Rect(rect.x / width, 1f - (rect.y + rect.height) / height, rect.width / width, rect.height / height);
    }

    /// <summary>Moves from toward to, closing a share of the gap that grows with strength × deltaTime.</summary>
    public static float SpringLerp(float from, float to, float strength, float deltaTime)
    {
        return Mathf.Lerp(from, to, SpringFactor(strength, deltaTime));
    }

    public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        return Vector3.Lerp(from, to, SpringFactor(strength, deltaTime));
    }

    static float SpringFactor(float strength, float deltaTime)
    {
        return 1f - Mathf.Exp(-strength * deltaTime);
    }

    public static Bounds CalculateRelativeWidgetBounds(Transform t) { return CalculateRelativeWidgetBounds(t, false); }

    /// <summary>The box around the widgets on t and below it, in t's local space (empty at the origin when none).</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform t, bool considerInactive)
    {
        return WidgetBounds(t, considerInactive, p => t.InverseTransformPoint(p));
    }

    /// <summary>The box around the widgets on t and below it, in world space.</summary>
    public static Bounds CalculateAbsoluteWidgetBounds(Transform t)
    {
        return WidgetBounds(t, false, p => p);
    }

    static Bounds WidgetBounds(Transform t, bool considerInactive, System.Func<Vector3, Vector3> toSpace)
    {
        Bounds b = new Bounds(Vector3.zero, Vector3.zero);
        bool any = false;
        if (t == null) return b;
        foreach (UIWidget w in t.GetComponentsInChildren<UIWidget>(considerInactive))
        {
            if (!considerInactive && !w.enabled) continue;
            Vector2 pv = w.pivotOffset;
            float x0 = -pv.x * w.width, y0 = -pv.y * w.height;
            float x1 = x0 + w.width, y1 = y0 + w.height;
            Transform wt = w.transform;
            Vector3[] corners =
            {
                new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f)
            };
            foreach (Vector3 c in corners)
            {
                Vector3 p = toSpace(wt.TransformPoint(c));
                if (!any) { b = new Bounds(p, Vector3.zero); any = true; }
                else b.Encapsulate(p);
            }
        }
        return b;
    }
}

/// <summary>Text measuring for the label last handed over by UILabel.UpdateNGUIText().</summary>
public static class NGUIText
{
    public static int fontSize = 16;

    static readonly Regex sSymbols = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bius]|/?sub|/?sup|/?url(?:=[^\]]*)?|/?c)\]");

    /// <summary>The text without NGUI's [rrggbb], [-], [b], [url=..] ... markup.</summary>
    public static string StripSymbols(string text)
    {
        return string.IsNullOrEmpty(text) ? text ?? "" : sSymbols.Replace(text, "");
    }

    /// <summary>Size of the printed text: half the font size per narrow character, the full size per wide one, one font size per line.</summary>
    public static Vector2 CalculatePrintedSize(string text)
    {
        string[] lines = StripSymbols(text).Split('\n');
        float width = 0f;
        foreach (string line in lines)
        {
            float w = 0f;
            foreach (char c in line) w += c < 0x2E80 ? fontSize * 0.5f : fontSize;
            width = Mathf.Max(width, w);
        }
        return new Vector2(width, lines.Length * fontSize);
    }
}

/// <summary>NGUI's clock; here it is the game clock.</summary>
public class RealTime : MonoBehaviour
{
    public static float deltaTime { get { return Time.deltaTime; } }
}
