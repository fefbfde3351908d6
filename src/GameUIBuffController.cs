/*
 * Keeps a row of buff icons in step with one dungeon player's buff list. Each frame Update scans
 * the player's buf_type list for five known buff ids, creates an icon the first time a buff
 * appears, lays out the present icons left to right, and destroys icons whose buff has gone. The
 * player defaults to the local player unless SetDungeonPlayerInfo supplies another. Pickups
 * reported through PlayerTankController's static event only refresh icons that already exist,
 * while creation is left to Update.
 */
using UnityEngine;
using game_common.net_msg;

public class GameUIBuffController : MonoBehaviour {

    /// <summary>
    /// Buff图标容器
    /// </summary>
    public Transform iconContainer;
    /// <summary>
    /// Cached prefab, filled on the first read of buffIconPfb.
    /// </summary>
    private GameObject _buffIconPfb;
    /// <summary>
    /// Null means the next read of mPlayerInfo falls back to the local player.
    /// </summary>
    private DungeonPlayerInfo _playerInfo;      // 玩家在副本中的信息

    /// <summary>
    /// One slot per displayed buff. Each stays null while its buff is absent, and Update destroys
    /// the icon and clears the slot when the buff ends.
    /// </summary>
    private BuffIcon mAddAttackIcon;
    private BuffIcon mAddMoveSpeedIcon;
    private BuffIcon mAddFireSpeedIcon;
    private BuffIcon mTrackDestroyedIcon;
    private BuffIcon mOutFireIcon;

    public GameObject buffIconPfb
    {
        get
        {
            // If Resources.Load finds nothing, the field stays null and the load is tried again on
            // the next access.
            if (_buffIconPfb == null)
            {
                _buffIconPfb = Resources.Load<GameObject>("Prefabs/BuffIcon");
            }
            return _buffIconPfb;
        }
    }

    private DungeonPlayerInfo mPlayerInfo
    {
        get {
            // Because this is lazy, setting the field back to null through SetDungeonPlayerInfo
            // makes the next read look up the local player again.
            if (_playerInfo == null) { 
                // 默认显示玩家的buff
                _playerInfo = DungeonManager.instance.GetPlayer(PlayerData.instance.playerId); 
            }
            return _playerInfo; 
        }
    }

    /// <summary>
    /// 设置玩家信息
    /// </summary>
    public void SetDungeonPlayerInfo(DungeonPlayerInfo info) {
        // Takes effect on the next Update. Icons that already exist keep the main-role flag they
        // were given when created.
        _playerInfo = info;
    }

    /// <summary>
    /// This reads the field rather than mPlayerInfo, so the field must already be set. Update reads
    /// mPlayerInfo before creating any icon, which fills the field.
    /// </summary>
    private bool mIsMainRole { get { return _playerInfo.player_id == PlayerData.instance.playerId; } }

    void Start() {
        PlayerTankController.OnMainPlayerPickupDropItem += OnPickupDropItem;
    }
    void OnDestroy() {
        // The event is static, so without this it would keep a reference to this destroyed
        // component and keep invoking it.
        PlayerTankController.OnMainPlayerPickupDropItem -= OnPickupDropItem;
    }

    private void OnPickupDropItem(uint item){
        // Only existing icons are refreshed here. Ids without a case are ignored, as are buffs
        // whose icon Update has not created yet.
        switch (item){ 
            case 1:    //加攻击图标
                if (mAddAttackIcon != null)
                {
                    mAddAttackIcon.SetBuffData(item,mIsMainRole);
                }
                break;
            case 4:    //加攻速图标
                if (mAddFireSpeedIcon != null)
                {
                    mAddFireSpeedIcon.SetBuffData(item, mIsMainRole);
                }
                break;
            case 2:     //加速移动
                if (mAddMoveSpeedIcon != null)
                {
                    mAddMoveSpeedIcon.SetBuffData(item, mIsMainRole);
                }
                break;           
        }
    }

    void Update() {
        bool isAddAttack = false;
        bool isAddMoveSpeed = false;
        bool isAddFireSpeed = false;
        bool isTrackDestroyed = false;
        bool isOutFire = false;

        // When no player info is found, every flag stays false and every icon is removed below.
        if(mPlayerInfo != null) { 
            // A duplicate id just sets the same flag again, and an unknown id is skipped.
            for (int i = 0; i < mPlayerInfo.buf_type.Count; ++i) {
                uint buffType = mPlayerInfo.buf_type[i];
                switch (buffType){ 
                    case 1:    //加攻击
                        isAddAttack = true;
                        break;
                    case 2:     //加速移动
                        isAddMoveSpeed = true;
                        break;
                    case 4:    //加攻速
                        isAddFireSpeed = true;
                        break;
                    case 10:    // 坦克履带损坏
                        isTrackDestroyed = true;
                        break;
                    case 11:    // 出了火
                        isOutFire = true;
                        break;
                }
            }
        }

        // All icons share y = -120. x starts at 60 and grows by 120 for each shown icon, in the
        // fixed order attack, move speed, fire speed, track, fire. For example, with only move
        // speed and fire present, move speed sits at x 60 and fire at x 180.
        float topHeight = -120f;
        float orignHeight = 60f;
        float height = 120f;
        
        //加攻击图标
        if (isAddAttack){
            if (mAddAttackIcon == null){
                mAddAttackIcon = CreateIcon();
                mAddAttackIcon.SetBuffData(1, mIsMainRole);
            }
            // The position is reapplied every frame, so the remaining icons close the gap when an
            // earlier buff ends.
            mAddAttackIcon.transform.localPosition = new Vector3(orignHeight, topHeight, 0);
            mAddAttackIcon.AdjustPosition();
            orignHeight += height;
        }
        else if (mAddAttackIcon != null){
            GameObject.Destroy(mAddAttackIcon.gameObject);
            mAddAttackIcon = null;
        }


        //加速移动
        if (isAddMoveSpeed){
            if (mAddMoveSpeedIcon == null){
                mAddMoveSpeedIcon = CreateIcon();
                mAddMoveSpeedIcon.SetBuffData(2, mIsMainRole);
            }
            mAddMoveSpeedIcon.transform.localPosition = new Vector3(orignHeight, topHeight, 0);
            mAddMoveSpeedIcon.AdjustPosition();
            orignHeight += height;
        }
        else if (mAddMoveSpeedIcon != null){
            GameObject.Destroy(mAddMoveSpeedIcon.gameObject);
            mAddMoveSpeedIcon = null;
        }

        //加攻速
        if (isAddFireSpeed){
            if (mAddFireSpeedIcon == null){
                mAddFireSpeedIcon = CreateIcon();
                mAddFireSpeedIcon.SetBuffData(4, mIsMainRole);
            }
            mAddFireSpeedIcon.transform.localPosition = new Vector3(orignHeight, topHeight, 0);
            mAddFireSpeedIcon.AdjustPosition();
            orignHeight += height;
        }
        else if (mAddFireSpeedIcon != null)
        {
            GameObject.Destroy(mAddFireSpeedIcon.gameObject);
            mAddFireSpeedIcon = null;
        }

        //履带损坏
        if (isTrackDestroyed) {
            if (mTrackDestroyedIcon == null) {
                mTrackDestroyedIcon = CreateIcon();
                mTrackDestroyedIcon.SetBuffData(10, mIsMainRole);
            }
            mTrackDestroyedIcon.transform.localPosition = new Vector3(orignHeight, topHeight, 0);
            mTrackDestroyedIcon.AdjustPosition();
            orignHeight += height;
        }
        else if (mTrackDestroyedIcon != null) {
            GameObject.Destroy(mTrackDestroyedIcon.gameObject);
            mTrackDestroyedIcon = null;
        }

        //着火
        if (isOutFire) {
            if (mOutFireIcon == null) {
                mOutFireIcon = CreateIcon();
                mOutFireIcon.SetBuffData(11, mIsMainRole);
            }
            mOutFireIcon.transform.localPosition = new Vector3(orignHeight, topHeight, 0);
            mOutFireIcon.AdjustPosition();
            orignHeight += height;
        }
        else if (mOutFireIcon != null) {
            GameObject.Destroy(mOutFireIcon.gameObject);
            mOutFireIcon = null;
        }
    }

    private BuffIcon CreateIcon()
    {
        GameObject icon = GameObject.Instantiate(buffIconPfb) as GameObject;
        // Assigning transform.parent keeps the world transform, so the local scale is reset to one
        // afterward.
        icon.transform.parent = iconContainer;
        icon.transform.localScale = Vector3.one;

        BuffIcon scpBuffIcon = icon.GetComponent<BuffIcon>();

        // Adds the component when the prefab does not carry one.
        if (scpBuffIcon == null) {
            scpBuffIcon = icon.AddComponent<BuffIcon>();
        }
        return scpBuffIcon;
    }
}
