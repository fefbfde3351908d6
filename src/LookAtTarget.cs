using UnityEngine;

/// <summary>
/// Attaching this script to an object will cause it to look at the specified target at all times.
/// </summary>

[AddComponentMenu("NGUI/Examples/Look At Target")]
public class LookAtTarget : MonoBehaviour
{
    /// <summary>
    /// Transform target to look at
    /// </summary>
    public Transform target;
    public int level;
    /// <summary>
    /// Speed of the turn, set to something low like 2 to have a delay
    /// </summary>
    public float speed = 8f;

    private Transform mTrans;

    /// <summary>
    /// Cache the transform
    /// </summary>
    void Start() { mTrans = transform; }

    void LateUpdate()
    {
        if (target != null)
        {
            // Figure out the difference in position
            Vector3 diff = target.position - mTrans.position;
            float mag = diff.magnitude;

            // As long as the objects are not in the same place
            if (mag > 0.001f)
            {
                // Figure out the needed rotation and save it
                Quaternion rot = Quaternion.LookRotation(diff);
                // The blend factor is clamped to 1, so a large speed * deltaTime snaps straight to
                // the target. With speed 8 at 60 fps, the rotation covers about 13% of the
                // remaining angle each frame.
                mTrans.rotation = Quaternion.Slerp(mTrans.rotation, rot, Mathf.Clamp01(speed * Time.deltaTime));
            }
        }
    }
}
