using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The battle sight, added by name by TankSightController: finds the living tank that a shot along
/// a ray strikes (the nearest one whose body, HitRadius round its place, the ray passes within
/// Range), and how accurate the aim is (100 on the tank's centre line, less towards its edge).
/// </summary>
public class TankSightControllerImpl : MonoBehaviour
{
    /// <summary>Half a tank's width in world units.</summary>
    const float HitRadius = 2.5f;
    /// <summary>How far a shot reaches.</summary>
    const float Range = 150f;

    int mHitAccurate;

    void Awake()
    {
        GetComponent<TankSightController>().InitCallback(() => mHitAccurate, CheckActualTankHit, (toPos, towerForward) => { }, (moveRate, rotateRate) => { });
    }

    Vector3 CheckActualTankHit(Vector3 rayPos, Vector3 rayDirection, ref Vector3 raycastPos, ref TankController targetTank, out bool rayCenter)
    {
        rayCenter = false;
        mHitAccurate = 0;
        Vector3 dir = new Vector3(rayDirection.x, 0f, rayDirection.z).normalized;
        float best = Range;
        if (GameController.instance == null || dir.sqrMagnitude == 0f)
        {
            return raycastPos;
        }
        foreach (KeyValuePair<uint, GameObject> pair in GameController.instance.mMapTank)
        {
            TankController tank = pair.Value != null ? pair.Value.GetComponent<TankController>() : null;
            if (tank == null || tank.isDead || pair.Value.transform.position == rayPos)
            {
                continue;
            }
            Vector3 to = pair.Value.transform.position - rayPos;
            to.y = 0f;
            float along = Vector3.Dot(to, dir);
            float aside = (to - dir * along).magnitude;
            if (along > 0f && along < best && aside <= HitRadius && tank.playerCtl != null && !tank.playerCtl.isMainRole)
            {
                best = along;
                targetTank = tank;
                raycastPos = rayPos + dir * along;
                rayCenter = aside <= HitRadius * 0.2f;
                mHitAccurate = Mathf.RoundToInt(100f * (1f - aside / HitRadius));
            }
        }
        return raycastPos;
    }
}
