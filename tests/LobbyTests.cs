using System;
using System.IO;
using System.Net.Sockets;
using game_common;
using game_common.net_msg;
using GameServer;
using ProtoBuf.Net;
using SelvaVik.Client;
using UnityEngine;
using Xunit;

/// <summary>
/// The lobby jobs through the real classes: the main hub and name and portrait, the
/// stand-in server on loopback.
/// </summary>
[Collection("PlayerLoop")]
public class LobbyTests : GameTest
{
    [Fact]
    public void MainHubButtonsSwitchViewsAndTipsShowRedDots()
    {
        // a tip counted before the lobby is built shows once the hub is there
        Assert.NotNull(TIPLogicManager.instance);
        Notice.OnResponseTipCount.Fire(TipType.Arsenal, 1);
        PlayerLoop.CreatePlaceholder("GameUI", typeof(MainUILogicControl));
        GameObject main = PlayerLoop.CreatePlaceholder("Main", typeof(MainBorderLogicControl));
        PlayerLoop.Run(0.5f);

        Transform hub = main.transform.Find("Offset/MainDynamic(Clone)");
        Assert.NotNull(hub);
        Assert.NotNull(hub.GetComponent<MainDynamicLogic>());
        Assert.Equal(ViewManager.MAIN_VIEW, ViewManager.instance.ViewState);
        Assert.True(main.transform.Find("Offset").gameObject.activeSelf);

        Assert.True(hub.Find("MainTips/Arsenal").gameObject.activeSelf);
        Notice.OnResponseTipCount.Fire(TipType.Garage, 2);
        Assert.True(hub.Find("MainTips/Garage").gameObject.activeSelf);
        Notice.OnResponseTipCount.Fire(TipType.Garage, 0);
        Assert.False(hub.Find("MainTips/Garage").gameObject.activeSelf);

        UIEventListener.Get(hub.Find("ButtonFunc/Shop").gameObject).onClick(hub.Find("ButtonFunc/Shop").gameObject);
        PlayerLoop.Run(0.5f);
        Assert.Equal(ViewManager.SHOP_VIEW, ViewManager.instance.ViewState);
        Assert.False(main.transform.Find("Offset").gameObject.activeSelf);
    }

    [Fact]
    public void NameAndPortraitAreCheckedAndChargedByTheServer()
    {
        // Another player already holds a name.
        CreateOtherPlayer("other", "王大锤");

        PlayerData data = PlayerData.instance;
        LogIn("tester");
        // A new account is asked for its name in the lobby.
        Assert.True(ViewManager.NeedShowNameSelect);

        // Random names come from TextAssets/Name; filtered words are masked and then refused.
        NameSelector.instance.OnInit();
        string random = NameAndHeadUpdater.RandomName(1);
        Assert.True(NameAndHeadUpdater.IsNameValid(random), random);
        Assert.False(NameAndHeadUpdater.IsNameValid(NameSelector.instance.MatchFilter("系统大王")));

        uint price = uint.MaxValue;
        ZalveLor.instance.AddOrRemoveListener<MsgChangeNameNeedMoney>((m, t) => price = ((MsgChangeNameNeedMoney)m).money, true);
        uint lastResult = uint.MaxValue;
        ZalveLor.instance.AddOrRemoveListener<MsgChangeName>((m, t) => lastResult = ((MsgChangeName)m).result, true);

        // The first name is free; the taken one is refused.
        ZalveLor.instance.SendMsg(new MsgChangeNameNeedMoney());
        Assert.True(PlayerLoop.RunUntil(() => price != uint.MaxValue, 30f));
        Assert.Equal(0u, price);
        NameAndHeadUpdater.instance.ChangeName("王大锤");
        Assert.True(PlayerLoop.RunUntil(() => lastResult != uint.MaxValue, 30f));
        Assert.Equal((uint)ErrorCodes.NAME_TAKEN, lastResult);
        Assert.Equal("tester", data.playerInfo.name);

        lastResult = uint.MaxValue;
        NameAndHeadUpdater.instance.ChangeName("李铁军");
        Assert.True(PlayerLoop.RunUntil(() => lastResult != uint.MaxValue, 30f));
        Assert.Equal(0u, lastResult);
        Assert.Equal("李铁军", data.playerInfo.name);
        Assert.Equal(StandInServer.InitialPlayer.Gold, data.playerInfo.goldnum);

        // A rename then costs its price in diamonds.
        price = uint.MaxValue;
        ZalveLor.instance.SendMsg(new MsgChangeNameNeedMoney());
        Assert.True(PlayerLoop.RunUntil(() => price != uint.MaxValue, 30f));
        Assert.Equal(StandInServer.RenamePrice, price);
        lastResult = uint.MaxValue;
        NameAndHeadUpdater.instance.ChangeName("张雷");
        Assert.True(PlayerLoop.RunUntil(() => lastResult != uint.MaxValue && data.playerInfo.goldnum != StandInServer.InitialPlayer.Gold, 30f));
        Assert.Equal("张雷", data.playerInfo.name);
        Assert.Equal(StandInServer.InitialPlayer.Gold - StandInServer.RenamePrice, data.playerInfo.goldnum);

        // Portraits: a level-5 one is refused at level 1, a level-1 one is taken.
        uint headResult = uint.MaxValue;
        ZalveLor.instance.AddOrRemoveListener<MsgChangeHeadType>((m, t) => headResult = ((MsgChangeHeadType)m).result, true);
        NameAndHeadUpdater.instance.ChangeHeadType(3);
        Assert.True(PlayerLoop.RunUntil(() => headResult != uint.MaxValue, 30f));
        Assert.Equal((uint)ErrorCodes.INSUFFICIENT_ROLE_LEVEL, headResult);
        headResult = uint.MaxValue;
        NameAndHeadUpdater.instance.ChangeHeadType(2);
        Assert.True(PlayerLoop.RunUntil(() => headResult != uint.MaxValue, 30f));
        Assert.Equal(0u, headResult);
        Assert.Equal(2u, data.playerInfo.headtype);
    }

    [Fact]
    public void NewNameScrollsTheServersNoticeWhoseLinkOpensTheTopBarShowsTheNameAndReturns()
    {
        LogInToLobby("tester");
        PlayerLoop.CreatePlaceholder("GameUI", typeof(MainUILogicControl));
        GameObject info = PlayerLoop.CreatePlaceholder("Info", typeof(InfoBorderLogicControl));
        PlayerLoop.CreatePlaceholder("Popup", new Type[0]).tag = "Popup";
        PlayerLoop.Run(0.1f);

        // The first name is announced to the players in the game; the notice scrolls and then closes. The top bar shows the name.
        NameAndHeadUpdater.instance.ChangeName("李铁军");
        UILabel name = info.transform.Find("Offset/InfoDynamic(Clone)/Name").GetComponent<UILabel>();
        Assert.True(PlayerLoop.RunUntil(() => name.text == "李铁军", 30f), name.text);
        Func<GameObject> notice = () => GameObject.Find("NoticeOverall(Clone)");
        Assert.True(PlayerLoop.RunUntil(() => notice() != null && notice().activeInHierarchy, 30f), "no notice");
        Assert.Equal(string.Format(StandInServer.WelcomeNotice, "李铁军"), notice().transform.Find("Content").GetComponent<UILabel>().text);
        // a click on its link opens it
        string opened = null;
        Application.RegisterLogCallback((text, stack, type) => opened = text.StartsWith("Application.OpenURL") ? text : opened);
        UICamera.Notify(notice().transform.Find("Content").gameObject, "OnClick", null);
        Assert.Equal("Application.OpenURL: " + StandInServer.WelcomeLink, opened);

        PlayerLoop.Run(11f);
        Assert.False(notice() != null && notice().activeInHierarchy, "notice not closed");

        // The top bar's Return leads from a screen back to the main view.
        GameObject back = info.transform.Find("Offset/InfoDynamic(Clone)/Return").gameObject;
        Assert.False(back.activeSelf);
        Notice.OnSwitchToView.Fire(ViewManager.SETTING_VIEW);
        Assert.True(back.activeSelf);
        UIEventListener.Get(back).onClick(back);
        Assert.Equal(ViewManager.MAIN_VIEW, ViewManager.instance.ViewState);
        Assert.False(back.activeSelf);
    }
}
