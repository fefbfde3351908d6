using UnityEngine;
using ProtoBuf.Net;
using SelvaVik.Client;
using game_common.net_msg;

/// <summary>
/// The battle side of the game state machine: entering a dungeon (MsgResponseEnterDungeon loads its
/// map through LoadingScene), the dungeon's players and frames (MsgNotifyPlayerAdd/Leave,
/// MsgNotifyFrameSync) handed to DungeonManager and the map's GameController, the end
/// (MsgNotifyDungeonPlayerInfo, MsgNotifyRankList, MsgNotifyGameOver through
/// DungeonManager.GameOverHandler) and leaving (MsgResponseLeaveDungeon back to the lobby, which
/// then shows the result, view 7). Spectating: the dungeon found for a friend
/// (FriendsManager.OnRequestBattleView -> MsgResponseFindDungeon) is entered as its viewer, who
/// watches that friend's tank (PlayerData.watchPlayerID); MsgNotifyViewer counts the viewers.
/// Drops (MsgNotifyAddPickItem, MsgNotifyClearPickItem) go to the map's DropItemController; a refused
/// fuel purchase (MsgBuyEnergy) is told.
/// </summary>
public partial class GameSceneManagerImpl
{
    /// <summary>The battle maps by MsgResponseEnterDungeon.sceneid.</summary>
    static readonly string[] BattleScenes =
    {
        GameUtil.SCENE_GAME_0, GameUtil.SCENE_GAME_1, GameUtil.SCENE_GAME_2, GameUtil.SCENE_GAME_3, GameUtil.SCENE_GAME_4,
        GameUtil.SCENE_GAME_5, GameUtil.SCENE_GAME_6, GameUtil.SCENE_GAME_7, GameUtil.SCENE_GAME_8, GameUtil.SCENE_GAME_9,
    };

    void InitBattle()
    {
        ZalveLor net = ZalveLor.instance;
        net.AddMessageListener<MsgResponseEnterDungeon>(OnResponseEnterDungeon);
        net.AddMessageListener<MsgNotifyPlayerAdd>(OnNotifyPlayerAdd);
        net.AddMessageListener<MsgNotifyPlayerLeave>(OnNotifyPlayerLeave);
        net.AddMessageListener<MsgNotifyFrameSync>(OnNotifyFrameSync);
        net.AddMessageListener<MsgNotifyDungeonPlayerInfo>(OnNotifyDungeonPlayerInfo);
        net.AddMessageListener<MsgNotifyRankList>(OnNotifyRankList);
        net.AddMessageListener<MsgNotifyGameOver>(OnNotifyGameOver);
        net.AddMessageListener<MsgResponseLeaveDungeon>(OnResponseLeaveDungeon);
        net.AddMessageListener<MsgResponseFindDungeon>(OnResponseFindDungeon);
        net.AddMessageListener<MsgNotifyViewer>(OnNotifyViewer);
        net.AddMessageListener<MsgBuyEnergy>(OnBuyEnergy);
        net.AddMessageListener<MsgNotifyAddPickItem>(OnNotifyAddPickItem);
        net.AddMessageListener<MsgNotifyClearPickItem>(OnNotifyClearPickItem);
        net.AddMessageListener<MsgNotifyPickItemPrepared>(OnNotifyPickItemPrepared);
    }

    void ReleaseBattle()
    {
        ZalveLor net = ZalveLor.instance;
        net.RemoveMessageListener<MsgResponseEnterDungeon>(OnResponseEnterDungeon);
        net.RemoveMessageListener<MsgNotifyPlayerAdd>(OnNotifyPlayerAdd);
        net.RemoveMessageListener<MsgNotifyPlayerLeave>(OnNotifyPlayerLeave);
        net.RemoveMessageListener<MsgNotifyFrameSync>(OnNotifyFrameSync);
        net.RemoveMessageListener<MsgNotifyDungeonPlayerInfo>(OnNotifyDungeonPlayerInfo);
        net.RemoveMessageListener<MsgNotifyRankList>(OnNotifyRankList);
        net.RemoveMessageListener<MsgNotifyGameOver>(OnNotifyGameOver);
        net.RemoveMessageListener<MsgResponseLeaveDungeon>(OnResponseLeaveDungeon);
        net.RemoveMessageListener<MsgResponseFindDungeon>(OnResponseFindDungeon);
        net.RemoveMessageListener<MsgNotifyViewer>(OnNotifyViewer);
        net.RemoveMessageListener<MsgBuyEnergy>(OnBuyEnergy);
        net.RemoveMessageListener<MsgNotifyAddPickItem>(OnNotifyAddPickItem);
        net.RemoveMessageListener<MsgNotifyClearPickItem>(OnNotifyClearPickItem);
        net.RemoveMessageListener<MsgNotifyPickItemPrepared>(OnNotifyPickItemPrepared);
    }

    public override void OnResponseEnterDungeon(Msg msg, MsgRouter target)
    {
        MsgResponseEnterDungeon response = msg as MsgResponseEnterDungeon;
        if (response == null)
        {
            return;
        }
        if (!string.IsNullOrEmpty(response.failreason) || response.sceneid >= BattleScenes.Length)
        {
            PlayerData.instance.dungeonInfo.ResetWatch();
            BattleSelectorControl selector = FindObjectOfType<BattleSelectorControl>();
            if (selector != null)
            {
                selector.OnEnterFailed();
            }
            Dialog.ShowMessage(string.IsNullOrEmpty(response.failreason) ? "进入战场失败" : response.failreason);
            return;
        }
        DungeonManager dungeon = DungeonManager.instance;
        dungeon.Clear();
        dungeon.rank_list.Clear();
        dungeon.SetBattleType(response.battletype);
        dungeon.StartFrameCount(response.framestart, response.frameleft);
        PlayerData.instance.dungeonInfo.BattleType = response.battletype;
        // the last battle's result is shown no more
        PlayerData.instance.dungeonPlayerInfo = null;
        LoadingScene.Instance.FadeAndLoadLevel(BattleScenes[response.sceneid]);
    }

    static DungeonPlayerData CopyPlayer(DungeonPlayerInfo info)
    {
        DungeonPlayerData data = new DungeonPlayerData();
        Connector.ReadBody(data, Connector.WriteBody(info));
        return data;
    }

    /// <summary>
    /// Keeps the player's info, updating the one kept before in place (the HUD's buffs read it); its
    /// tank is made, or updated, once the map's GameController runs.
    /// </summary>
    void SetDungeonPlayer(DungeonPlayerInfo info)
    {
        DungeonPlayerData data;
        if (DungeonManager.instance.mMapPlayer.TryGetValue(info.player_id, out data))
        {
            data.buf_type.Clear();
            data.bagdata.Clear();
            data.medal.Clear();
            data.rewardtype.Clear();
            Connector.ReadBody(data, Connector.WriteBody(info));
        }
        else
        {
            data = CopyPlayer(info);
        }
        DungeonManager.instance.mMapPlayer[data.player_id] = data;
        if (data.player_id == PlayerData.instance.playerId)
        {
            PlayerData.instance.myCamp = data.camp;
        }
        if (GameController.instance != null)
        {
            GameController.instance.AddPlayer(data);
        }
    }

    void OnNotifyPlayerAdd(Msg msg, MsgRouter target)
    {
        MsgNotifyPlayerAdd notify = (MsgNotifyPlayerAdd)msg;
        foreach (DungeonPlayerInfo info in notify.data)
        {
            SetDungeonPlayer(info);
        }
        foreach (PickItemInfo item in notify.pick_items)
        {
            DungeonManager.instance.mPickItems[item.id] = item;
            if (GameController.instance != null)
            {
                GameController.instance.AddPickItem(item);
            }
        }
        if (DungeonManager.OnPlayerChange != null)
        {
            DungeonManager.OnPlayerChange();
        }
    }

    void OnNotifyPlayerLeave(Msg msg, MsgRouter target)
    {
        MsgNotifyPlayerLeave notify = (MsgNotifyPlayerLeave)msg;
        DungeonManager.instance.mMapPlayer.Remove(notify.playerid);
        if (GameController.instance != null)
        {
            GameController.instance.RemovePlayer(notify.playerid);
        }
        if (DungeonManager.OnPlayerChange != null)
        {
            DungeonManager.OnPlayerChange();
        }
    }

    /// <summary>
    /// The frames of the other tanks move them; a shot's target loses what its updated info says,
    /// which shows as a hit and, at 0 HP, as a kill.
    /// </summary>
    void OnNotifyFrameSync(Msg msg, MsgRouter target)
    {
        MsgNotifyFrameSync notify = (MsgNotifyFrameSync)msg;
        DungeonManager dungeon = DungeonManager.instance;
        foreach (DungeonPlayerInfo update in notify.player_update)
        {
            DungeonPlayerInfo old = dungeon.GetPlayer(update.player_id);
            int oldHp = old != null ? old.hp : update.hp;
            SetDungeonPlayer(update);
            ShowHit(notify, update, oldHp - update.hp);
        }
        foreach (PlayerFrameSyncInfo frame in notify.data)
        {
            GameObject tank = GameController.instance != null ? GameController.instance.FindTankObject(frame.playerid) : null;
            PlayerControllerImpl impl = tank != null ? tank.GetComponent<PlayerControllerImpl>() : null;
            if (impl != null)
            {
                impl.OnFrameSync(frame);
            }
        }
    }

    void ShowHit(MsgNotifyFrameSync notify, DungeonPlayerInfo hurt, int damage)
    {
        PlayerFrameSyncInfo shot = notify.data.Find(f => f.fire == 1 && f.targetid == hurt.player_id);
        if (shot == null)
        {
            return;
        }
        GameObject tank = GameController.instance != null ? GameController.instance.FindTankObject(hurt.player_id) : null;
        if (tank != null && GameUIController.ShowHittedEffect != null)
        {
            GameUIController.ShowHittedEffect(tank.transform.position, shot.hit_type, damage, true, shot.hit_position, shot.uesgoldammo == 1);
        }
        PlayerAnimationController anim = tank != null ? tank.GetComponent<PlayerAnimationController>() : null;
        if (anim != null)
        {
            anim.OnHit(shot.playerid, shot.hit_type);
            if (hurt.state == TankController.StateDead && damage > 0)
            {
                anim.OnDead(true);
            }
        }
        if (hurt.player_id == PlayerData.instance.playerId && GameUIController.OnMainPlayerReceive != null)
        {
            GameUIController.OnMainPlayerReceive(shot.playerid);
        }
        if (hurt.state == TankController.StateDead && damage > 0)
        {
            DungeonPlayerInfo hitMan = DungeonManager.instance.GetPlayer(shot.playerid);
            if (hitMan != null && GameUIController.ShowKillEffect != null)
            {
                GameUIController.ShowKillEffect(hitMan, hurt);
            }
            if (hurt.player_id == PlayerData.instance.playerId && hitMan != null && GameUIController.OnMainPlayerDead != null)
            {
                GameUIController.OnMainPlayerDead(hitMan.name);
            }
        }
    }

    /// <summary>The player's own totals and rewards of the battle: what the result screen shows (the tutorial map's scripted infos are no result).</summary>
    void OnNotifyDungeonPlayerInfo(Msg msg, MsgRouter target)
    {
        MsgNotifyDungeonPlayerInfo notify = (MsgNotifyDungeonPlayerInfo)msg;
        if (notify.data == null)
        {
            return;
        }
        if (notify.data.player_id == PlayerData.instance.playerId && Application.loadedLevelName != GameUtil.SCENE_TUTORIAL)
        {
            PlayerData.instance.dungeonPlayerInfo = CopyPlayer(notify.data);
            AccoutBorderLogicControl account = FindObjectOfType<AccoutBorderLogicControl>();
            if (account != null)
            {
                account.UpdateAccoutInfo(PlayerData.instance.dungeonPlayerInfo);
            }
        }
    }

    void OnNotifyRankList(Msg msg, MsgRouter target)
    {
        DungeonManager dungeon = DungeonManager.instance;
        dungeon.rank_list.Clear();
        dungeon.rank_list.AddRange(((MsgNotifyRankList)msg).rank_list);
    }

    void OnNotifyGameOver(Msg msg, MsgRouter target)
    {
        if (DungeonManager.GameOverHandler != null)
        {
            DungeonManager.GameOverHandler((MsgNotifyGameOver)msg);
        }
    }

    /// <summary>Out of the dungeon: back to the lobby.</summary>
    void OnResponseLeaveDungeon(Msg msg, MsgRouter target)
    {
        MsgResponseLeaveDungeon response = (MsgResponseLeaveDungeon)msg;
        if (!string.IsNullOrEmpty(response.failreason))
        {
            Dialog.ShowMessage(response.failreason);
            return;
        }
        DungeonManager.instance.Clear();
        PlayerData.instance.dungeonInfo.Reset();
        LoadingScene.Instance.FadeAndLoadLevel(GameUtil.SCENE_MAIN);
    }

    void OnResponseFindDungeon(Msg msg, MsgRouter target)
    {
        MsgResponseFindDungeon response = (MsgResponseFindDungeon)msg;
        Dialog.CloseWaiting();
        if (response.dungeonid == 0)
        {
            Dialog.ShowMessage("该玩家不在战斗中");
            return;
        }
        PlayerData.instance.dungeonInfo.IsWatch = true;
        PlayerData.instance.dungeonInfo.PlayerID = response.playerid;
        ZalveLor.instance.SendMsg(new MsgRequestEnterDungeon() { view_dungeonid = response.dungeonid });
    }

    /// <summary>A drop falls on the map (a hit's buff, a destroyed tank's coin, a supply plane's load): DungeonManager keeps it, the map's DropItemController shows it.</summary>
    void OnNotifyAddPickItem(Msg msg, MsgRouter target)
    {
        PickItemInfo item = ((MsgNotifyAddPickItem)msg).data;
        if (item == null)
        {
            return;
        }
        DungeonManager.instance.mPickItems[item.id] = item;
        if (GameController.instance != null)
        {
            GameController.instance.AddPickItem(item);
        }
    }

    /// <summary>Drops picked up or gone: off the map.</summary>
    void OnNotifyClearPickItem(Msg msg, MsgRouter target)
    {
        DropItemController drops = FindObjectOfType<DropItemController>();
        foreach (uint id in ((MsgNotifyClearPickItem)msg).id)
        {
            PickItemInfo item = DungeonManager.instance.GetItem(id);
            if (item != null)
            {
                DungeonManager.instance.RemovePickItem(item);
            }
            if (drops != null)
            {
                drops.SyncPickItem(id);
            }
        }
    }

    /// <summary>The answer to a fuel purchase: its action is the result code; the fuel comes with the player's info.</summary>
    void OnBuyEnergy(Msg msg, MsgRouter target)
    {
        int result = ((MsgBuyEnergy)msg).action;
        if (result != 0)
        {
            Dialog.AlertServerErrorCode((uint)result);
        }
    }

    /// <summary>The viewers counted; a viewer who comes is told with the count.</summary>
    void OnNotifyViewer(Msg msg, MsgRouter target)
    {
        MsgNotifyViewer viewer = (MsgNotifyViewer)msg;
        DungeonManager.instance.UpdateViewer(viewer.view_names.Count);
        if (!string.IsNullOrEmpty(viewer.add_name))
        {
            Dialog.Alert(string.Format("{0} 正在观战（观战 {1} 人）", viewer.add_name, DungeonManager.instance.GetViewerCount()));
        }
    }

    /// <summary>The supply plane flies over before its load drops.</summary>
    void OnNotifyPickItemPrepared(Msg msg, MsgRouter target)
    {
        DropItemController drops = FindObjectOfType<DropItemController>();
        if (drops != null)
        {
            drops.AddAirPlane();
        }
    }
}
