/*
 * Gives a tank object a fixed animation and event interface, while the behaviour lives in a
 * component added by name in Awake. Each public method only invokes the matching delegate field,
 * which other code assigns. BulletController reaches it through OnReceive when a bullet arrives.
 */
using UnityEngine;

public class PlayerAnimationController : MonoBehaviour
{

    public delegate void InitAnimationDelegate(GameObject obj);
    public InitAnimationDelegate InitAnimationCallback;

    public delegate void UpdateTrackAnimDelegate(float forwardSpeed, float moveDir);
    public UpdateTrackAnimDelegate UpdateTrackAnimCallback;

    public System.Action OnFireCallback;

    public System.Action OnStartCallback;
    public System.Action OnStopCallback;
    public delegate void OnDeadDelegate(bool bShowEffect);
    public OnDeadDelegate OnDeadCallback;
    public System.Action OnRebornCallback;
    public delegate void OnDamageDelegate(int damage);
    public OnDamageDelegate OnDamageCallback;
    public delegate void OnHitDelegate(uint attackerID, uint hitType);
    public OnHitDelegate OnHitCallback;

    public delegate void OnReceiveDelegate(uint attackerID, uint hitPosition, bool useGoldAmmo);
    public OnReceiveDelegate OnReceiveCallback;

    void Awake()
    {
        AssemblyManager.AddDynamicComponent(gameObject, "PlayerAnimationControllerImpl");
    }

    /// <summary>
    /// None of these forwarding methods check for null, so calling one before its delegate is
    /// assigned throws a NullReferenceException.
    /// </summary>
    public void InitAnimation(GameObject obj)
    {
        InitAnimationCallback(obj);
    }

    public void UpdateTrackAnim(float forwardSpeed, float moveDir)
    {
        UpdateTrackAnimCallback(forwardSpeed, moveDir);
    }

    public void OnFire()
    {
        OnFireCallback.Invoke();
    }

    public void OnStart()
    {
        OnStartCallback.Invoke();
    }

    public void OnStop()
    {
        OnStopCallback.Invoke();
    }

    public void OnDead(bool bShowEffect)
    {
        OnDeadCallback.Invoke(bShowEffect);
    }

    public void OnReborn()
    {
        OnRebornCallback.Invoke();
    }

    public void OnDamage(int damage)
    {
        OnDamageCallback.Invoke(damage);
    }

    public void OnHit(uint attackerID, uint hitType)
    {
        OnHitCallback.Invoke(attackerID, hitType);
    }

    /// <summary>
    /// Bullets call this on arrival with the shooter's ID, the hit position value and the gold-ammo
    /// flag.
    /// </summary>
    public void OnReceive(uint attackerID, uint hitPosition, bool useGoldAmmo)
    {
        OnReceiveCallback(attackerID, hitPosition, useGoldAmmo);
    }
}
