using UnityEngine;
using game_common.net_msg;

/// <summary>
/// Added by name by PlayerBuffController (on the tank prefab): the tank is on fire, or has its tracks
/// destroyed, while the buffs of its player info (DungeonPlayerInfo.buf_type, as the server last sent
/// it) hold BuffType.OnFire or BuffType.TrackDestroyed.
/// </summary>
public class PlayerBuffControllerImpl : MonoBehaviour
{
    TankController mTank;

    void Awake()
    {
        GetComponent<PlayerBuffController>().InitCallback(() => Has(BuffType.OnFire), () => Has(BuffType.TrackDestroyed));
    }

    bool Has(BuffType type)
    {
        if (mTank == null)
        {
            mTank = GetComponent<TankController>();
        }
        DungeonPlayerInfo info = mTank != null ? mTank.SyncPlayerInfo : null;
        return info != null && info.buf_type.Contains((uint)type);
    }
}
