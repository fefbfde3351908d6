/*
 * Serves as the base class for editor windows. Start wraps this component in a GUIAutoGenerator,
 * so a subclass's public float fields get text and slider rows with no extra code. WinFunc draws
 * those rows, then the subclass's UserWinFunc, then a Close button that destroys the component.
 * Start must run before OnGUI uses the generator.
 */
using UnityEngine;

/// <summary>
/// 在线编辑器窗口基类
/// </summary>
public class OnlineEditorWindowBase : MonoBehaviour
{
    protected const float DEFAULT_WIN_WIDTH = 300f;
    /// <summary>
    /// A height of zero lets GUILayout.Window grow to fit the generated rows.
    /// </summary>
    protected const float DEFAULT_WIN_HEIGHT = 0f;

    protected GUIAutoGenerator mGUIAutoGenerator;
    protected float mWinHeight;
    protected int mWinId;
    protected string mTitle = "编辑";
    protected float mWinWidth = DEFAULT_WIN_WIDTH;
    protected Rect mWinRect = new Rect(0f, 0f, DEFAULT_WIN_WIDTH, DEFAULT_WIN_HEIGHT);
    protected Rect mDragAreaRect;

    #region 重载函数
    protected virtual void Start()
    {
        mWinId = (int)Time.realtimeSinceStartup;
        mDragAreaRect = new Rect(0f, 0f, Screen.width, Screen.height);
        // Fields are read once here, so changes made before Start appear as the initial text.
        mGUIAutoGenerator = new GUIAutoGenerator(this);
    }

    protected virtual void OnGUI()
    {
        ScaleInNeed();

        mWinRect = GUILayout.Window(mWinId, mWinRect, WinFunc, mTitle);
        GUI.Box(mWinRect, string.Empty);
    }

    /// <summary>
    /// 内部窗口函数
    /// </summary>
    protected virtual void WinFunc(int id)
    {
        mGUIAutoGenerator.GenerateSettingGUI();

        UserWinFunc();

        if (GUILayout.Button("关闭"))
        {
            
            // Removes only this component and leaves the GameObject.
            GameObject.Destroy(this);
        }

        GUI.DragWindow(mDragAreaRect);
    }

    protected virtual void UserWinFunc() { }

    protected virtual void ScaleInNeed()
    {
        float scale = Screen.dpi / 160f; //以160为基线
        if (scale >= 1.1f)
        {
            GUI.matrix = Matrix4x4.Scale(new Vector3(scale, scale, scale));
        }
    }
    #endregion
}
