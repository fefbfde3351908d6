/*
 * Draws one debug button in a fixed IMGUI area that toggles the serialized map object on and off.
 * OnEnable decides once whether to scale the GUI by screen density, and OnGUI applies that scale
 * around its drawing and then puts the previous matrix back.
 */
using UnityEngine;

public class DebugMiniMap : MonoBehaviour
{
    [SerializeField]
    GameObject mMap;

    bool mScaled;
    Vector3 mGuiScale = Vector3.one;
    Matrix4x4 mRestoreMatrix = Matrix4x4.identity;

    void OnEnable()
    {
        // Density is taken relative to 160 dpi, so 320 dpi gives 2 and the GUI is drawn at double
        // size. Screen.dpi reports 0 when unknown, which the zero test excludes, and factors under
        // 1.1 leave the GUI unscaled.
        float screenScale = Screen.dpi / 160f;
        if (screenScale != 0f && screenScale >= 1.1f)
        {
            mScaled = true;
            mGuiScale.Set(screenScale, screenScale, screenScale);
        }
    }

    void OnGUI()
    {
        if (mScaled)
        {
            // The matrix is saved before multiplying so the restore at the end undoes only this
            // component's scale, leaving other GUI drawn later in the frame unaffected.
            mRestoreMatrix = GUI.matrix;
            GUI.matrix *= Matrix4x4.Scale(mGuiScale);
        }

        GUILayout.BeginArea(new Rect(10f, 100f, 100f, 300f));
        if (GUILayout.Button("Map"))
        {
            mMap.SetActive(!mMap.activeSelf);
        }

        GUILayout.EndArea();

        if (mScaled)
        {
            GUI.matrix = mRestoreMatrix;
        }
    }
}
