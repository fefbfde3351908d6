using UnityEngine;
using SelvaVik.Client;
using game_common.net_msg;

/// <summary>
/// A battle tank's behaviour, added by name by PlayerController. The local player's tank drives
/// from the move joystick (OzJoystick "MoveJoystick") or the W/A/S/D keys at its tank's SpeedMove
/// and RotationBody, and sends its place to the scene server as MsgRequestFrameSync; every other
/// tank goes to the place its frames (MsgNotifyFrameSync) give. A tank other than the local one
/// carries a HP bar from the HUD (GameUIController.CreateHpBar) that follows its HP; a dead tank
/// stands still and hides its bar.
/// </summary>
public class PlayerControllerImpl : MonoBehaviour
{
    /// <summary>Seconds between two frames sent while the tank moves.</summary>
    const float SyncInterval = 0.2f;
    /// <summary>A config speed (SpeedMove) of 100 is one world unit a second.</summary>
    const float SpeedScale = 100f;

    PlayerController mPlayer;
    TankController mTank;
    HPBarController mHpBar;
    Transform mBody;
    Transform mHead;
    Transform mFirePoint;
    Transform mCameraTag;
    Vector2 mJoystickAxis;
    Vector3 mTargetPos;
    Vector3 mTargetFace;
    bool mHasTarget;
    bool mMoved;
    float mSyncTimer;

    void Awake()
    {
        mPlayer = GetComponent<PlayerController>();
        mBody = Child(transform, "Body");
        mHead = Child(mBody, "Head");
        mFirePoint = Child(mHead, "FirePoint");
        mCameraTag = Child(transform, "CameraTag");
        mPlayer.tankBodyCallback = () => mBody;
        mPlayer.tankHeadCallback = () => mHead;
        mPlayer.tankFirePointCallback = () => mFirePoint;
        mPlayer.tankCameraTagCallback = () => mCameraTag;
        mPlayer.SetVisibleCallback = visible => { if (mTank != null) mTank.Visible = visible; };
        // a shot plays the tank's fire animation (PlayerAnimationController, on the tank prefab)
        mPlayer.PlayFireCallback = () =>
        {
            PlayerAnimationController anim = GetComponent<PlayerAnimationController>();
            if (anim != null)
            {
                anim.OnFire();
            }
        };
        mPlayer.CalculatePlayerUIPositionCallback = () => transform.position + Vector3.up * 3f;
        mPlayer.InitTankDataCallback = InitTankData;
        OzJoystick.On_JoystickMove += OnJoystickMove;
        OzJoystick.On_JoystickMoveEnd += OnJoystickMoveEnd;
        PlayerTankController.OnMainPlayerPickupDropItem += OnPickup;
    }

    void OnDestroy()
    {
        OzJoystick.On_JoystickMove -= OnJoystickMove;
        OzJoystick.On_JoystickMoveEnd -= OnJoystickMoveEnd;
        PlayerTankController.OnMainPlayerPickupDropItem -= OnPickup;
        if (mHpBar != null)
        {
            Destroy(mHpBar.gameObject);
        }
    }

    static Transform Child(Transform parent, string name)
    {
        Transform t = parent.FindChild(name);
        if (t == null)
        {
            t = new GameObject(name).transform;
            t.parent = parent;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
        }
        return t;
    }

    void Start()
    {
        mTank = GetComponent<TankController>();
        if (!mPlayer.isMainRole)
        {
            GameUIController hud = FindObjectOfType<GameUIController>();
            if (hud != null)
            {
                mPlayer.InitTankData(hud.CreateHpBar());
            }
        }
    }

    void InitTankData(GameObject hpBar)
    {
        mHpBar = hpBar.GetComponent<HPBarController>();
        if (mHpBar == null)
        {
            mHpBar = hpBar.AddComponent<HPBarController>();
        }
        if (mTank != null && mTank.SyncPlayerInfo != null)
        {
            mHpBar.InitPlayerInfo(mTank.SyncPlayerInfo);
        }
    }

    /// <summary>The local tank drove over a drop: the server gets its place at once, and gives the drop.</summary>
    void OnPickup(uint itemType)
    {
        if (mPlayer.isMainRole && !PlayerData.instance.dungeonInfo.IsWatch && Info != null)
        {
            MsgRequestFrameSync sync = new MsgRequestFrameSync();
            sync.data.Add(MakeFrame());
            ZalveLor.instance.SendMsg(sync);
        }
    }

    void OnJoystickMove(OzJoystick joystick)
    {
        mJoystickAxis = joystick.joystickAxis;
    }

    void OnJoystickMoveEnd(OzJoystick joystick)
    {
        mJoystickAxis = Vector2.zero;
    }

    DungeonPlayerInfo Info
    {
        get { return mTank != null ? mTank.SyncPlayerInfo : null; }
    }

    void Update()
    {
        DungeonPlayerInfo info = Info;
        if (info == null)
        {
            return;
        }
        UpdateHpBar(info);
        if (mTank.isDead)
        {
            return;
        }
        if (mPlayer.isMainRole && !PlayerData.instance.dungeonInfo.IsWatch)
        {
            Drive(info);
        }
        else if (mHasTarget)
        {
            // Other tanks glide to the place of their last frame.
            transform.position = Vector3.Lerp(transform.position, mTargetPos, Mathf.Clamp01(Time.deltaTime * 10f));
            if (mTargetFace.sqrMagnitude > 0f)
            {
                transform.forward = mTargetFace;
            }
        }
    }

    void UpdateHpBar(DungeonPlayerInfo info)
    {
        if (mHpBar == null)
        {
            return;
        }
        if (mTank.isDead || info.tankdata == null || info.tankdata.maxhp <= 0)
        {
            mHpBar.Hide();
            return;
        }
        mHpBar.SetHp((float)info.hp / info.tankdata.maxhp);
        mHpBar.Show(mPlayer.CalculatePlayerUIPosition());
    }

    /// <summary>Forward/back and turning from the joystick's y and x, or from W/S and D/A.</summary>
    void Drive(DungeonPlayerInfo info)
    {
        float forward = mJoystickAxis.y, turn = mJoystickAxis.x;
        if (Input.GetKey(KeyCode.W)) forward = 1f;
        if (Input.GetKey(KeyCode.S)) forward = -1f;
        if (Input.GetKey(KeyCode.D)) turn = 1f;
        if (Input.GetKey(KeyCode.A)) turn = -1f;
        if ((forward != 0f || turn != 0f) && info.tankdata != null)
        {
            transform.Rotate(0f, turn * info.tankdata.rotation_body * Time.deltaTime, 0f);
            Vector3 pos = transform.position + transform.forward * (forward * info.tankdata.speed_move / SpeedScale * Time.deltaTime);
            // server positions are not negative
            transform.position = new Vector3(Mathf.Max(0f, pos.x), pos.y, Mathf.Max(0f, pos.z));
            mMoved = true;
        }
        mSyncTimer -= Time.deltaTime;
        if (mMoved && mSyncTimer <= 0f)
        {
            mMoved = false;
            mSyncTimer = SyncInterval;
            MsgRequestFrameSync sync = new MsgRequestFrameSync();
            sync.data.Add(MakeFrame());
            ZalveLor.instance.SendMsg(sync);
        }
    }

    /// <summary>This tank's frame now: its place (x, z times GameController.POS_SCALE) and facing.</summary>
    public PlayerFrameSyncInfo MakeFrame()
    {
        Vector3 pos = transform.position, face = transform.forward;
        return new PlayerFrameSyncInfo()
        {
            frameid = DungeonManager.instance.GetCurrentFrame(),
            playerid = Info != null ? Info.player_id : PlayerData.instance.playerId,
            posx = (uint)Mathf.RoundToInt(pos.x * GameController.POS_SCALE),
            posz = (uint)Mathf.RoundToInt(pos.z * GameController.POS_SCALE),
            facex = CompressFace(face.x),
            facez = CompressFace(face.z),
        };
    }

    /// <summary>A facing component (-1..1) as the frames carry it: (f + 1) times POS_SCALE.</summary>
    public static uint CompressFace(float f)
    {
        return (uint)Mathf.RoundToInt((f + 1f) * GameController.POS_SCALE);
    }

    static float DecompressFace(uint f)
    {
        return f / GameController.POS_SCALE - 1f;
    }

    /// <summary>Another player's frame: the tank goes there; a shot plays the fire.</summary>
    public void OnFrameSync(PlayerFrameSyncInfo frame)
    {
        if (mPlayer.isMainRole && !PlayerData.instance.dungeonInfo.IsWatch)
        {
            return;
        }
        mTargetPos = GameController.instance.DecompressPos(new Vector3(frame.posx, transform.position.y, frame.posz));
        mTargetFace = new Vector3(DecompressFace(frame.facex), 0f, DecompressFace(frame.facez));
        mHasTarget = true;
        if (frame.fire == 1)
        {
            mPlayer.PlayFire();
        }
    }
}
