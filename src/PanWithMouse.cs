using UnityEngine;

/// <summary>
/// Add this script to an object when making tool-tips and such that pan when the mouse moves over the object.
/// You can add this script through the Component menu, but the preferred method is to drop the the object directly
/// onto a collider in the scene in order to auto-attach the script and set up the correct collider at the same time.
/// </summary>

[AddComponentMenu("NGUI/Examples/Pan With Mouse")]
public class PanWithMouse : MonoBehaviour
{
    /// <summary>
    /// Maximum angle of the pan.
    /// </summary>

    public Vector2 degrees = new Vector2(5f, 3f);

    /// <summary>
    /// Range for the sine-based motion.
    /// </summary>

    public float range = 1f;

    Transform mTrans;
    Quaternion mStart;
    /// <summary>
    /// Smoothed pan position, with each axis in -1..1.
    /// </summary>
    Vector2 mRot = Vector2.zero;

    // Use this for initialization
    void Start()
    {
        mTrans = transform;
        // The starting rotation is the base that all pan offsets apply to, so the object returns
        // there when the mouse is centred.
        mStart = mTrans.localRotation;
    }

    // Update is called once per frame
    void Update()
    {
        // Unscaled frame time, so the pan keeps moving when the game is paused by timeScale.
        float delta = RealTime.deltaTime;
        Vector3 pos = Input.mousePosition;

        float halfWidth = Screen.width * 0.5f;
        float halfHeight = Screen.height * 0.5f;
        // Has a floor of 0.1, which prevents division by zero and limits how sensitive the pan can
        // get.
        if (range < 0.1f) range = 0.1f;

        // The offset from the screen centre is scaled to -1..1. A smaller range reaches the limit
        // sooner: with range 0.5, the mouse at three quarters of the width already gives x = 1.
        float x = Mathf.Clamp((pos.x - halfWidth) / halfWidth / range, -1f, 1f);
        float y = Mathf.Clamp((pos.y - halfHeight) / halfHeight / range, -1f, 1f);

        // Closes about 5 × delta of the gap each frame, which is roughly 8% at 60 fps.
        mRot = Vector2.Lerp(mRot, new Vector2(x, y), 5f * delta);

        // Horizontal mouse movement turns the object around Y. Vertical movement tilts it around X
        // with the sign flipped, and degrees sets the maximum angles.
        mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * degrees.y, mRot.x * degrees.x, 0f);
    }
}
