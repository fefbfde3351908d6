/*
 * Shows a window whose float field is edited by the base class's generated text box and slider,
 * with a Save button that logs the current value.
 */
using UnityEngine;

/// <summary>
/// 编辑器样例
/// </summary>
public class EditorSample : OnlineEditorWindowBase
{
    [GUIAutoAttributeFloat("这是一个可调整浮点数", 0f, 10f)]
    public float mAdjustableFloatVal = 5f;

    protected override void UserWinFunc()
    {
        if (GUILayout.Button("保存"))
        {
            Save();
        }
    }

    void Save()
    {
        Debug.Log("SomeEditor: Saved " + mAdjustableFloatVal.ToString());
    }
}
