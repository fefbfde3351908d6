using UnityEngine;
using game_common.net_msg;

/// <summary>
/// Battle tank component: keeps the player info the server last sent for this tank and its life
/// state, and reports a state change of the local player's tank.
/// </summary>
public class TankController : MonoBehaviour
{
    /// <summary>
    /// Values of DungeonPlayerInfo.state; -1 in a message means the state was not sent.
    /// </summary>
    public const int StateNormal = 0;
    public const int StateDead = 1;

    public delegate void MainPlayerStateChange(int state);
    public static event MainPlayerStateChange OnMainPlayerStateChange;

    protected int m_iState = StateNormal;

    private DungeonPlayerInfo mSyncPlayerInfo;
    private PlayerController mPlayerCtl;
    private bool mVisible = true;

    public DungeonPlayerInfo SyncPlayerInfo
    {
        get { return mSyncPlayerInfo; }
    }

    public PlayerController playerCtl
    {
        get
        {
            if (mPlayerCtl == null)
            {
                mPlayerCtl = GetComponent<PlayerController>();
            }
            return mPlayerCtl;
        }
    }

    /// <summary>
    /// False while the tank is hidden from the local player; effects on it are not shown then.
    /// </summary>
    public bool Visible
    {
        get { return mVisible; }
        set { mVisible = value; }
    }

    public bool isDead
    {
        get { return m_iState == StateDead; }
    }

    /// <summary>
    /// Keeps the info and takes the state from it when one was sent and it differs from the
    /// current one, then calls OnStateChange.
    /// </summary>
    public void SetPlayerInfo(DungeonPlayerInfo info)
    {
        mSyncPlayerInfo = info;
        if (info.state >= 0 && info.state != m_iState)
        {
            m_iState = info.state;
            OnStateChange();
        }
    }

    /// <summary>
    /// Raises OnMainPlayerStateChange when this is the local player's tank.
    /// </summary>
    public virtual void OnStateChange()
    {
        if (mSyncPlayerInfo != null && mSyncPlayerInfo.player_id == PlayerData.instance.playerId
            && OnMainPlayerStateChange != null)
        {
            OnMainPlayerStateChange(m_iState);
        }
    }
}
