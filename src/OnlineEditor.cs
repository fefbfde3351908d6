/*
 * Shows a root editor window with a button that opens the EditorSample window on the same
 * GameObject, added through AddMissingComponent.
 */
using UnityEngine;

using ProtoBuf.Net;

/// <summary>
/// 在线编辑器
/// </summary>
public class OnlineEditor : OnlineEditorWindowBase
{
    #region 重载函数
    protected override void Start()
    {
        mTitle = "在线编辑器";
        base.Start();
    }

    protected override void WinFunc(int id)
    {
        if (GUILayout.Button("编辑器样例"))
        {
            gameObject.AddMissingComponent<EditorSample>();
        }

        base.WinFunc(id);
    }
    #endregion
}
