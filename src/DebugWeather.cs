/*
 * Toggles the serialized rain and snow objects from two debug buttons in a fixed IMGUI area.
 * OnEnable picks a density-based GUI scale once, and each OnGUI pass applies that scale and then
 * restores the matrix it found.
 */
using UnityEngine;

public class DebugWeather : MonoBehaviour
{
    [SerializeField]
    GameObject mRain;
    [SerializeField]
    GameObject mSnow;

    bool mScaled;
    Vector3 mGuiScale = Vector3.one;
    Matrix4x4 mRestoreMatrix = Matrix4x4.identity;

    #region Public

    void OnEnable()
    {
        // This is the ratio to 160 dpi. An unknown dpi of 0, or any ratio below 1.1, keeps the
        // unscaled layout.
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
            // The outer matrix is kept here so the restore after EndArea returns the GUI to
            // exactly the state it had before this component drew.
            mRestoreMatrix = GUI.matrix;
            GUI.matrix *= Matrix4x4.Scale(mGuiScale);
        }

        GUILayout.BeginArea(new Rect(10f, 100f, 100f, 300f));

        if (GUILayout.Button("Rain"))
        {
            mRain.SetActive(!mRain.activeSelf);
        }

        if (GUILayout.Button("Snow"))
        {
            mSnow.SetActive(!mSnow.activeSelf);
        }

        GUILayout.EndArea();

        if (mScaled)
        {
            GUI.matrix = mRestoreMatrix;
        }
    }

    #endregion

}
