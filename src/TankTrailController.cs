/*
 * Leaves tyre-track trails behind a tank. Start builds two pairs of anchor points along the bottom
 * of the tank's BoxCollider and two TrailController objects under one shared scene root. Update
 * then adds a trail section for a side whenever that side's anchor midpoint has moved far enough.
 */
using UnityEngine;

public class TankTrailController : MonoBehaviour {
    private static string TRAIL_NAME = "_WhellTrail";
    /// <summary>
    /// This root is shared by all instances; it is found by name or else created at the origin with
    /// no parent.
    /// </summary>
    private static GameObject msTrailObj;

    // Left wheel
    private TrailController mLeftWheelTrail;
    private Transform mLeftPos1;
    private Transform mLeftPos2;

    private Vector3 mLeftCurrentPos;
    private Vector3 mLeftLastPos;

    // Right wheel
    private TrailController mRightWheelTrail;
    private Transform mRightPos1;
    private Transform mRightPos2;

    private Vector3 mRightCurrentPos;
    private Vector3 mRightLastPos;

    private float mDesTime;
    private float mDistance;

    /// <summary>
    /// Set only at the end of Start, so Update and Reset do nothing before the anchors and trails
    /// exist.
    /// </summary>
    private bool mOpen = false;

    void Start () 
    {
        if (msTrailObj == null)
        {
            msTrailObj = GameObject.Find(TRAIL_NAME);
            if (msTrailObj == null)
            {
                msTrailObj = new GameObject();
                msTrailObj.transform.name = TRAIL_NAME;

                msTrailObj.transform.parent = null;
                msTrailObj.transform.position = Vector3.zero;
                msTrailObj.transform.rotation = Quaternion.identity;
            }
        }

        // Passed as the time argument to AddTrailSection.
        mDesTime = 8.0f;
        // Compared against sqrMagnitude in Update; since 1.0 squared is 1.0, a new section needs 1
        // unit of movement.
        mDistance = 1.0f;

        // Create Pos Obj
        BoxCollider box = GetComponent<BoxCollider>();
        // Anchors sit 0.1 units above the collider's bottom face in local y. The space value is
        // 20% of the width, so each pair covers the outer fifth on its side: a width of 3 puts the
        // pairs at x offsets -1.5 to -0.9 and 0.9 to 1.5 from center.x.
        float top = box.center.y - box.size.y / 2 + 0.1f;
        float bottom = box.center.z - box.size.y / 2 + 0.0f;
        float space = box.size.x * 0.2f;

        Vector3 left_pos1 = box.transform.localToWorldMatrix.MultiplyPoint(new Vector3(box.center.x - box.size.x / 2, top, bottom));
        Vector3 left_pos2 = box.transform.localToWorldMatrix.MultiplyPoint(new Vector3(box.center.x - box.size.x / 2 + space, top, bottom));

        Vector3 right_pos1 = box.transform.localToWorldMatrix.MultiplyPoint(new Vector3(box.center.x + box.size.x / 2 - space, top, bottom));
        Vector3 right_pos2 = box.transform.localToWorldMatrix.MultiplyPoint(new Vector3(box.center.x + box.size.x / 2, top, bottom));

        GameObject pos = new GameObject();
        // The anchors are children of the tank, so they follow it every frame.
        pos.transform.parent = transform;
        pos.transform.name = "WheelTrail_left1";
        pos.transform.position = left_pos1;
        pos.transform.rotation = transform.rotation;
        mLeftPos1 = pos.transform;

        pos = new GameObject();
        pos.transform.parent = transform;
        pos.transform.name = "WheelTrail_left2";
        pos.transform.position = left_pos2;
        pos.transform.rotation = transform.rotation;
        mLeftPos2 = pos.transform;

        pos = new GameObject();
        pos.transform.parent = transform;
        pos.transform.name = "WheelTrail_right1";
        pos.transform.position = right_pos1;
        pos.transform.rotation = transform.rotation;
        mRightPos1 = pos.transform;

        pos = new GameObject();
        pos.transform.parent = transform;
        pos.transform.name = "WheelTrail_right2";
        pos.transform.position = right_pos2;
        pos.transform.rotation = transform.rotation;
        mRightPos2 = pos.transform;

        pos = new GameObject();
        pos.transform.parent = msTrailObj.transform;
        pos.transform.name = "WheelTrailLeft";
        pos.transform.position = Vector3.zero;
        pos.transform.rotation = Quaternion.identity;
        mLeftWheelTrail = pos.AddComponent<TrailController>();

        pos = new GameObject();
        pos.transform.parent = msTrailObj.transform;
        pos.transform.name = "WheelTrailRight";
        pos.transform.position = Vector3.zero;
        pos.transform.rotation = Quaternion.identity;
        mRightWheelTrail = pos.AddComponent<TrailController>();

        mOpen = true;
    }

    /// <summary>
    /// The trail objects live under the shared root rather than the tank, so Unity does not destroy
    /// them with it; they are removed here.
    /// </summary>
    private void OnDestroy()
    {
        if (mLeftWheelTrail != null)
        {
            GameObject.Destroy(mLeftWheelTrail.gameObject);
        }
        mLeftWheelTrail = null;

        if (mRightWheelTrail != null)
        {
            GameObject.Destroy(mRightWheelTrail.gameObject);
        }
        mRightWheelTrail = null;
    }

    public void Reset()
    {
        if (mOpen)
        {
            mLeftWheelTrail.ClearTrail();
            mRightWheelTrail.ClearTrail();
        }
    }

    void Update()
    {
        if (mOpen)
        {
            // With mLeftLastPos starting at zero, the first frame adds a section unless the
            // midpoint is within 1 unit of the origin.
            mLeftCurrentPos = (mLeftPos1.position + mLeftPos2.position) / 2;
            Vector3 left_direction = mLeftCurrentPos - mLeftLastPos;
            // For example, 0.8 units of movement gives 0.64, below 1.0, so only UpdateTrailTime
            // runs; 1.2 units gives 1.44 and a section is added.
            if (left_direction.sqrMagnitude >= mDistance)
            {
                mLeftWheelTrail.AddTrailSection(mLeftPos1.position, mLeftPos2.position, mDesTime);
                mLeftLastPos = mLeftCurrentPos;
                mLeftWheelTrail.UpdateTrail(true);
            }
            else
            {
                mLeftWheelTrail.UpdateTrailTime();
            }


            // The right wheel follows the same rule with its own last position.
            mRightCurrentPos = (mRightPos1.position + mRightPos2.position) / 2;
            Vector3 right_direction = mRightCurrentPos - mRightLastPos;
            if (right_direction.sqrMagnitude >= mDistance)
            {
                mRightWheelTrail.AddTrailSection(mRightPos1.position, mRightPos2.position, mDesTime);
                mRightLastPos = mRightCurrentPos;
                mRightWheelTrail.UpdateTrail(true);
            }
            else
            {
                mRightWheelTrail.UpdateTrailTime();
            }
        }
    }
}
