/*
 * Holds the client's session and player state: login parameters, server addresses, server-sent
 * player info, bag items, and dungeon or watch state, all reached through the lazily created
 * instance. The UpdateData overloads copy values into playerInfo and fire
 * Notice.OnPlayerInfoUpdate. The IsEnough checks return true when the stored amount suffices, and
 * otherwise open a prompt, alert or request and return false without waiting. Several methods read
 * playerInfo directly, so they expect server data to have been set and not yet cleared by
 * ClearData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using game_common.net_msg;
using SelvaVik.Client;

public class PlayerData
{
    public struct IPInfo
    {
        public string IP;
        public int Port;
    }
    public LoginParam loginParam;
    public string accountName;
    public uint playerId;
    public uint serverId;
    public string serverName;
    public uint verifyCode;
    public string rejoinKey;
    public IPInfo loginServerIP;
    public IPInfo gameServerIP;
    //server
    public PlayerInfo playerInfo;
    public DungeonPlayerInfo dungeonPlayerInfo;
    public List<BagData> playerBagInfo;
    public PlayerSummary playerSummury;
    public uint myCamp;
    public uint hitManID;

    /// <summary>
    /// DungeonInfo is a struct held in a field, so Reset and ResetWatch called through dungeonInfo
    /// change the stored value in place. Calling them on a local copy would leave the field
    /// unchanged.
    /// </summary>
    public struct DungeonInfo {
        public uint RejoinDungeonId;
        public uint BattleType;
        public bool IsWatch;
        public uint PlayerID;

        public void Reset(){
            BattleType = 0;
            RejoinDungeonId = 0;
            IsWatch = false;
            PlayerID = 0;
        }

        /// <summary>
        /// Clears only the watch target and keeps the rejoin dungeon and battle type.
        /// </summary>
        public void ResetWatch(){
            IsWatch = false;
            PlayerID = 0;
        }

        
    }
    public DungeonInfo dungeonInfo;
    

    static PlayerData _instance;

    public PlayerData() {
    }

    /// <summary>
    /// While watching, this returns the watched player's id; otherwise it returns the player's own
    /// id. For example, IsWatch true with PlayerID 42 gives 42.
    /// </summary>
    public uint watchPlayerID{
        get{
            if(dungeonInfo.IsWatch)
                return dungeonInfo.PlayerID;
            return playerId;
        }
    }

    public static PlayerData instance
    {
        get
        {
            // Created through NSingleton on first access and cached, so later calls return the
            // same object.
            if (_instance == null)
            {
                _instance = NSingleton.GetScriptSingleton<PlayerData>(true);
            }
            return _instance;
        }
    }

    public void ClearData()
    {
        playerInfo = null;
        dungeonPlayerInfo = null;
        // The list is emptied before the reference is dropped, so any other holder of the same
        // list also sees it empty.
        if (playerBagInfo != null)
            playerBagInfo.Clear();
        playerBagInfo = null;
        playerSummury = null;
    }

    /// <summary>
    /// This overload requires playerInfo to be set, unlike the one below. It copies ten fields and
    /// then fires a single update notice.
    /// </summary>
    public void UpdateData(MsgResponCriticalEle responCriticalEle)
    {
        playerInfo.goldnum = responCriticalEle.goldnum;
        playerInfo.coinnum = responCriticalEle.coinnum;
        playerInfo.score = responCriticalEle.score;
        playerInfo.energy = responCriticalEle.energy;
        playerInfo.cal_energy_time = responCriticalEle.cal_energy_time;
        playerInfo.experience = responCriticalEle.experience;
        playerInfo.level = responCriticalEle.level;
        playerInfo.guild_point = responCriticalEle.guild_point;
        playerInfo.viplevel = responCriticalEle.viplevel;
        playerInfo.vipexp = responCriticalEle.vipexp;

        Notice.OnPlayerInfoUpdate.Fire(playerInfo);
    }

    /// <summary>
    /// Zero means "keep the current value", so this overload cannot set an amount to zero. For
    /// example, UpdateData(0, 50) changes only coins. When playerInfo is null nothing happens and
    /// no notice fires.
    /// </summary>
    public void UpdateData(uint gold = 0, uint coin = 0, int score = 0)
    {
        if (playerInfo != null)
        {
            playerInfo.goldnum = gold != 0 ? gold : playerInfo.goldnum;
            playerInfo.coinnum = coin != 0 ? coin : playerInfo.coinnum;
            playerInfo.score = score != 0 ? score : playerInfo.score;

            Notice.OnPlayerInfoUpdate.Fire(playerInfo);
        }
    }

    /// <summary>
    /// Builds the SDK payment arguments from the cost and the player's identity. The fee is ten
    /// times the cost, so a cost of 6 gives total_fee "6", fee "60" and order_id "pay6". The role
    /// name and level come from playerInfo, which must be set.
    /// </summary>
    public void Pay(int id, int cost)
    {
        string openid = instance.playerId.ToString();
        string price = "钻石";
        string paydesc = "钻石礼包";
        string total_fee = cost.ToString();
        string fee = (cost * 10).ToString();
        int pior = 10;
        string goods_id = id.ToString();
        string goods_name = "钻石";
        string server_name = serverId.ToString();
        string role_name = playerInfo.name;
        string role_id = playerId.ToString();
        string level = playerInfo.level.ToString();
        string order_id = String.Format("pay{0}",cost);
        FNSdk.Instance().Pay(openid,price,paydesc,total_fee,fee,pior,goods_id,goods_name,server_name,role_name,role_id,level,order_id);
    }

    public bool IsEnoughGold(int num)
    {
        if (playerInfo != null && playerInfo.goldnum >= num)
        {
            return true;
        }

        // When gold is short or playerInfo is missing, this shows the "ShopCoinNotice" prompt with
        // the required amount. Ok plays a sound and opens the shop with argument 2.
        var goldBox  = PrefabPool.instance.GetPrefabByKeyName("CommonUI/ShopCoinNotice");
        GameObject obj = UnityEngine.Object.Instantiate(goldBox) as GameObject;
        GameUtil.RefreshShader(obj);
        var label = obj.GetComponentInChildren<UILableSprite>();
        label.text = num.ToString();
        if (obj != null)
        {
            Dialog.ShowWindow(obj, true, true, DialogFadeType.FromCenter, (state) =>
            {
                if (state == DialogState.Ok)
                {
                    AudioManager.instance.Play("checkboxf",false);
                    Notice.OnShowShopView.Fire(true, 2);
                }
            }, false);
        }

        return false;
    }

    public bool IsEnoughCoin(int num)
    {
        if (playerInfo != null && playerInfo.coinnum >= num)
        {
            return true;
        }
        // The coin shortage uses the "ShopGoldNotice" prompt, and its Ok opens the shop with
        // argument 1.
        var coinBox  = PrefabPool.instance.GetPrefabByKeyName("CommonUI/ShopGoldNotice");
        GameObject obj = UnityEngine.Object.Instantiate(coinBox) as GameObject;
        GameUtil.RefreshShader(obj);
        var label = obj.GetComponentInChildren<UILableSprite>();
        label.text = num.ToString();
        if (obj != null)
        {
            Dialog.ShowWindow(obj, true, true, DialogFadeType.FromCenter, (state) =>
            {
                if (state == DialogState.Ok)
                {
                    AudioManager.instance.Play("checkboxf",false);
                    Notice.OnShowShopView.Fire(true, 1);
                }
            }, false);
        }

        return false;
    }

    public bool IsEnoughEnergy(int num)
    {
        // This reads instance.playerInfo with no null check. When energy is short it sends
        // MsgBuyEnergy with action 1 and returns false straight away.
        if (instance.playerInfo.energy < num)
        {
            ZalveLor.instance.SendMsg(new MsgBuyEnergy()
            {
                action = 1
            });

            return false;
        }

        return true;
    }

    public bool IsEnoughGuildPoint(int num){
        if (instance.playerInfo.guild_point >= num)
        {
            return true;
        }

        var fortuneBox  = PrefabPool.instance.GetPrefabByKeyName("CommonUI/FortuneNotice");
        GameObject obj = UnityEngine.Object.Instantiate(fortuneBox) as GameObject;
        GameUtil.RefreshShader(obj);
        var label = obj.GetComponentInChildren<UILableSprite>();
        label.text = num.ToString();
        UIToggle toggle =label.GetComponent<UIToggle>();
        // The prompt's toggle is on when the player has no guild name. Ok then switches to the
        // guild view, and for a player already in a guild it also opens the exchange subview.
        toggle.value = string.IsNullOrEmpty(instance.playerInfo.guild_name);
        if (obj != null){
            Dialog.ShowWindow(obj, true, true, DialogFadeType.FromCenter, (state) =>
            {
                if (state == DialogState.Ok)
                {
                    if(string.IsNullOrEmpty(instance.playerInfo.guild_name)){
                        Notice.OnSwitchToView.Fire((int)UIViewID.Guild);
                    }else{
                        Notice.OnSwitchToView.Fire((int)UIViewID.Guild);
                        Notice.OnUpdateSubview.Fire((int)WelfareSub.ExchangeSub);
                    }
                }
            }, false);
        }
        return false;
    }

    public bool IsEnoughMaterial(int itemId, int num)
    {
        // If 3 are needed and the bag holds 2, an alert names the item from its config, or uses a
        // generic word when no config entry exists.
        if (num <= HasBagItemNum(itemId))
        {
            return true;
        }
        ConsumeItemConfig config = ConsumeItemConfig.ReadConfigItem(itemId);
        string name = "材料";
        if (config != null)
        {
            name  = config.ItemName;
        }
        Dialog.Alert("所需要的[00DD00]"+ name + "[-]数量不足!");
        return false;
    }


    /// <summary>
    /// This is a linear scan that returns the first entry with the id. It returns null when the
    /// list is null or nothing matches.
    /// </summary>
    public BagData GetBagItem(int itemId)
    {
        BagData getBag = null;
        if (playerBagInfo != null)
        {
            BagData bag = null;
            for (int i = 0, len = playerBagInfo.Count; i < len; i++)
            {
                bag = playerBagInfo[i];
                if (bag.itemid == itemId)
                {
                    getBag = bag;
                    break;
                }
            }
        }

        return getBag;
    }

    public int HasBagItemNum(int itemId)
    {
        BagData bag = GetBagItem(itemId);
        // A missing item counts as 0, so a check for 0 of any item passes.
        if (bag == null)
        {
            return 0;
        }

        return bag.num;
    }
}
