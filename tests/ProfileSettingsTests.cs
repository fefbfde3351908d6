using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using game_common.net_msg;
using GameServer;
using ProtoBuf.Net;
using UnityEngine;
using Xunit;

/// <summary>
/// The player profile (view 15: PlayerInfoLogicController with PlayerDetailInfoDynamicControl) and the
/// settings (view 8: SettingBorderLogicControl with SettingDynamic), through the real classes, the
/// lobby router MainUILogicControl and the stand-in server on loopback.
/// </summary>
[Collection("PlayerLoop")]
public class ProfileSettingsTests : IDisposable
{
    readonly StandInServer m_server;
    readonly string m_persistent;

    public ProfileSettingsTests()
    {
        m_persistent = Path.Combine(Path.GetTempPath(), "tank-profile-test-" + Guid.NewGuid().ToString("N"));
        PlayerLoop.PersistentDataPath = m_persistent;
        TestGame.Restart();
        PlayerData.instance.ClearData();
        ViewManager.NeedShowNameSelect = false;
        m_server = StandInServer.Start(0, 0, 0);
    }

    /// <summary>A reset destroys the singleton host, which marks the singletons as gone; the next start clears the mark.</summary>

    public void Dispose()
    {
        TestGame.Restart();
        ViewManager.NeedShowNameSelect = false;
        m_server.Dispose();
        try { Directory.Delete(m_persistent, true); } catch (IOException) { }
    }

    void LogIn(string account)
    {
        PlayerData.instance.loginParam = new LoginParam() { suid = account, username = account, timestamp = "1" };
        GameSceneManager manager = GameSceneManager.instance;
        manager.OnInit();
        bool? areaResult = null;
        manager.ConnectAreaServer("127.0.0.1", m_server.AreaPort, (result, count) => areaResult = result);
        Assert.True(PlayerLoop.RunUntil(() => areaResult != null, 60f), "no area info");
        Assert.True(manager.SetSelectedArea(0, 0));
        manager.OnRequestLoginServer();
        Assert.True(PlayerLoop.RunUntil(() => manager.SceneState == GameSceneManager.GameState.GAME, 60f), "not logged in");
        // The lobby scene is loaded next; the screens are made in it.
        Assert.True(PlayerLoop.RunUntil(() => Application.loadedLevelName == GameUtil.SCENE_MAIN, 60f), "no lobby");
        PlayerLoop.Run(0.5f);
    }

    /// <summary>Creates a second player on the login server, as another client would; returns its id.</summary>
    uint CreateOtherPlayer(string account)
    {
        MsgFactory factory = new MsgFactory();
        SelvaVik.Common.OzFactoryRegistor.Register(factory);
        using (TcpClient login = new TcpClient("127.0.0.1", m_server.LoginPort))
        {
            NetworkStream stream = login.GetStream();
            stream.ReadTimeout = 5000;
            Connector.WriteFrame(stream, new MsgRequestLogin() { suid = account });
            Assert.IsType<MsgResponseLogin>(Connector.ReadMsg(stream, factory));
            Connector.WriteFrame(stream, new MsgRequestCreatePlayer() { name = account });
            return Assert.IsType<MsgResponseCreatePlayer>(Connector.ReadMsg(stream, factory)).playerid;
        }
    }

    static T Widget<T>(GameObject root, string name) where T : Component
    {
        return root.GetComponentsInChildren<T>(true).First(c => c.name == name);
    }

    [Fact]
    public void ProfileShowsAnotherPlayerAndTheOwnSignatureIsSet()
    {
        uint otherId = CreateOtherPlayer("rival");
        LogIn("tester");
        PlayerLoop.CreatePlaceholder("GameUI", typeof(MainUILogicControl));
        GameObject profile = PlayerLoop.CreatePlaceholder("PlayerInfo", typeof(PlayerInfoLogicController));
        PlayerLoop.Run(0.1f);

        // Another player's profile: its name, no editors.
        PlayerInfoLogicController.onClickPlayerRankItem(otherId);
        Assert.True(PlayerLoop.RunUntil(() => ViewManager.instance.ViewState == ViewManager.PLAYER_INFO_VIEW, 10f), "profile not shown");
        Assert.True(PlayerLoop.RunUntil(() => Widget<UILabel>(profile, "PlayerName").text == "rival", 10f));
        Assert.False(Widget<UICommonEditor>(profile, "EditorInfo").gameObject.activeSelf);

        // The own profile: the signature editor sends the text, the server keeps it, the profile shows it.
        PlayerInfoLogicController.onClickPlayerRankItem(PlayerData.instance.playerId);
        Assert.True(PlayerLoop.RunUntil(() => Widget<UILabel>(profile, "PlayerName").text == "tester", 10f));
        UICommonEditor editor = Widget<UICommonEditor>(profile, "EditorInfo");
        Assert.True(editor.gameObject.activeSelf);
        editor.onSubmitCallback("hello");
        Assert.True(PlayerLoop.RunUntil(() => Widget<UILabel>(profile, "infoText").text == "hello", 10f), "signature not shown");
        Assert.Equal("hello", m_server.GetPlayerSummary(PlayerData.instance.playerId).info);
    }

    [Fact]
    public void SettingsSwitchesAreKeptInPlayerPrefsAndReadBack()
    {
        PlayerLoop.CreatePlaceholder("GameUI", typeof(MainUILogicControl));
        GameObject setting = PlayerLoop.CreatePlaceholder("Setting", typeof(SettingBorderLogicControl));
        PlayerLoop.Run(0.1f);
        Notice.OnSwitchToView.Fire(ViewManager.SETTING_VIEW);
        PlayerLoop.Run(0.1f);

        UIToggle music = Widget<UIToggle>(setting, "ToggleMusic");
        Assert.True(music.value);
        music.OnClick();
        Widget<UIToggle>(setting, "Barrage").OnClick();
        Assert.False(AudioManager.instance.Music);
        Assert.Equal(0f, PlayerPrefs.GetFloat("Tank_Music_Volume", -1f));
        Assert.Equal(0, PlayerPrefs.GetInt(SettingUtil.BARRAGE_KEY, 1));

        // The next start reads them back.
        TestGame.Restart();
        SettingUtil.InitSetting();
        Assert.False(SettingUtil.Barrage);
        Assert.False(AudioManager.instance.Music);
        Assert.True(AudioManager.instance.Sound);
    }
}
