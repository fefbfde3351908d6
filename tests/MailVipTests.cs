using System.Linq;
using System.Net.Sockets;
using game_common;
using game_common.net_msg;
using GameServer;
using ProtoBuf.Net;
using SelvaVik.Client;
using UnityEngine;
using Xunit;

/// <summary>
/// Mail (J22: the top bar's mailbox), VIP (J23: VIPBorderLogicControl with VIPDynamicLogic) and red
/// packets (J24: RedBreadUpdater/RedBreadManager) through the real classes, the stand-in server on loopback.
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

    /// <summary>The next message of that type on a raw client's stream.</summary>
    static T Read<T>(NetworkStream stream, MsgFactory factory) where T : Msg
    {
        for (Msg msg = Connector.ReadMsg(stream, factory); ; msg = Connector.ReadMsg(stream, factory))
        {
            if (msg is T) return (T)msg;
        }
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
        int held = PlayerData.instance.HasBagItemNum(StandInServer.MailContent.WelcomeItemId);
        Click(Child(row.gameObject, "Recieve"));
        Assert.True(PlayerLoop.RunUntil(() => row.name == "MailItem1_1", 10f), "not claimed");
        held += StandInServer.MailContent.WelcomeItemNum;
        Assert.True(PlayerLoop.RunUntil(() => PlayerData.instance.HasBagItemNum(StandInServer.MailContent.WelcomeItemId) == held, 10f), "not in the bag");
        Assert.False(Child(info, "Mail").activeSelf);

        // A second claim of the same mail gives nothing.
        StandInServer.Player player = m_server.PlayerById(PlayerData.instance.playerId);
        bool answered = false;
        ZalveLor.instance.AddOrRemoveListener<MsgMailInfo>((m, t) => answered = true, true);
        ZalveLor.instance.SendMsg(new MsgGetMailReward() { id = player.mails[0].id });
        Assert.True(PlayerLoop.RunUntil(() => answered, 10f));
        PlayerLoop.Run(0.5f);
        Assert.Equal(held, PlayerData.instance.HasBagItemNum(StandInServer.MailContent.WelcomeItemId));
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

        // Bought once for its price; a second buy is refused.
        buyResult = uint.MaxValue;
        Click(Child(vip, "Gift1").transform.Find("Buy").gameObject);
        Assert.True(PlayerLoop.RunUntil(() => buyResult == 0 && PlayerData.instance.playerInfo.goldnum == 400, 10f));
        Assert.True(Child(vip, "Gift1").transform.Find("Bought").gameObject.activeSelf);
        ZalveLor.instance.SendMsg(new MsgBuyVipGift() { id = 1 });
        Assert.True(PlayerLoop.RunUntil(() => buyResult == (uint)ErrorCodes.VIP_GIFT_BOUGHT, 10f));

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

    [Fact]
    public void RedPacketShareIsTakenOnceByAnotherPlayer()
    {
        // The sender, another client: VIP after one pour, sends a packet and has fewer diamonds.
        MsgFactory factory = new MsgFactory();
        SelvaVik.Common.OzFactoryRegistor.Register(factory);
        using TcpClient login = new TcpClient("127.0.0.1", m_server.LoginPort);
        NetworkStream stream = login.GetStream();
        stream.ReadTimeout = 5000;
        Connector.WriteFrame(stream, new MsgRequestLogin() { suid = "rich" });
        MsgResponseLogin account = Read<MsgResponseLogin>(stream, factory);
        Connector.WriteFrame(stream, new MsgRequestCreatePlayer() { name = "rich" });
        Read<MsgResponseCreatePlayer>(stream, factory);
        using TcpClient scene = new TcpClient("127.0.0.1", m_server.ScenePort);
        stream = scene.GetStream();
        stream.ReadTimeout = 5000;
        Connector.WriteFrame(stream, new MsgSceneLogin() { playerid = account.playerid, verifycode = account.verifycode });
        Read<MsgMapURL>(stream, factory);
        Connector.WriteFrame(stream, new MsgEnergyPourInto());
        Assert.Equal(0u, Read<MsgEnergyPourInto>(stream, factory).result);
        Connector.WriteFrame(stream, new MsgSendRedBread());
        Assert.Equal(0u, Read<MsgSendRedBread>(stream, factory).result);
        Assert.Equal(StandInServer.InitialPlayer.Gold - StandInServer.RedBreadGold, Read<MsgUpdatePlayer>(stream, factory).playerinfo.goldnum);

        // The taker gets one share; the sender hears who took it.
        LogIn("taker");
        uint share = StandInServer.RedBreadGold / StandInServer.RedBreadShares;
        RedBreadUpdater.instance.RecvRedBread((int)account.playerid);
        Assert.True(PlayerLoop.RunUntil(() => RedBreadManager.instance.RecvNum == 1 && PlayerData.instance.playerInfo.goldnum == StandInServer.InitialPlayer.Gold + share, 10f), "no share");
        MsgSendRedBreadRecved taken = Read<MsgSendRedBreadRecved>(stream, factory);
        Assert.Equal(PlayerData.instance.playerId, taken.data.playerid);
        Assert.Equal(share, taken.data.gold);

        // A second take from the same packet is refused.
        uint result = uint.MaxValue;
        ZalveLor.instance.AddOrRemoveListener<MsgRecvRedBread>((m, t) => result = ((MsgRecvRedBread)m).result, true);
        RedBreadUpdater.instance.RecvRedBread((int)account.playerid);
        Assert.True(PlayerLoop.RunUntil(() => result != uint.MaxValue, 10f));
        Assert.Equal((uint)ErrorCodes.RED_BREAD_TAKEN, result);
        Assert.Equal(1, RedBreadManager.instance.RecvNum);
        Assert.Equal(StandInServer.InitialPlayer.Gold + share, PlayerData.instance.playerInfo.goldnum);
    }
}
