using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The shop and the bag through the real screens, as the player taps them, with the stand-in
/// server on loopback charging and giving by the config tables.
/// </summary>
[Collection("PlayerLoop")]
public class ShopBagTests : GameTest
{
    /// <summary>The active object whose path from its root ends so.</summary>
    static GameObject Find(string path)
    {
        foreach (Transform t in PlayerLoop.RootObjects.SelectMany(r => r.GetComponentsInChildren<Transform>(false)))
        {
            string full = t.name;
            for (Transform p = t.parent; p != null; p = p.parent) full = p.name + "/" + full;
            if (full == path || full.EndsWith("/" + path)) return t.gameObject;
        }
        return null;
    }

    static void Click(string path)
    {
        GameObject go = Find(path);
        Assert.True(go != null, "no " + path);
        UICamera.Notify(go, "OnClick", null);
        PlayerLoop.Run(0.5f);
    }

    static string Text(string path)
    {
        GameObject go = Find(path);
        return go != null && go.GetComponent<UILabel>() != null ? go.GetComponent<UILabel>().text : null;
    }

    void OpenLobby(string account)
    {
        TestGame.ReadTables();
        LogInToLobby(account);
        PlayerLoop.CreatePlaceholder("GameUI", typeof(MainUILogicControl));
        PlayerLoop.CreatePlaceholder("Shop", typeof(ShopBorderLogicControl));
        PlayerLoop.CreatePlaceholder("Bagpack", typeof(BagpackBorderLogicControl));
        PlayerLoop.Run(0.5f);
    }

    [Fact]
    public void ShopExchangesDiamondsForCoinsByTheTableAndShortagesOpenTheShop()
    {
        OpenLobby("buyer");
        Notice.OnSwitchToView.Fire(ViewManager.SHOP_VIEW);
        PlayerLoop.Run(1f);
        StoreConfig row = StoreConfig.ReadConfigItem(3);
        Assert.Equal("x" + row.Reward, Text("CoinView/CoinItem3/ReNum"));

        // 300 diamonds for 40000 coins, confirmed.
        Click("CoinItem3/RewardButton");
        Click("DialogMessage(Clone)/mButtonOk");
        Assert.True(PlayerLoop.RunUntil(() => PlayerData.instance.playerInfo.goldnum != StandInServer.InitialPlayer.Gold, 30f));
        PlayerLoop.Run(0.5f);
        Assert.Equal(StandInServer.InitialPlayer.Gold - (uint)row.Money, PlayerData.instance.playerInfo.goldnum);
        Assert.Equal(StandInServer.InitialPlayer.Coin + (uint)row.Reward, PlayerData.instance.playerInfo.coinnum);

        // Too few diamonds left: the prompt, nothing sent; its OK opens the diamond tab.
        Click("CoinItem3/RewardButton");
        Assert.Equal(row.Money.ToString(), Text("ShopCoinNotice(Clone)/Need/Label"));
        Click("ShopCoinNotice(Clone)/mButtonOk");
        Assert.True(Find("Tabs/TabGold").GetComponent<UIToggle>().value);
        Assert.NotNull(Find("GoldView/GoldItem1"));

        // Buying diamonds goes to the payment stand-in, which leaves it unpaid.
        uint gold = PlayerData.instance.playerInfo.goldnum;
        Click("GoldItem1/RewardButton");
        PlayerLoop.Run(3f);
        Assert.Equal(gold, PlayerData.instance.playerInfo.goldnum);
    }

    [Fact]
    public void BagSellsCombinesAndUsesItemsByTheTables()
    {
        OpenLobby("holder");
        Notice.OnSwitchToView.Fire(ViewManager.BAGPACK_VIEW);
        PlayerLoop.Run(1f);
        Assert.Equal(StandInServer.InitialBag[0, 1].ToString(), Text("BagTable/Item1001/ItemNum"));
        uint coin = PlayerData.instance.playerInfo.coinnum;

        // Sell 2 steel at its table price.
        Click("BagTable/Item1001");
        Assert.Equal("钢材", Text("Info/ItemName"));
        Click("ButtonSell");
        Find("DialogSell(Clone)/InputNum").GetComponent<UIInput>().value = "2";
        Click("DialogSell(Clone)/ButtonSell");
        Assert.True(PlayerLoop.RunUntil(() => PlayerData.instance.HasBagItemNum(1001) == 10, 30f));
        PlayerLoop.Run(0.5f);
        coin += 2 * (uint)ConsumeItemConfig.ReadConfigItem(1001).Coin;
        Assert.Equal(coin, PlayerData.instance.playerInfo.coinnum);
        Assert.Equal("10", Text("BagTable/Item1001/ItemNum"));

        // Combine: 2 alloys from 10 steel and their coins.
        ConstituteConfig recipe = ConstituteConfig.ReadConfigItem(1001);
        Click("ButtonMix");
        Click("DialogMix(Clone)/ItemAdd");
        Click("DialogMix(Clone)/ButtonMix");
        Assert.True(PlayerLoop.RunUntil(() => PlayerData.instance.HasBagItemNum(recipe.AimItem) == 2, 30f));
        PlayerLoop.Run(0.5f);
        Assert.Equal(0, PlayerData.instance.HasBagItemNum(1001));
        coin -= 2 * (uint)recipe.Coin;
        Assert.Equal(coin, PlayerData.instance.playerInfo.coinnum);

        // Use a coin box: its EffectNum in coins.
        Click("BagTable/Item2001");
        Click("ButtonUse");
        Assert.True(PlayerLoop.RunUntil(() => PlayerData.instance.HasBagItemNum(2001) == 1, 30f));
        PlayerLoop.Run(0.5f);
        Assert.Equal(coin + (uint)ConsumeItemConfig.ReadConfigItem(2001).EffectNum, PlayerData.instance.playerInfo.coinnum);

        // Tapping the chosen item again shows its tooltip.
        Click("BagTable/Item2001");
        Assert.Equal("军费箱", Text("ToolTip(Clone)/Name"));
        // a tap again while it is open fills the same tooltip, adding none
        Click("BagTable/Item2001");
        Assert.Single(Find("ToolTip(Clone)").GetComponents<BagpackTooltip>());
    }
}
