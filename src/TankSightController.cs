/*
 * Forwards sight and hit-check requests to delegates registered through InitCallback, after Awake
 * attaches a component named "TankSightControllerImpl" through AssemblyManager. Until the
 * delegates are set, HitAccurate returns 0 and the two update methods do nothing.
 * CheckActualTankHit returns Vector3.zero with rayCenter false and leaves the ref arguments
 * unchanged.
 */
using UnityEngine;

public class TankSightController : MonoBehaviour {

    void Awake()
    {
        AssemblyManager.AddDynamicComponent(gameObject,"TankSightControllerImpl");
    }
    public delegate Vector3 CheckActualTankHitDelegate(Vector3 rayPos,Vector3 rayDirection,ref Vector3 raycastPos, ref TankController targetTank,out bool rayCenter); 
    public delegate int HitAccurateDelegate();
    public delegate void UpdateSightDelegate(float moveRate, float rotateRate);
    public delegate void UpdateSightPositionDelegate(Vector3 toPos, Vector3 towerForward);
    CheckActualTankHitDelegate CheckActualTankHitCallback;
    HitAccurateDelegate HitAccurateCallback;
    UpdateSightPositionDelegate UpdateSightPositionCallback;
    UpdateSightDelegate UpdateSightCallback;

    /// <summary>
    /// Replaces all four callbacks at once; passing null for one makes that member fall back to its
    /// default.
    /// </summary>
    public void InitCallback(HitAccurateDelegate hitAccurate,CheckActualTankHitDelegate checkActualTankHit,UpdateSightPositionDelegate updateSightPosition,UpdateSightDelegate updateSight)
    {
        HitAccurateCallback = hitAccurate;
        CheckActualTankHitCallback = checkActualTankHit;
        UpdateSightPositionCallback = updateSightPosition;
        UpdateSightCallback = updateSight;
    }
    public int HitAccurate
    {
        get
        {
            if (HitAccurateCallback != null)
            {
                return HitAccurateCallback();
            }

            return 0;
        }
    }
    public Vector3 CheckActualTankHit(Vector3 rayPos, Vector3 rayDirection, ref Vector3 raycastPos,ref TankController targetTank,out bool rayCenter)
    {
        if (CheckActualTankHitCallback != null)
        {
            // The ref and out arguments pass straight through, so the delegate's changes to
            // raycastPos, targetTank and rayCenter reach the caller.
            return CheckActualTankHitCallback(rayPos,rayDirection,ref raycastPos,ref targetTank,out rayCenter)   ;
        }
        rayCenter =false;
        return Vector3.zero;
    }
    public void UpdateSightPosition(Vector3 toPos, Vector3 towerForward)
    {
        if (UpdateSightPositionCallback != null)
        {
            UpdateSightPositionCallback(toPos,towerForward);
        }

    }

    public void UpdateSight(float moveRate, float rotateRate)
    {
        if (UpdateSightCallback != null)
        {
            UpdateSightCallback(moveRate, rotateRate);
        }
    }
}
