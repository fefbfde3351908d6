using UnityEngine;
using SelvaVik.Client;
using game_common.net_msg;

/// <summary>
/// The fire button's logic, added by name by OnFireClick. A click fires the local player's tank
/// when it lives and its gun is loaded: the battle sight (TankSightController) finds the tank the
/// shot strikes, and the shot goes to the scene server as a frame with fire = 1 and its target,
/// which the server turns into damage. The gun then reloads for the tank's ReloadCd milliseconds,
/// shown by the button's mask and time label.
/// </summary>
public class OnFireClickImpl : MonoBehaviour
{
    UISprite mMask;
    UILabel mTime;
    float mCoolDown;
    float mCoolDownTotal;

    void Awake()
    {
        GetComponent<OnFireClick>().InitCallback(OnClick, Init);
    }

    void Init(UISprite maskSp, UILabel timeLabel, GameObject fire, UISprite iconSp, GameObject btnChange, UISprite changeIconSp, UILabel changeLabel)
    {
        mMask = maskSp;
        mTime = timeLabel;
        ShowCoolDown();
    }

    void Update()
    {
        if (mCoolDown > 0f)
        {
            mCoolDown = Mathf.Max(0f, mCoolDown - Time.deltaTime);
            ShowCoolDown();
        }
    }

    void ShowCoolDown()
    {
        if (mMask != null)
        {
            mMask.fillAmount = mCoolDownTotal > 0f ? mCoolDown / mCoolDownTotal : 0f;
        }
        if (mTime != null)
        {
            mTime.text = mCoolDown > 0f ? mCoolDown.ToString("f1") : "";
        }
    }

    void OnClick()
    {
        GameObject main = GameController.instance != null ? GameController.instance.FindMainRole() : null;
        TankController tank = main != null ? main.GetComponent<TankController>() : null;
        if (mCoolDown > 0f || tank == null || tank.isDead || tank.SyncPlayerInfo == null || PlayerData.instance.dungeonInfo.IsWatch)
        {
            return;
        }
        PlayerControllerImpl impl = main.GetComponent<PlayerControllerImpl>();
        PlayerFrameSyncInfo frame = impl.MakeFrame();
        frame.fire = 1;
        TankSightController sight = FindObjectOfType<TankSightController>();
        Vector3 hitPos = Vector3.zero;
        TankController target = null;
        bool center;
        if (sight != null)
        {
            sight.CheckActualTankHit(main.transform.position, main.transform.forward, ref hitPos, ref target, out center);
        }
        if (target != null && target.SyncPlayerInfo != null)
        {
            frame.targetid = target.SyncPlayerInfo.player_id;
            frame.target_posx = (uint)Mathf.RoundToInt(hitPos.x * GameController.POS_SCALE);
            frame.target_posz = (uint)Mathf.RoundToInt(hitPos.z * GameController.POS_SCALE);
            frame.hit_accurate = (uint)sight.HitAccurate;
            frame.hit_type = GameUtil.HIT_TYPE_NORMAL;
            // front, side or rear as the shot meets the target's facing
            float dot = Vector3.Dot(main.transform.forward, target.transform.forward);
            frame.hit_position = dot > 0.9f ? 3u : dot < -0.9f ? 1u : 2u;
        }
        MsgRequestFrameSync sync = new MsgRequestFrameSync();
        sync.data.Add(frame);
        ZalveLor.instance.SendMsg(sync);
        tank.playerCtl.PlayFire();
        if (OnFireClick.OnFire != null)
        {
            OnFireClick.OnFire(false);
        }
        mCoolDownTotal = mCoolDown = tank.SyncPlayerInfo.tankdata != null ? tank.SyncPlayerInfo.tankdata.reload_cd / 1000f : 1f;
        if (OnFireClick.CoolDownHandler != null)
        {
            OnFireClick.CoolDownHandler(mCoolDown, true);
        }
        ShowCoolDown();
    }
}
