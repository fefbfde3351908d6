/*
 * Base component for objects bullets can hit: Camp returns 0, and OnRayCast and OnReceive do
 * nothing unless a subclass overrides them.
 */
using UnityEngine;

public class BulletHitController : MonoBehaviour 
{
    public uint ItemId;

    /// <summary>
    /// 派系
    /// </summary>
    /// <value>The camp.</value>
    public virtual uint Camp
    {
        get
        {
            return 0;
        }
    }

    public virtual void OnRayCast()
    {

    }


    public virtual void OnReceive(uint attackerID, Vector3 hitPosition, bool useGoldAmmo)
    {

    }
}
