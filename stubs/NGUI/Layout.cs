// Stand-in for NGUI's layout classes: UIGrid, UITable, UIScrollView, UICenterOnChild, UICenterOnClick, UITextList.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Lays its children out in one row of fixed-width cells, in transform order.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public bool hideInactive = true;
    public bool repositionNow;

    void Start() { Reposition(); }

    void Update()
    {
        if (repositionNow) Reposition();
    }

    public void Reposition()
    {
        repositionNow = false;
        int x = 0;
        foreach (Transform child in NGUITools.Children(transform, hideInactive))
        {
            child.localPosition = new Vector3(cellWidth * x++, 0f, child.localPosition.z);
        }
    }
}

/// <summary>Lays its children out in rows of `columns` cells sized to their widgets, plus padding.</summary>
public class UITable : MonoBehaviour
{
    public enum Direction { Down }

    public int columns;
    public Direction direction = Direction.Down;
    public Vector2 padding = Vector2.zero;
    public bool hideInactive = true;
    public bool repositionNow;

    void Start() { Reposition(); }

    void Update()
    {
        if (repositionNow) Reposition();
    }

    public void Reposition()
    {
        repositionNow = false;
        List<Transform> children = NGUITools.Children(transform, hideInactive);
        int cols = columns > 0 ? columns : Mathf.Max(1, children.Count);
        int rows = (children.Count + cols - 1) / cols;
        Bounds[] bounds = new Bounds[children.Count];
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[Mathf.Max(rows, 1)];
        for (int i = 0; i < children.Count; ++i)
        {
            bounds[i] = NGUIMath.CalculateRelativeWidgetBounds(children[i], !hideInactive);
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], bounds[i].size.x);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], bounds[i].size.y);
        }
        float y = 0f;
        for (int r = 0; r < rows; ++r)
        {
            float x = 0f;
            for (int c = 0; c < cols && r * cols + c < children.Count; ++c)
            {
                int i = r * cols + c;
                Bounds b = bounds[i];
                Transform t = children[i];
                float px = x + padding.x - b.min.x;
                float py = direction == Direction.Down ? -(y + padding.y) - b.max.y : y + padding.y - b.min.y;
                t.localPosition = new Vector3(px, py, t.localPosition.z);
                x += colWidth[c] + padding.x * 2f;
            }
            y += rowHeight[r] + padding.y * 2f;
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical }

    Vector3 mStartPosition;
    bool mHasStart;

    void Awake() { mStartPosition = transform.localPosition; mHasStart = true; }

    /// <summary>Scrolls back to where the content started.</summary>
    public void ResetPosition()
    {
        if (mHasStart) transform.localPosition = mStartPosition;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset = Vector2.zero;
    }
}

/// <summary>Centres the scroll view on one of this object's children and reports it.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;
    public GameObject centeredObject { get; private set; }

    public void CenterOn(Transform target)
    {
        centeredObject = target != null ? target.gameObject : null;
        if (onCenter != null) onCenter(centeredObject);
    }
}

/// <summary>Tapping this item centres the scroll view on it.</summary>
public class UICenterOnClick : MonoBehaviour
{
    /// <summary>The tap message, also called by the game.</summary>
    public void OnClick() { OnCenter(); }

    /// <summary>The game's own addition: centre on this item without a tap.</summary>
    public void OnCenter()
    {
        Transform parent = transform.parent;
        UICenterOnChild center = parent != null ? NGUITools.FindInParents<UICenterOnChild>(parent) : null;
        if (center != null) center.CenterOn(transform);
    }
}

/// <summary>A scrolling text box: lines are kept and shown in textLabel.</summary>
public class UITextList : MonoBehaviour
{
    public UILabel textLabel;
    readonly List<string> mLines = new List<string>();

    public void Add(string text)
    {
        mLines.Add(text);
        UpdateLabel();
    }

    public void Clear()
    {
        mLines.Clear();
        UpdateLabel();
    }

    void UpdateLabel()
    {
        if (textLabel == null) textLabel = GetComponentInChildren<UILabel>();
        if (textLabel != null) textLabel.text = string.Join("\n", mLines);
    }
}
