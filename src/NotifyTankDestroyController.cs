/*
 * Shows a kill notice with the killer's and victim's heads, names and VIP decorations, keeping at
 * most one notice tracked through the static mCurrentEffect. ShowKillEffect decides whether a new
 * kill replaces the current notice, spawns one from the pool and calls StartShow. The animation
 * callback returns the object to the pool and clears the current reference.
 */
using UnityEngine;
using game_common.net_msg;
using game_common;

public class NotifyTankDestroyController : AlertEffectController
{
    [SerializeField]
    private UISprite mHitManIcon;
    [SerializeField]
    private UILabel mHitManName;

    [SerializeField]
    private UISprite mTargetManIcon;
    [SerializeField]
    private UILabel mTargetManName;

    [SerializeField]
    private UISprite HitHeadBound;
    [SerializeField]
    private UISprite HitVipIcon;
    [SerializeField]
    private UISprite TargetHeadBound;
    [SerializeField]
    private UISprite TargetVipIcon;

    /// <summary>
    /// The notice currently on screen, or null once its animation has ended.
    /// </summary>
    private static NotifyTankDestroyController mCurrentEffect;
    
    static public void ShowKillEffect(DungeonPlayerInfo hitMan, DungeonPlayerInfo targetMan)
    {
        // A kill involving the watched player always replaces the current notice; any other kill
        // is dropped while the current notice involves the local player.
        uint dwInfoPlayerID = PlayerData.instance.watchPlayerID;
        bool kHideInCombat = false;
        if (hitMan.player_id == dwInfoPlayerID ||
            targetMan.player_id == dwInfoPlayerID)
        {
            kHideInCombat = true;
        }

        if (mCurrentEffect != null)
        {
            if (kHideInCombat == false &&
                mCurrentEffect.IsRelative == true )
            {
                return;
            }

            mCurrentEffect.PlayStopAnim();
        }

        GameObject effect = PoolManager.Instance.SpawnObject(PoolObjectType.NotifyHitMan);
        Dialog.PopUp(effect);
        mCurrentEffect = effect.GetComponent<NotifyTankDestroyController>();
        mCurrentEffect.StartShow(hitMan ,targetMan);
    }

    static private void OnKillEffectEnd()
    {
        mCurrentEffect = null;
    }

    private bool mIsRelative = false;
    public bool IsRelative
    {
        get
        {
            return mIsRelative;
        }
    }

    /// <summary>
    /// VIP level 5 gives "VIP/VIP5".
    /// </summary>
    public static string VIPValueToDisplaySprite(uint value)
    {
        string result = string.Empty;

        result = string.Format("VIP/VIP{0}", value);

        return result;
    }

    public static string VIPValueToDisplayBound(uint value)
    {
        string result = string.Empty;

        // Groups VIP levels in threes: 0 gives HeadBound1, 1 to 3 give HeadBound2, and 4 to 6 give
        // HeadBound3.
        result = string.Format("VIP/HeadBound{0}", System.Math.Ceiling(value / 3.0f) + 1);

        return result;
    }
    
    private void StartShow(DungeonPlayerInfo hitMan, DungeonPlayerInfo targetMan)
    {
        uint iPlayerId = PlayerData.instance.playerId;
        mHitManIcon.atlas = ProtypePool.instance.GetAtlas(ProtypePool.AtlasType.HeadAtlas);
        mHitManIcon.spriteName = NameAndHeadUpdater.GetImageByHeadType(hitMan.head_type);
        // The NGUI colour tag prefix chooses one colour for the local player's name and another
        // for everyone else.
        mHitManName.text = (hitMan.player_id != iPlayerId ? "[A6EFFC]" : "[FFF06D]") + hitMan.name;

        mTargetManIcon.atlas = ProtypePool.instance.GetAtlas(ProtypePool.AtlasType.HeadAtlas);
        mTargetManIcon.spriteName = NameAndHeadUpdater.GetImageByHeadType(targetMan.head_type);
        mTargetManName.text = (targetMan.player_id != iPlayerId ? "[A6EFFC]" : "[FFF06D]") + targetMan.name;

        HitHeadBound.spriteName = VIPValueToDisplayBound(hitMan.viplevel);
        HitVipIcon.spriteName = VIPValueToDisplaySprite(hitMan.viplevel);
        TargetHeadBound.spriteName = VIPValueToDisplayBound(targetMan.viplevel);
        TargetVipIcon.spriteName = VIPValueToDisplaySprite(targetMan.viplevel);
        // IsRelative tests the local player's id, while ShowKillEffect tests the watched player's
        // id.
        if (hitMan.player_id == iPlayerId || 
            targetMan.player_id == iPlayerId)
        {
            mIsRelative = true;
        }
        else
        {
            mIsRelative = false;
        }

        gameObject.SetActive(true);
        PlayAnim(EffectCallback);
    }

    /// <summary>
    /// Runs when the animation ends: it returns the object to the pool and clears mCurrentEffect,
    /// so the next kill shows without stopping anything.
    /// </summary>
    private void EffectCallback()
    {
        PoolManager.DespawnObject(gameObject ,true);
        OnKillEffectEnd();
    }
}
