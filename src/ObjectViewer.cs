/*
 * Draws a draggable IMGUI window that lists the public fields of a target object. Nulls, strings
 * and primitives appear as labels; any other value becomes a button that adds another ObjectViewer
 * for that value on the same GameObject, so the user can browse nested data one window per level.
 * Enumerable targets are listed by index instead. SetTarget must be called before the first OnGUI,
 * because the default view reads the cached field array. Close destroys only this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Reflection;

/// <summary>
/// 一个ObjectViewer的样例
/// </summary>
public class ObjectViewer : MonoBehaviour
{
    protected const float DEFAULT_WIN_WIDTH = 300f;
    protected const float DEFAULT_WIN_HEIGHT = 250f;

    protected Vector2 mScrollPos;
    protected object mTarget;
    /// <summary>
    /// Public fields of the target, cached once by SetTarget.
    /// </summary>
    FieldInfo[] mTargetFieldInfos;
    protected int mWinId;
    protected string mTitle = "查看";
    protected float mWinWidth = DEFAULT_WIN_WIDTH;
    protected float mWinHeight = DEFAULT_WIN_HEIGHT;
    protected Rect mWinRect = new Rect(0f, 0f, DEFAULT_WIN_WIDTH, DEFAULT_WIN_HEIGHT);
    protected Rect mDragAreaRect;

    private void Awake()
    {
        // The window id is the whole number of seconds since startup, for example 12.7 gives 12.
        mWinId = (int)Time.realtimeSinceStartup;
        // The rect is in window-local coordinates and as large as the screen, so the whole window
        // acts as the drag handle.
        mDragAreaRect = new Rect(0f, 0f, Screen.width, Screen.height);
    }

    /// <summary>
    /// 显示对象的字段
    /// </summary>
    public void SetTarget(object target)
    {
        mTarget = target;
        Type targetType = mTarget.GetType();
        mTargetFieldInfos = targetType.GetFields();
    }

    #region 重载函数
    protected virtual void Start()
    {
    }

    protected virtual void OnGUI()
    {
        ScaleInNeed();

        // Stores the rect returned by GUILayout.Window so that dragging persists between frames.
        mWinRect = GUILayout.Window(mWinId, mWinRect, WinFunc, mTitle);
        GUI.Box(mWinRect, string.Empty);
    }

    /// <summary>
    /// 内部窗口函数
    /// </summary>
    protected virtual void WinFunc(int id)
    {
        UserWinFunc();

        if (GUILayout.Button("关闭"))
        {

            GameObject.Destroy(this);
        }

        GUI.DragWindow(mDragAreaRect);
    }

    protected virtual void UserWinFunc()
    {
        mScrollPos = GUILayout.BeginScrollView(mScrollPos);
        // A string target also takes this branch and is listed one character per row.
        if (mTarget is System.Collections.IEnumerable)
        {
            UserWinFunc_ForEnumerable();
        }
        else
        {
            UserWinFunc_Default();
        }

        GUILayout.EndScrollView();
    }

    protected virtual void UserWinFunc_Default()
    {
        for (int i = 0, imax = mTargetFieldInfos.Length; i < imax; ++i)
        {
            FieldInfo fi = mTargetFieldInfos[i];
            var name = RemoveRedundancyString(fi.Name);
            var val = fi.GetValue(mTarget);
            string targetString = ToStringVal(val);
            string msg = name + ": " + targetString;

            // Only non-null values that are neither strings nor primitives get a drill-down
            // button.
            if (val == null || val is string || val.GetType().IsPrimitive)
            {
                GUILayout.Label(msg);
            }
            else
            {
                GUILayout.BeginHorizontal();

                GUILayout.Label(name + ": ", GUILayout.ExpandWidth(false));

                string ToDataString = string.Empty;
                // A protobuf message's ExToDataString text becomes the button tooltip; other
                // values get an empty tooltip.
                if (val is ProtoBuf.Net.Msg)
                {
                    ToDataString = (val as ProtoBuf.Net.Msg).ExToDataString();
                }

                GUIContent guiContent = new GUIContent(targetString, ToDataString);

                if (GUILayout.Button(guiContent, GUILayout.ExpandWidth(false)))
                {
                    // Each click adds another viewer component, so clicking twice opens two
                    // windows for the same value.
                    ObjectViewer comp = gameObject.AddComponent<ObjectViewer>();
                    comp.SetTarget(val);
                }

                GUILayout.EndHorizontal();
            }
        }
    }

    protected virtual void UserWinFunc_ForEnumerable()
    {
        int i = 0;
        foreach (object val in (mTarget as System.Collections.IEnumerable))
        {
            var name = i.ToString();
            string targetString = ToStringVal(val);

            GUILayout.BeginHorizontal();
            GUILayout.Label(name + ": ", GUILayout.ExpandWidth(false));
            // A null element shows "null" but clicking it opens nothing.
            if (GUILayout.Button(targetString, GUILayout.ExpandWidth(false)) && val != null)
            {
                ObjectViewer comp = gameObject.AddComponent<ObjectViewer>();
                comp.SetTarget(val);
            };
            GUILayout.EndHorizontal();

            ++i;
        }
    }

    protected virtual void ScaleInNeed()
    {
        // Dots per inch divided by 160, for example 320 dpi gives 2. At 160 dpi the result is 1,
        // and an unknown dpi of 0 gives 0; both stay under 1.1, so the matrix is left alone.
        float scale = Screen.dpi / 160f; //以160为基线
        if (scale >= 1.1f)
        {
            GUI.matrix = Matrix4x4.Scale(new Vector3(scale, scale, scale));
        }
    }
    #endregion

    protected string RemoveRedundancyString(string val)
    {
        string ret = val;
        // Strips these prefixes wherever they occur, for example
        // "System.Collections.Generic.List`1[System.Int32]" becomes "List`1[Int32]".
        ret = ret.Replace("game_common.", string.Empty);
        ret = ret.Replace("net_msg.", string.Empty);
        ret = ret.Replace("System.", string.Empty);
        ret = ret.Replace("Collections.", string.Empty);
        ret = ret.Replace("Generic.", string.Empty);
        return ret;
    }

    protected string ToStringVal(object val)
    {
        if (val == null)
        {
            return "null";
        }

        string ret = val.ToString();
        ret = RemoveRedundancyString(ret);
        if (val is string)
        {
            // Quotes strings so that an empty string is told apart from an empty label.
            ret = '"' + ret + '"';
        }

        return ret;
    }
}
