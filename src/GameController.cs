using UnityEngine;
using System.Collections.Generic;
using game_common.net_msg;

/// <summary>
/// Battle scene controller: builds a tank object for every player of the dungeon, keeps them by
/// player id and tells listeners when a tank comes or goes. Drop items go to its
/// DropItemController.
/// </summary>
public class GameController : MonoBehaviour
{
    public delegate void OnTankAdd(bool isMyTank, DungeonPlayerInfo info, GameObject obj);
    public delegate void OnTankRemove(uint playerId, GameObject obj);

    public event OnTankAdd OnAddListener;
    public event OnTankRemove OnRemoveListener;

    /// <summary>
    /// Server positions are world positions times this factor.
    /// </summary>
    public const float POS_SCALE = 100f;

    public Dictionary<uint, GameObject> mMapTank = new Dictionary<uint, GameObject>();

    private static GameController sInstance;
    private DropItemController mDropItemController;

    public static GameController instance
    {
        get { return sInstance; }
    }

    void Awake()
    {
        sInstance = this;
        mDropItemController = GetComponent<DropItemController>();
        if (mDropItemController == null)
        {
            mDropItemController = gameObject.AddComponent<DropItemController>();
        }
        mDropItemController.init();
        if (SoundManager.Instance == null)
        {
            SoundManager.Init();
        }
    }

    /// <summary>
    /// Players and items that arrived before the scene was ready are added now.
    /// </summary>
    void Start()
    {
        DungeonManager.instance.OnGameControllerStart(this);
    }

    void OnDestroy()
    {
        if (sInstance == this)
        {
            sInstance = null;
        }
    }

    /// <summary>
    /// The watched player's tank is the main one: the camera follows it and it picks up drops.
    /// Adding a player that already has a tank only updates its info.
    /// </summary>
    public void AddPlayer(DungeonPlayerData info)
    {
        GameObject go = FindTankObject(info.player_id);
        if (go != null)
        {
            go.GetComponent<TankController>().SetPlayerInfo(info);
            return;
        }

        bool isMain = info.player_id == PlayerData.instance.watchPlayerID;
        go = PoolManager.Instance.CreateTank(info.tankdata != null ? info.tankdata.type : 0, false);
        if (go == null)
        {
            go = new GameObject();
        }
        go.name = "Tank_" + info.player_id;
        go.SetActive(true);
        PlaceTank(go.transform, info);

        PlayerController playerCtl = go.GetComponent<PlayerController>();
        if (playerCtl == null)
        {
            playerCtl = go.AddComponent<PlayerController>();
        }
        playerCtl.isMainRole = isMain;

        TankController tank = go.GetComponent<TankController>();
        if (tank == null)
        {
            // In the tutorial a tank nobody controls is a practice target.
            bool isFixed = !isMain && info.controll_id == 0 && TutorialManager.Instance.IsPlayTutorial;
            tank = isFixed ? go.AddComponent<FixedTankController>() : go.AddComponent<TankController>();
        }
        tank.SetPlayerInfo(info);

        if (isMain && go.GetComponent<PlayerTankController>() == null)
        {
            go.AddComponent<PlayerTankController>();
        }

        mMapTank[info.player_id] = go;
        if (OnAddListener != null)
        {
            OnAddListener(isMain, info, go);
        }
    }

    public void RemovePlayer(uint playerId)
    {
        GameObject go = FindTankObject(playerId);
        if (go == null)
        {
            return;
        }
        mMapTank.Remove(playerId);
        if (OnRemoveListener != null)
        {
            OnRemoveListener(playerId, go);
        }
        PoolManager.DestroyTank(go);
    }

    public void AddPickItem(PickItemInfo info)
    {
        mDropItemController.AddItem(info);
    }

    public GameObject FindTankObject(uint playerId)
    {
        GameObject go = null;
        mMapTank.TryGetValue(playerId, out go);
        return go;
    }

    public GameObject FindMainRole()
    {
        return FindTankObject(PlayerData.instance.watchPlayerID);
    }

    /// <summary>
    /// Turns a server position (x and z) into a world position; y is kept.
    /// </summary>
    public Vector3 DecompressPos(Vector3 pos)
    {
        return new Vector3(pos.x / POS_SCALE, pos.y, pos.z / POS_SCALE);
    }

    /// <summary>
    /// A positive born_place is the child of that name under the scene's BornPlace; otherwise the
    /// sent position is used. A sent facing turns the tank.
    /// </summary>
    private void PlaceTank(Transform tank, DungeonPlayerInfo info)
    {
        if (info.born_place > 0)
        {
            BornPlace places = FindObjectOfType<BornPlace>();
            Transform place = places != null ? places.transform.FindChild(info.born_place.ToString()) : null;
            if (place != null)
            {
                tank.position = place.position;
                tank.rotation = place.rotation;
            }
        }
        else if (info.pos_x >= 0f && info.pos_z >= 0f)
        {
            tank.position = DecompressPos(new Vector3(info.pos_x, 0f, info.pos_z));
        }
        Vector3 face = new Vector3(info.face_x, 0f, info.face_z);
        if (info.face_x != -1f && info.face_z != -1f && face.sqrMagnitude > 0f)
        {
            tank.forward = face;
        }
    }
}
