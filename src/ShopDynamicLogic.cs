/*
 * Runs the shop screen. Every enable fills the coin and diamond tiles from a ShopDataPool through
 * two ShopControl instances, shows the remembered tab, refreshes the VIP header and asks the
 * server for the store state and the month card. Tab toggles and OnSelectTabIndex both end in
 * ShowTab, which switches the views and rebuilds the material or ammunition list from the store
 * tables. A purchase is confirmed in a dialog and then sent, and its reply closes the waiting
 * dialog. A MsgUpdateBuyLimitTime refills the bought counts and rebuilds the list, and a gold lock
 * hides the diamond tab. Listeners added in Awake are removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using SelvaVik.Client;
using game_common;
using game_common.net_msg;

/// <summary>
/// The shop (view 10), added by name by ShopBorderLogicControl to the CommonUI/ShopPanelDynamic prefab
/// and called by it through reflection (OnSelectTabIndex and the store replies). Its widgets are the
/// ShopBindingParams on the prefab root: ToggleTabs 1 coins for diamonds (StoreConfig), 2 diamonds for
/// money (GoldStoreConfig, paid through PlayerData.Pay), 3 materials (StoreMaterialConfig), 4 ammunition
/// (StoreAmmoConfig); ShopViews the coin view, the diamond view and the list of tabs 3 and 4 (the
/// ShopDetalBindingParams, one prefabItem copy per table row); the VIP header shows the recharge
/// progress from VipLevel.
/// </summary>
public class ShopDynamicLogic : MonoBehaviour
{
    /// <summary>
    /// Tabs are 1-based: toggle i selects tab i + 1, and ShowTab shows views[tab - 1], capped at
    /// the last view.
    /// </summary>
    const int TAB_COIN = 1;
    const int TAB_GOLD = 2;
    const int TAB_MATERIAL = 3;
    const int TAB_AMMO = 4;
    // MoneyType of the store tables, as CommonAwardType.
    const int MONEY_GOLD = CommonAwardType.Gold;

    ShopBindingParams mBinding;
    ShopDetalBindingParams mDetail;
    ShopDataPool mPool = new ShopDataPool();
    ShopControl mCoinControl;
    ShopControl mGoldControl;
    int mTab = TAB_COIN;
    /// <summary>
    /// Set by OnResponseGoldLock; while it is true, ShowTab turns a request for the diamond tab
    /// into the coin tab.
    /// </summary>
    bool mGoldLocked;
    /// <summary>
    /// Counts from the last MsgUpdateBuyLimitTime, with the ammunition rows first and then the
    /// materials. Until that message arrives the list is empty and every Bought label is blank.
    /// </summary>
    readonly List<int> mBuyTimes = new List<int>();

    /// <summary>
    /// Null when there is no binding, no field of that name, or a field of another type, so every
    /// caller checks the result.
    /// </summary>
    T Field<T>(string name) where T : class
    {
        return mBinding != null ? mBinding.GetFieldByName(name) as T : null;
    }

    void Awake()
    {
        mBinding = GetComponent<ShopBindingParams>();
        // Passing true also finds the detail binding under views that are inactive at Awake.
        ShopDetalBindingParams[] details = GetComponentsInChildren<ShopDetalBindingParams>(true);
        mDetail = details.Length > 0 ? details[0] : null;
        // Falls back to an empty array so ShopControl never gets null.
        mCoinControl = new ShopControl(Field<ShopItem[]>("CoinItems") ?? new ShopItem[0]);
        mGoldControl = new ShopControl(Field<ShopItem[]>("GoldItems") ?? new ShopItem[0]);
        foreach (ShopItem item in Items())
        {
            ShopItem tile = item;
            // A click goes to the tile's RewardButton child when it has one, else to the tile
            // itself.
            Transform button = tile.transform.Find("RewardButton");
            UIEventListener.Get(button != null ? button.gameObject : tile.gameObject).onClick = go => tile.GetReward();
        }
        UIToggle[] tabs = Field<UIToggle[]>("ToggleTabs") ?? new UIToggle[0];
        for (int i = 0; i < tabs.Length; i++)
        {
            int tab = i + 1;
            UIToggle toggle = tabs[i];
            // onChange also fires when a toggle turns off; only the toggle turning on calls
            // ShowTab, so a switch shows the new tab once.
            EventDelegate.Add(toggle.onChange, () =>
            {
                if (toggle.value) ShowTab(tab);
            });
        }
        UIButton vip = Field<UIButton>("ButtonVip");
        if (vip != null)
        {
            UIEventListener.Get(vip.gameObject).onClick = go => Notice.OnShowVIPView.Fire(true);
        }

        // The three buy replies share one handler, and each registration here is matched by a
        // removal in OnDestroy.
        ZalveLor net = ZalveLor.instance;
        net.AddMessageListener<MsgExchangeCoin>(OnResponseBuy);
        net.AddMessageListener<MsgBuyAmmoInStore>(OnResponseBuy);
        net.AddMessageListener<MsgBuyMaterialInStore>(OnResponseBuy);
        net.AddMessageListener<MsgUpdateBuyLimitTime>(OnResponseBuyLimitTime);
        Notice.OnPlayerInfoUpdate.Listen(OnPlayerInfoUpdate);
    }

    void OnDestroy()
    {
        ZalveLor net = ZalveLor.instance;
        net.RemoveMessageListener<MsgExchangeCoin>(OnResponseBuy);
        net.RemoveMessageListener<MsgBuyAmmoInStore>(OnResponseBuy);
        net.RemoveMessageListener<MsgBuyMaterialInStore>(OnResponseBuy);
        net.RemoveMessageListener<MsgUpdateBuyLimitTime>(OnResponseBuyLimitTime);
        Notice.OnPlayerInfoUpdate.Release(OnPlayerInfoUpdate);
    }

    /// <summary>Every show: the tiles from the tables, then the store state and the month card from the server.</summary>
    void OnEnable()
    {
        // The tiles are filled from the pool's current data first, so the screen is complete
        // before the server answers. The replies then re-set the diamond tiles through
        // OnResponseStoreInfo and OnResponseMonthCardState.
        mCoinControl.Set(mPool.CoinData);
        mGoldControl.Set(mPool.GoldData);
        ShowTab(mTab);
        UpdateVip();
        mCoinControl.RequestStoreInfo();
        mCoinControl.RequestMonthCardState();
    }

    /// <summary>
    /// Yields lazily; a missing array or a null entry is skipped.
    /// </summary>
    IEnumerable<ShopItem> Items()
    {
        foreach (string name in new[] { "CoinItems", "GoldItems" })
        {
            ShopItem[] items = Field<ShopItem[]>(name);
            if (items == null) continue;
            foreach (ShopItem item in items)
            {
                if (item != null) yield return item;
            }
        }
    }

    /// <summary>Tab 1 coins, 2 diamonds, 3 materials, 4 ammunition.</summary>
    public void OnSelectTabIndex(int index)
    {
        UIToggle[] tabs = Field<UIToggle[]>("ToggleTabs");
        if (tabs != null && index >= 1 && index <= tabs.Length)
        {
            // Turning the toggle on fires its onChange and so ShowTab. The explicit ShowTab below
            // still runs for an index outside the toggles or a toggle that was already on.
            tabs[index - 1].value = true;
        }
        ShowTab(index);
    }

    void ShowTab(int tab)
    {
        // The redirect does not move the toggles, so the diamond toggle can stay on while the coin
        // view shows.
        if (tab == TAB_GOLD && mGoldLocked)
        {
            tab = TAB_COIN;
        }
        mTab = tab;
        // With three views, tab 4 gives Min(4, 3) - 1 = 2, the same view as tab 3, and tab 0 gives
        // -1, which hides all views.
        GameObject[] views = Field<GameObject[]>("ShopViews") ?? new GameObject[0];
        for (int i = 0; i < views.Length; i++)
        {
            // the third view is the list of both tab 3 and tab 4
            NGUITools.SetActive(views[i], i == Mathf.Min(tab, views.Length) - 1);
        }
        UILabel text = Field<UILabel>("Descrption");
        if (text != null)
        {
            text.text = tab == TAB_COIN ? "用钻石兑换军费" : tab == TAB_GOLD ? "充值获得钻石" : tab == TAB_MATERIAL ? "购买强化材料" : "购买弹药";
        }
        // The list is rebuilt on every show of these tabs, so prices and bought counts are
        // current.
        if (tab == TAB_MATERIAL || tab == TAB_AMMO)
        {
            BuildDetail(tab);
        }
    }

    /// <summary>One prefabItem copy per row of the tab's table: name, count, price, best-seller mark, times bought and its buy button.</summary>
    void BuildDetail(int tab)
    {
        if (mDetail == null) return;
        GameObject prefab = mDetail.GetFieldByName("prefabItem") as GameObject;
        GameObject parent = mDetail.GetFieldByName("mParent") as GameObject;
        if (prefab == null || parent == null) return;
        // Iterates backwards because each removal changes the child indexes.
        for (int i = parent.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(parent.transform.GetChild(i).gameObject);
        }
        int materials = StoreMaterialConfig.Size;
        int rows = tab == TAB_MATERIAL ? materials : StoreAmmoConfig.Size;
        // Rows use the 1-based table ids i + 1; a missing id is skipped, but timesIndex still
        // counts by i.
        for (int i = 0; i < rows; i++)
        {
            string name;
            int money, moneyType, num, hot, type;
            if (tab == TAB_MATERIAL)
            {
                StoreMaterialConfig c = StoreMaterialConfig.ReadConfigItem(i + 1);
                if (c == null) continue;
                type = c.Type; name = c.Name; money = c.Money; moneyType = c.MoneyType; num = c.ItemNum; hot = c.Hot;
            }
            else
            {
                StoreAmmoConfig c = StoreAmmoConfig.ReadConfigItem(i + 1);
                if (c == null) continue;
                type = c.Type; name = c.Name; money = c.Money; moneyType = c.MoneyType; num = c.ItemNum; hot = c.Hot;
            }
            GameObject item = NGUITools.AddChild(parent, prefab);
            item.name = "Item" + type;
            NGUITools.SetActive(item, true);
            SetText(item, "Name", name);
            SetText(item, "Num", "x" + num);
            SetText(item, "Cost", money + (moneyType == MONEY_GOLD ? "钻石" : "军费"));
            // MsgUpdateBuyLimitTime lists the ammunition rows first, then the materials
            int timesIndex = tab == TAB_AMMO ? i : StoreAmmoConfig.Size + i;
            SetText(item, "Bought", timesIndex < mBuyTimes.Count ? "已购买" + mBuyTimes[timesIndex] + "次" : "");
            Transform mark = item.transform.Find("Hot");
            if (mark != null) NGUITools.SetActive(mark.gameObject, hot == 1);
            Transform button = item.transform.Find("ButtonBuy");
            // Copies of the row's values, so each button's handler keeps its own row.
            int buyType = type, price = money, priceType = moneyType, count = num, buyTab = tab;
            string buyName = name;
            UIEventListener.Get(button != null ? button.gameObject : item).onClick = go => Buy(buyTab, buyType, buyName, count, price, priceType);
        }
        UITable table = mDetail.GetFieldByName("mTable") as UITable;
        if (table != null) table.repositionNow = true;
    }

    static void SetText(GameObject item, string path, string text)
    {
        Transform t = item.transform.Find(path);
        UILabel label = t != null ? t.GetComponent<UILabel>() : null;
        if (label != null) label.text = text;
    }

    /// <summary>A shortage opens the shortage prompt; otherwise the player confirms and the purchase is sent.</summary>
    void Buy(int tab, int type, string name, int num, int price, int moneyType)
    {
        bool enough = moneyType == MONEY_GOLD ? PlayerData.instance.IsEnoughGold(price) : PlayerData.instance.IsEnoughCoin(price);
        // When the player is short, Buy ends here without showing this dialog.
        if (!enough) return;
        AudioManager.instance.Play("checkboxf", false);
        Dialog.ShowMessage(string.Format("确定花费[00ff00]{0}[-]{1}购买[00ff00]{2}[-]{3}?", price, moneyType == MONEY_GOLD ? "钻石" : "军费", num, name),
            "系统提示", state =>
            {
                // Only Ok sends the purchase. The waiting dialog lasts at most 10 seconds and is
                // closed by OnResponseBuy.
                if (state != DialogState.Ok) return;
                if (tab == TAB_MATERIAL)
                    ZalveLor.instance.SendMsg(new MsgBuyMaterialInStore() { type = type });
                else
                    ZalveLor.instance.SendMsg(new MsgBuyAmmoInStore() { type = type });
                Dialog.ShowWaiting(string.Empty, 10f);
            }, "确定", "取消");
    }

    void OnResponseBuy(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target)
    {
        Dialog.CloseWaiting();
        // Any message that is neither of the first two types is cast as MsgBuyMaterialInStore, the
        // third type registered for this handler.
        int ret = msg is MsgExchangeCoin ? ((MsgExchangeCoin)msg).ret
            : msg is MsgBuyAmmoInStore ? ((MsgBuyAmmoInStore)msg).ret : ((MsgBuyMaterialInStore)msg).ret;
        if (ret == (int)ErrorCodes.NO_ERROR)
        {
            Dialog.Alert(msg is MsgExchangeCoin ? "兑换成功" : "购买成功");
        }
        else
        {
            // Any nonzero ret is passed on as a uint server error code.
            Dialog.AlertServerErrorCode((uint)ret);
        }
    }

    void OnResponseBuyLimitTime(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target)
    {
        // The whole list is replaced. The list is rebuilt only while a list tab is shown;
        // otherwise the next ShowTab of a list tab uses the new counts.
        mBuyTimes.Clear();
        mBuyTimes.AddRange(((MsgUpdateBuyLimitTime)msg).times);
        if (mTab == TAB_MATERIAL || mTab == TAB_AMMO)
        {
            BuildDetail(mTab);
        }
    }

    /// <summary>The diamond amounts already bought lose their first-purchase bonus.</summary>
    public void OnResponseStoreInfo(List<uint> golds)
    {
        // The pool is updated first, then the diamond tiles are set again from its data.
        mPool.UpdateGoldStoreInfo(golds);
        mGoldControl.Set(mPool.GoldData);
    }

    public void OnResponseMonthCardState(MsgMonthCardState response)
    {
        mPool.UpdateGoldStoreInfo(response);
        mGoldControl.Set(mPool.GoldData);
    }

    /// <summary>A locked state (not 0) takes the diamond tab away.</summary>
    public void OnResponseGoldLock(int state)
    {
        // Any nonzero state locks. The hidden toggle is index TAB_GOLD - 1, the second one.
        mGoldLocked = state != 0;
        UIToggle[] tabs = Field<UIToggle[]>("ToggleTabs");
        if (tabs != null && tabs.Length >= TAB_GOLD)
        {
            NGUITools.SetActive(tabs[TAB_GOLD - 1].gameObject, !mGoldLocked);
        }
        if (mGoldLocked && mTab == TAB_GOLD)
        {
            // Goes through OnSelectTabIndex so the coin toggle is turned on as well as its view
            // shown.
            OnSelectTabIndex(TAB_COIN);
        }
    }

    void OnPlayerInfoUpdate(PlayerInfo info)
    {
        UpdateVip();
    }

    /// <summary>The VIP header: this level and the next, the recharge total, the recharge still needed and the progress within the level.</summary>
    void UpdateVip()
    {
        PlayerInfo info = PlayerData.instance.playerInfo;
        if (info == null) return;
        // Example: a level needing 100 total with LevelExp 200, exp 150 and a next level at 300
        // give inLevel 50, a remaining need of 150, a bar of 0.25 and the text "50/200".
        int level = (int)info.viplevel;
        int exp = (int)info.vipexp;
        VipLevel current = VipLevel.ReadConfigItem(level);
        VipLevel next = VipLevel.ReadConfigItem(level + 1);
        UISprite prev = Field<UISprite>("VipPrev");
        if (prev != null) prev.spriteName = "VIP" + level;
        UISprite nextSprite = Field<UISprite>("VipNext");
        // At the top level there is no next config, so the next sprite repeats the current level
        // and the remaining need reads "0".
        if (nextSprite != null) nextSprite.spriteName = "VIP" + (next != null ? level + 1 : level);
        UILabel total = Field<UILabel>("TotalRecharge");
        if (total != null) total.text = exp.ToString();
        int inLevel = current != null ? exp - current.TotalExp : exp;
        int levelExp = current != null ? current.LevelExp : 0;
        UILabel need = Field<UILabel>("RechargeNum");
        if (need != null) need.text = next != null ? (next.TotalExp - exp).ToString() : "0";
        UIProgressBar bar = Field<UIProgressBar>("ProgressExp");
        // When the level has no config, levelExp is 0 and the bar shows full rather than dividing
        // by zero.
        if (bar != null) bar.value = levelExp > 0 ? (float)inLevel / levelExp : 1f;
        UILabel value = Field<UILabel>("ProgressValue");
        if (value != null) value.text = inLevel + "/" + levelExp;
    }
}
