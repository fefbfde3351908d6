using UnityEngine;

/// <summary>
/// Scene object that falls over, away from the point it was hit, the first time it is hit.
/// </summary>
public class ObjOnCollisionController : MonoBehaviour
{
    public float fallTime = 1f;

    private bool mIsHit = false;
    private float mTimer;
    private Quaternion mFrom;
    private Quaternion mTo;

    public void OnHitPoint(Vector3 hitPoint)
    {
        if (mIsHit)
        {
            return;
        }
        Vector3 away = transform.position - hitPoint;
        away.y = 0f;
        if (away.sqrMagnitude <= 0f)
        {
            away = Vector3.forward;
        }
        away.Normalize();
        mIsHit = true;
        mTimer = 0f;
        mFrom = transform.rotation;
        // Tips the object 90 degrees about the horizontal axis across the hit direction.
        Vector3 axis = Vector3.Cross(Vector3.up, away);
        mTo = Quaternion.AngleAxis(90f, axis) * mFrom;
    }

    void Update()
    {
        if (!mIsHit || mTimer >= fallTime)
        {
            return;
        }
        mTimer += Time.deltaTime;
        transform.rotation = Quaternion.Slerp(mFrom, mTo, Mathf.Clamp01(mTimer / fallTime));
    }
}
