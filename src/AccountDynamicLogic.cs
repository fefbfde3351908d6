using UnityEngine;
using game_common.net_msg;

/// <summary>
/// The battle result's logic, added by name by AccoutBorderLogicControl to the
/// CommonUI/AccountDynamic prefab and called by it through reflection (Init, UpdateAccoutInfo,
/// UnVisiable). It shows the player's totals of the last battle (PlayerData.dungeonPlayerInfo,
/// from MsgNotifyDungeonPlayerInfo): the six counts of AccoutList, the rewards of BaseAward, and
/// the place in the battle's rank list. ButtonBack goes back to the lobby, ButtonBattle to the
/// battle selection; either way the result is done with.
/// </summary>
public class AccountDynamicLogic : MonoBehaviour
{
    const int CountItems = 6;
    const int RewardItems = 4;

    bool mEventInit;

    public void Init(GameObject accountTankCamera)
    {
        if (!mEventInit)
        {
            mEventInit = true;
            Hook("ButtonBack", ViewManager.MAIN_VIEW);
            Hook("ButtonBattle", ViewManager.BATTLE_SEL_VIEW);
        }
        UpdateAccoutInfo(PlayerData.instance.dungeonPlayerInfo);
    }

    void Hook(string path, int view)
    {
        Transform button = transform.Find(path);
        if (button != null)
        {
            UIEventListener.Get(button.gameObject).onClick = go =>
            {
                PlayerData.instance.dungeonPlayerInfo = null;
                Notice.OnSwitchToView.Fire(view);
            };
        }
    }

    public void UpdateAccoutInfo(DungeonPlayerInfo info)
    {
        if (info == null)
        {
            return;
        }
        for (int i = 0; i < CountItems; i++)
        {
            Transform item = transform.Find("AccoutList/Item" + i);
            if (item != null && item.GetComponent<AccoutItem>() != null)
            {
                item.GetComponent<AccoutItem>().Set(i, info);
            }
        }
        for (int i = 0; i < RewardItems; i++)
        {
            Transform item = transform.Find("BaseAward/Item" + i);
            if (item != null && item.GetComponent<AccoutBaseItem>() != null)
            {
                item.GetComponent<AccoutBaseItem>().Set(i, info);
            }
        }
        Transform rank = transform.Find("Rank");
        int place = DungeonManager.instance.rank_list.IndexOf(info.player_id);
        if (rank != null && rank.GetComponent<UILabel>() != null)
        {
            rank.GetComponent<UILabel>().text = place < 0 ? "" : string.Format("第{0}名", place + 1);
        }
    }

    public void UnVisiable()
    {
    }
}
