/*
 * Both tests connect GameSceneManager to the area server on loopback and step the player loop
 * until replies arrive. The first test selects an area and logs in through the login and scene
 * servers, then checks the player data the server filled in and the area remembered in
 * PlayerPrefs. The second test shows the area server's login notice, ticks its remember toggle and
 * checks that the next connection stays silent.
 */
using System;
using System.IO;
using game_common.net_msg;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The login through the real GameSceneManager (GameSceneManagerImpl) and ZalveLor against the
/// stand-in server on loopback, stepping the engine's player loop.
/// </summary>
[Collection("PlayerLoop")]
public class LoginTests : GameTest
{
    [Fact]
    public void NewAccountLogsInThroughAreaLoginAndSceneServers()
    {
        // The login parameters must be set before the manager starts connecting.
        PlayerData.instance.loginParam = new LoginParam() { suid = "tester", username = "tester", timestamp = "1" };
        GameSceneManager manager = GameSceneManager.instance;
        Assert.Equal("GameSceneManagerImpl", manager.GetType().Name);
        manager.OnInit();

        bool? areaResult = null;
        uint areaCount = 0;
        // The callback reports success and the number of areas received.
        manager.ConnectAreaServer("127.0.0.1", m_server.AreaPort, (result, count) => { areaResult = result; areaCount = count; });
        Assert.True(PlayerLoop.RunUntil(() => areaResult != null, 60f), "no area info");
        Assert.True(areaResult.Value);
        Assert.Equal((uint)m_server.areas.Count, areaCount);
        // Receiving areas does not pick one.
        Assert.Null(manager.selectedAreaInfo);

        MsgResponseAreaInfo group = null;
        // The assert on `group` right after this call relies on the callback running before
        // GetAreaInfo returns.
        manager.GetAreaInfo(0, (index, info, count) => group = info);
        Assert.Equal(m_server.areas[1].name, group.info[1].name);
        // Index 1 of group 0 is the area with id 2. Index 5 is rejected and leaves that selection
        // in place.
        Assert.True(manager.SetSelectedArea(0, 1));
        Assert.False(manager.SetSelectedArea(0, 5));
        Assert.Equal(2u, manager.selectedAreaInfo.areaid);

        // The state switches to LOGIN_SEVER at once and reaches GAME only after the scene server
        // answers.
        manager.OnRequestLoginServer();
        Assert.Equal(GameSceneManager.GameState.LOGIN_SEVER, manager.SceneState);
        Assert.True(PlayerLoop.RunUntil(() => manager.SceneState == GameSceneManager.GameState.GAME, 60f), "not logged in");

        PlayerData data = PlayerData.instance;
        Assert.NotNull(data.playerInfo);
        Assert.Equal("tester", data.playerInfo.name);
        Assert.Equal(StandInServer.InitialPlayer.Gold, data.playerInfo.goldnum);
        Assert.Equal(StandInServer.InitialPlayer.Coin, data.playerInfo.coinnum);
        Assert.Equal(data.playerId, data.playerInfo.playerid);
        // The verify code, the scene server port and the rejoin key all come from the login reply.
        Assert.NotEqual(0u, data.verifyCode);
        Assert.Equal(m_server.ScenePort, data.gameServerIP.Port);
        Assert.False(string.IsNullOrEmpty(data.rejoinKey));
        Assert.Equal(GameSceneManager.GameState.LOGIN_SEVER, manager.lastSceneState);
        // The chosen area is remembered for the next start.
        Assert.Equal(2, PlayerPrefs.GetInt(LocalData.LAST_AREA_ID));
        Assert.Equal(2u, manager.lastLoginAreaInfo.areaid);
    }

    [Fact]
    public void AreaServersLoginNoticeShowsUntilThePlayerRemembersIt()
    {
        GameSceneManager manager = GameSceneManager.instance;
        manager.OnInit();
        Func<GameObject> window = () => GameObject.Find("LoginNotice(Clone)");
        manager.ConnectAreaServer("127.0.0.1", m_server.AreaPort, (result, count) => { });
        Assert.True(PlayerLoop.RunUntil(() => window() != null, 10f), "no login notice");
        // The half second lets the notice label be filled before it is read.
        PlayerLoop.Run(0.5f);
        Assert.Equal(StandInServer.LoginNotice, window().GetComponentInChildren<UILabel>().text);

        // Ticking the toggle before OK is what makes the notice be remembered.
        window().GetComponentInChildren<UIToggle>().value = true;
        UICamera.Notify(window().transform.Find("mButtonOk").gameObject, "OnClick", null);
        Assert.True(PlayerLoop.RunUntil(() => window() == null, 5f), "notice not closed");
        // The notice id is stored as text and compared with what the server sends on later
        // connections.
        Assert.Equal(StandInServer.LoginNoticeId.ToString(), LocalData.instance.GetStringValue(LocalData.LOGIN_NOTICE_TIP));

        // the next start does not show it again
        manager.ConnectAreaServer("127.0.0.1", m_server.AreaPort, (result, count) => { });
        // Two seconds give the area reply time to arrive, so a missing window means the notice was
        // suppressed.
        PlayerLoop.Run(2f);
        Assert.Null(window());
    }
}
