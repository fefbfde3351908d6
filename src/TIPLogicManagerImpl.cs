using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Red-dot tips the game adds by name: after the server updates the tanks or the blueprints, the
/// count of tanks that are unlocked but not yet owned (ready to buy) is sent out through
/// Notice.OnResponseTipCount for the garage and the arsenal buttons. It keeps the last count of every
/// tip sent, so that a screen built later (the lobby hub, after the login's updates) shows them too.
/// </summary>
public class TIPLogicManagerImpl : TIPLogicManager
{
    readonly Dictionary<TipType, int> mCounts = new Dictionary<TipType, int>();

    void Awake()
    {
        Notice.OnResponseTipCount.Listen(OnTipCount);
    }

    void OnDestroy()
    {
        Notice.OnResponseTipCount.Release(OnTipCount);
    }

    void OnTipCount(TipType type, int count)
    {
        mCounts[type] = count;
    }

    /// <summary>Sends the last count of every tip again, for a screen that has just been built.</summary>
    public void ResendTips()
    {
        foreach (KeyValuePair<TipType, int> tip in new List<KeyValuePair<TipType, int>>(mCounts))
        {
            Notice.OnResponseTipCount.Fire(tip.Key, tip.Value);
        }
    }

    /// <summary>The task button's red dot counts the quests that are done and not yet rewarded.</summary>
    public override void UpdateTaskTip(game_common.net_msg.MsgUpdateQuestInfo updateQuestInfo)
    {
        int count = 0;
        foreach (game_common.net_msg.QuestData quest in updateQuestInfo.quest)
        {
            if (quest.state == MissionDynamicLogic.QUEST_DONE)
            {
                count++;
            }
        }
        Notice.OnResponseTipCount.Fire(TipType.Task, count);
    }

    public override void UpdateTankInfo()
    {
        Notice.OnResponseTipCount.Fire(TipType.Garage, CountReadyTanks());
    }

    public override void UpdateBlueprintInfo()
    {
        Notice.OnResponseTipCount.Fire(TipType.Arsenal, CountReadyTanks());
    }

    static int CountReadyTanks()
    {
        int count = 0;
        BetterList<Tank> tanks = TankManager.instance.GetTanks(false, TankManager.TANK_TAG_NORMAL | TankManager.TANK_TAG_SUPER);
        for (int i = 0; i < tanks.size; i++)
        {
            Tank tank = tanks[i];
            if (tank != null && !tank.HadTank && !tank.IsLocked)
            {
                count++;
            }
        }
        return count;
    }
}
