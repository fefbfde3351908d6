/*
 * Raises the static OnFixedTankDead event with the synced player id whenever this tank's state
 * change lands on StateDead.
 */
using UnityEngine;

public class FixedTankController : TankController {
    public delegate void FixedTankDead(uint playerID);
    public static event FixedTankDead OnFixedTankDead;

    public override void OnStateChange() {
        if (m_iState == StateDead) {
            if (null != OnFixedTankDead) {
                OnFixedTankDead(SyncPlayerInfo.player_id);
            }
        }
    }
}
