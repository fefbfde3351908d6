using System.Linq;
using game_common;
using game_common.net_msg;
using GameServer;
using SelvaVik.Client;
using UnityEngine;
using Xunit;

/// <summary>
/// Mail (the top bar's mailbox, its claim shown in the award popup, Dialog.ShowCommonAward) and VIP
/// (VIPBorderLogicControl with VIPDynamicLogic) through the real classes, the stand-in server on loopback;
/// red packets are taken from the chat (SocialTests).
/// </summary>
[Collection("PlayerLoop")]
public class MailVipTests : GameTest
{
    static GameObject Child(GameObject root, string name)
    {
        return root.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
    }

    /// <summary>What a tap does: the listener's and the button's delegates.</summary>
    static void Click(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener != null && listener.onClick != null) listener.onClick(go);
        UIButton button = go.GetComponent<UIButton>();
        if (button != null) EventDelegate.Execute(button.onClick);
        PlayerLoop.Run(0.2f);
    }

    [Fact]
    public void WelcomeMailRewardIsClaimedOnce()
    {
        LogInToLobby("tester");
        GameObject info = PlayerLoop.CreatePlaceholder("Info", typeof(InfoBorderLogicControl));
        Assert.True(PlayerLoop.RunUntil(() => Child(info, "MailNum").GetComponent<UILabel>().text == "1", 10f), "no mail count");

        Click(Child(info, "Mail"));
        MailContentItem row = Object.FindObjectOfType<MailContentItem>();
        Assert.Equal("MailItem0_1", row.name);
        Assert.Equal(StandInServer.MailContent.WelcomeLabel, Child(row.gameObject, "Header").GetComponent<UILabel>().text);
        // The mail was sent at the login, and its time is shown in local time.
        System.DateTime sent = System.DateTime.Parse(Child(row.gameObject, "TextTime").GetComponent<UILabel>().text);
        Assert.True(System.Math.Abs((sent - System.DateTime.Now).TotalMinutes) < 5, "mail time " + sent);
        int held = PlayerData.instance.HasBagItemNum(StandInServer.MailContent.WelcomeItemId);
        Click(Child(row.gameObject, "Recieve"));
        Assert.True(PlayerLoop.RunUntil(() => row.name == "MailItem1_1", 10f), "not claimed");
        held += StandInServer.MailContent.WelcomeItemNum;
        Assert.True(PlayerLoop.RunUntil(() => PlayerData.instance.HasBagItemNum(StandInServer.MailContent.WelcomeItemId) == held, 10f), "not in the bag");
        Assert.False(Child(info, "Mail").activeSelf);

        // The award popup shows the attachment, then hides.
        CommonAward award = null;
        Assert.True(PlayerLoop.RunUntil(() => (award = Object.FindObjectOfType<CommonAward>()) != null, 10f), "no award popup");
        Assert.True(PlayerLoop.RunUntil(() => !award.gameObject.activeSelf, 5f), "popup not hidden");
        Assert.Equal("+" + StandInServer.MailContent.WelcomeItemNum, Child(award.gameObject, "ItemNum").GetComponent<UILabel>().text);
        TestGame.ReadTables();
        string icon = ConsumeItemConfig.ReadConfigItem(StandInServer.MailContent.WelcomeItemId).ItemIcon;
        Assert.Equal("Icon/" + icon, Child(award.gameObject, "ItemIcon").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void PouredEnergyMakesAVipWhoBuysEachGiftOnceWithDiamonds()
    {
        // The tables that ConfigManager loads from the config bundle at start.
        TestGame.ReadTables();
        LogInToLobby("tester");
        PlayerLoop.CreatePlaceholder("GameUI", typeof(MainUILogicControl));
        GameObject vip = PlayerLoop.CreatePlaceholder("VIP", typeof(VIPBorderLogicControl));
        PlayerLoop.Run(0.1f);
        Notice.OnSwitchToView.Fire(ViewManager.C_VIEW_1);
        Assert.True(PlayerLoop.RunUntil(() => Child(vip, "Level").GetComponent<UILabel>().text == "VIP0", 10f), "VIP screen not shown");
        uint buyResult = uint.MaxValue;
        ZalveLor.instance.AddOrRemoveListener<MsgBuyVipGift>((m, t) => buyResult = ((MsgBuyVipGift)m).result, true);
        MsgBecomeVipNotice notice = null;
        ZalveLor.instance.AddOrRemoveListener<MsgBecomeVipNotice>((m, t) => notice = (MsgBecomeVipNotice)m, true);
        PlayerInfo me = PlayerData.instance.playerInfo;

        // The VIP-1 gift needs VIP 1; one pour of energy makes the player VIP 1, told to all.
        Click(Child(vip, "Gift1").transform.Find("Buy").gameObject);
        Assert.True(PlayerLoop.RunUntil(() => buyResult == (uint)ErrorCodes.VIP_LEVEL_TOO_LOW, 10f));
        Click(Child(vip, "ButtonPour"));
        Assert.True(PlayerLoop.RunUntil(() => notice != null && Child(vip, "Level").GetComponent<UILabel>().text == "VIP1", 10f));
        Assert.Equal(1u, notice.viplevel);
        Assert.Equal(StandInServer.InitialPlayer.Energy - StandInServer.EnergyPerPour, PlayerData.instance.playerInfo.energy);

        // Bought once for its price: the gift shows it bought.
        buyResult = uint.MaxValue;
        Click(Child(vip, "Gift1").transform.Find("Buy").gameObject);
        Assert.True(PlayerLoop.RunUntil(() => buyResult == 0 && PlayerData.instance.playerInfo.goldnum == 400, 10f));
        Assert.True(Child(vip, "Gift1").transform.Find("Bought").gameObject.activeSelf);

        // VIP 2 after two more pours; its 600-diamond gift is refused with 400 diamonds.
        Click(Child(vip, "ButtonPour"));
        Click(Child(vip, "ButtonPour"));
        Assert.True(PlayerLoop.RunUntil(() => PlayerData.instance.playerInfo.viplevel == 2, 10f));
        Click(Child(vip, "Gift2").transform.Find("Buy").gameObject);
        Assert.True(PlayerLoop.RunUntil(() => buyResult == (uint)ErrorCodes.NOT_ENOUGH_DIAMOND, 10f));
        Assert.Equal(400u, PlayerData.instance.playerInfo.goldnum);
        Assert.Equal("30/60", Child(vip, "Exp").GetComponent<UILabel>().text);
        Assert.Contains("BurnEnergyTimes 1", Child(vip, "Times").GetComponent<UILabel>().text);
    }
}
