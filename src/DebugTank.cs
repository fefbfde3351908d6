/*
 * Scrolls a tank's track texture and turns its wheels every frame while StartTrackAnim has
 * switched animation on. The child MaterialAnimtion and TankWheelController are looked up lazily
 * and cached once found.
 */
using UnityEngine;

public class DebugTank : MonoBehaviour
{
    MaterialAnimtion mTrackAnim;
    TankWheelController mWheelAnim;
    bool mIsTrackAnim = false;
    float mSpeed;

    #region Private
    public void StartTrackAnim(float speed)
    {
        mIsTrackAnim = true;
        mSpeed = speed;
    }

    public void StopTrackAnim()
    {
        mIsTrackAnim = false;
    }

    void Update()
    {
        // Update always passes a direction of 1, so the debug tank only animates forward.
        if (mIsTrackAnim)
            UpdateTrackAnim(mSpeed, 1);
    }

    void UpdateTrackAnim(float forwardSpeed, float moveDir)
    {
        if (mTrackAnim == null)
        {
            // The lookup is retried every frame until a child is found. The renderer's material
            // name is lowercased before being handed to SetMatName.
            mTrackAnim = GetComponentInChildren<MaterialAnimtion>();
            if (mTrackAnim != null)
            {
                var rd = mTrackAnim.GetComponent<MeshRenderer>();
                mTrackAnim.SetMatName(rd.material.name.ToLower());
            }
        }
        if (mTrackAnim != null)
        {
            // A zero speed is replaced by 1 so the tracks still scroll. With speed 0 and direction
            // 1 the offset is (0, 0.003), and with speed 2 it is (0, 0.006). The wheels below
            // still receive the raw product, so they get 0.
            float moveSpeed = (forwardSpeed == 0) ? 1.0f : forwardSpeed;
            mTrackAnim.EnableAnim(true, new Vector2(0.0f, 0.003f * moveSpeed * moveDir));
        }

        if (mWheelAnim == null)
        {
            mWheelAnim = GetComponentInChildren<TankWheelController>();
        }
        if (mWheelAnim != null)
        {
            mWheelAnim.UpdateAnim(forwardSpeed * moveDir);
        }
    }
    #endregion
}
