using System.Linq;
using game_common.net_msg;
using GameServer;
using SelvaVik.Client;
using UnityEngine;
using Xunit;

/// <summary>
/// The small jobs (the award popup is tried with the mail claim in MailVipTests, a notice's link (UIURLTriger) with the
/// new name's notice in LobbyTests): the top bar's fuel (UIEnergyProgress) and the shop's tooltips, through the real classes.
/// </summary>
[Collection("PlayerLoop")]
public class SmallJobsTests : GameTest
{
    static GameObject Child(GameObject root, string name)
    {
        return root.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
    }

    [Fact]
    public void TopBarShowsTheFuelOutOfTheLevelsMostAndFollowsItsChange()
    {
        TestGame.ReadTables();
        LogInToLobby("tester");
        GameObject info = PlayerLoop.CreatePlaceholder("Info", typeof(InfoBorderLogicControl));
        UILabel fuel = Child(info, "Energy").transform.Find("Content").GetComponent<UILabel>();
        int most = PlayerLevel.ReadConfigItem(1).Energy;
        Assert.Equal("[ffa629]" + StandInServer.InitialPlayer.Energy + "[-]/[c4c1be]" + most + "[-]", fuel.text);

        // pouring fuel into the VIP exp takes it: the server's update redraws the gauge
        ZalveLor.instance.SendMsg(new MsgEnergyPourInto());
        int left = StandInServer.InitialPlayer.Energy - StandInServer.EnergyPerPour;
        Assert.True(PlayerLoop.RunUntil(() => fuel.text == "[ffa629]" + left + "[-]/[c4c1be]" + most + "[-]", 10f), fuel.text);
    }

    [Fact]
    public void HoldingTheMonthCardTileShowsItsTooltipAndReleasingClosesIt()
    {
        TestGame.ReadTables();
        LogInToLobby("tester");
        ShopInfo month = new ShopDataPool().GoldData.First(s => s.Month);
        GoldStoreConfig row = GoldStoreConfig.ReadConfigItem(month.Id + 1);
        month.Num = row.Gold;
        ShopItem tile = PlayerLoop.CreatePlaceholder("GoldItem", typeof(ShopItem)).GetComponent<ShopItem>();
        tile.Set(month);
        GameObject border = Child(tile.gameObject, "SlicedBorder");

        UIEventListener.Get(border).onPress(border, true);
        PlayerLoop.Run(0.7f);
        GameObject tip = GameObject.Find("ShopMonthToolTip(Clone)");
        Assert.True(tip != null && tip.activeInHierarchy, "no tooltip");
        Assert.Equal(string.Format(StringUtil.SHOP_MONTH, row.Gold), Child(tip, "Name").GetComponent<UILabel>().text);
        Assert.Equal(row.Money.ToString(), Child(tip, "Description1").GetComponent<UILabel>().text);

        UIEventListener.Get(border).onPress(border, false);
        PlayerLoop.Run(0.7f);
        Assert.False(TooltipLogicControl.instance.IsShowTip);
    }
}
