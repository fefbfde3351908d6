using UnityEngine;

/// <summary>
/// Added by name by PlayerAnimationController (on the tank prefab): the tank's effects, from the pool
/// at its parts (PlayerController's fire point and body): the muzzle flash of a shot, the spark where
/// a shell or a hit reaches it, the wreck of its destruction when it is to be shown. A dead tank
/// shows no more flashes or sparks until it is reborn. The tracks' run (start, stop, speed) is the
/// model's animation, which has nothing to play here.
/// </summary>
public class PlayerAnimationControllerImpl : MonoBehaviour
{
    PlayerController mPlayer;
    GameObject mModel;
    bool mDead;

    void Awake()
    {
        mPlayer = GetComponent<PlayerController>();
        mModel = gameObject;
        PlayerAnimationController anim = GetComponent<PlayerAnimationController>();
        anim.InitAnimationCallback = obj => mModel = obj != null ? obj : gameObject;
        anim.UpdateTrackAnimCallback = (forwardSpeed, moveDir) => { };
        anim.OnStartCallback = () => { };
        anim.OnStopCallback = () => { };
        anim.OnFireCallback = () => Play(PoolObjectType.FireEffect, mPlayer != null ? mPlayer.tankFirePoint : null);
        anim.OnHitCallback = (attackerID, hitType) => Play(PoolObjectType.HitEffect, Body());
        anim.OnReceiveCallback = (attackerID, hitPosition, useGoldAmmo) => Play(PoolObjectType.HitEffect, Body());
        anim.OnDamageCallback = damage => { if (damage > 0) Play(PoolObjectType.HitEffect, Body()); };
        anim.OnDeadCallback = showEffect =>
        {
            if (showEffect)
            {
                Play(PoolObjectType.DestroyTankEffect, mModel.transform);
            }
            mDead = true;
        };
        anim.OnRebornCallback = () => mDead = false;
    }

    Transform Body()
    {
        return mPlayer != null && mPlayer.tankBody != null ? mPlayer.tankBody : mModel.transform;
    }

    /// <summary>One effect of the pool at that part; a dead tank's flashes and sparks are not shown.</summary>
    void Play(PoolObjectType type, Transform at)
    {
        if (at == null || (mDead && type != PoolObjectType.DestroyTankEffect) || PoolManager.Instance == null)
        {
            return;
        }
        GameObject effect = PoolManager.Instance.SpawnObject(type);
        if (effect == null)
        {
            return;
        }
        effect.transform.position = at.position;
        EffectController controller = effect.GetComponent<EffectController>();
        if (controller != null)
        {
            controller.Play(null);
        }
    }
}
