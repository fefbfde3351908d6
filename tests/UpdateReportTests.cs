/*
 * Drives the client's start-up update, reconnect, error and event reporting, and OnGUI tools
 * through the test player loop against the test server m_server. Each case is steered by
 * environment variables, files in the persistent data path, or links the server drops. It then
 * polls with PlayerLoop.RunUntil until the expected effect shows or the timeout fails the assert.
 * Every environment variable a test sets is cleared in a finally block, so later tests in the
 * shared "PlayerLoop" collection see the default again.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The start's resource update from the asset host, the reconnect after the server is lost, the
/// error and event reports, and the OnGUI developer tools.
/// </summary>
[Collection("PlayerLoop")]
public class UpdateReportTests : GameTest
{
    [Fact]
    public void StartDownloadsNewBundlesDeletesStaleOnesAndSavesTheManifest()
    {
        // A fresh folder name per run keeps leftover asset trees from earlier runs out of the
        // host; the finally block deletes it.
        string assets = Path.Combine(Path.GetTempPath(), "tank-assets-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(assets, "android1.0.0", "config"));
        File.WriteAllText(Path.Combine(assets, "android1.0.0", "config", "version.txt"),
            "[setting]\ngameVersion=1.0.0\n[version]\nprogram=1\ncommonsound=8\n");
        // The 5000 bytes are what the size check below looks for, telling the downloaded bundle
        // apart from the 10-byte old copy.
        File.WriteAllBytes(Path.Combine(assets, "android1.0.0", "commonsound_8.assetbundle"), new byte[5000]);
        // what the last update left: version 7 of the bundle and its manifest
        string persistent = Application.persistentDataPath;
        Directory.CreateDirectory(persistent);
        // The saved manifest records commonsound=7 while the host offers 8, so the expected
        // outcome is: fetch commonsound_8, delete commonsound_7, rewrite the manifest.
        File.WriteAllText(Path.Combine(persistent, "version.txt"), "[setting]\ngameVersion=1.0.0\n[version]\ncommonsound=7\n");
        File.WriteAllBytes(Path.Combine(persistent, "commonsound_7.assetbundle"), new byte[10]);
        m_server.ServeAssets(assets, 0);
        Environment.SetEnvironmentVariable("TANK_ASSET_DOMAIN", "http://127.0.0.1:" + m_server.AssetPort + "/");
        Environment.SetEnvironmentVariable("TANK_AREA_PORT", m_server.AreaPort.ToString());
        try
        {
            // No update call is made here; adding StartController to the scene is what starts the
            // flow, and the test only polls for its effects.
            PlayerLoop.CreatePlaceholder("Login", typeof(LoginController), typeof(StartController));
            string manifest = Path.Combine(persistent, "version.txt");
            // The download runs over many frames, so the manifest is polled rather than read once.
            Assert.True(PlayerLoop.RunUntil(() => File.ReadAllText(manifest).Contains("commonsound=8"), 30f), "the manifest was not saved");
            Assert.Equal(5000, new FileInfo(Path.Combine(persistent, "commonsound_8.assetbundle")).Length);
            Assert.False(File.Exists(Path.Combine(persistent, "commonsound_7.assetbundle")));
            Assert.Equal("8", GameConfig.GetConfig("commonsound"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("TANK_ASSET_DOMAIN", null);
            Environment.SetEnvironmentVariable("TANK_AREA_PORT", null);
            Directory.Delete(assets, true);
        }
    }

    [Fact]
    public void StartWithoutNetworkAsksToCheckAgainOrExit()
    {
        // Makes the client's reachability check see no network, so start-up stops at the dialog
        // instead of connecting.
        Environment.SetEnvironmentVariable("TANK_NETWORK", "NotReachable");
        try
        {
            PlayerLoop.CreatePlaceholder("Login", typeof(LoginController), typeof(StartController));
            MessageWindow dialog = null;
            Assert.True(PlayerLoop.RunUntil(() => (dialog = UnityEngine.Object.FindObjectOfType<MessageWindow>()) != null, 10f), "no network dialog");
            Assert.StartsWith("当前无网络", dialog.Content);
            // checking again with no network asks again; exit quits
            UICamera.Notify(dialog.transform.Find("mButtonOk").gameObject, "OnClick", null);
            // The dialog == null part needs the first window to be destroyed (Unity's == treats a
            // destroyed object as null) before a new one is found, so the first window lingering
            // cannot pass as being asked again.
            Assert.True(PlayerLoop.RunUntil(() => dialog == null && (dialog = UnityEngine.Object.FindObjectOfType<MessageWindow>()) != null, 10f), "not asked again");
            UICamera.Notify(dialog.transform.Find("mButtonCancel").gameObject, "OnClick", null);
            Assert.True(PlayerLoop.RunUntil(() => PlayerLoop.QuitRequested, 10f), "no exit");
        }
        finally
        {
            Environment.SetEnvironmentVariable("TANK_NETWORK", null);
        }
    }

    [Fact]
    public void TheAreaListReportsGameStart()
    {
        Environment.SetEnvironmentVariable("TANK_AREA_PORT", m_server.AreaPort.ToString());
        try
        {
            LoginController login = PlayerLoop.CreatePlaceholder("Login", typeof(LoginController)).GetComponent<LoginController>();
            // One frame lets the new LoginController start before the manager is initialised and
            // the area list is requested.
            PlayerLoop.Step();
            GameSceneManager.instance.OnInit();
            login.RequestAreaInfo();
            Assert.True(PlayerLoop.RunUntil(() => m_server.playerEvents.Count > 0, 30f), "no play event");
            // The area request is what reports GameStart, and it is the first event the server
            // sees.
            Assert.Equal((uint)LogEventStep.GameStart, m_server.playerEvents[0].Value);
        }
        finally
        {
            Environment.SetEnvironmentVariable("TANK_AREA_PORT", null);
        }
    }

    [Fact]
    public void LostLinkIsRetriedAndThePromptsReconnectStartsANewRound()
    {
        PlayerLoop.CreatePlaceholder("UI Root", typeof(UIRoot), typeof(UICamera));
        GameSceneManager manager = LogIn("lost");
        // the link breaks while the server runs: the next try logs in again
        m_server.DropLinks();
        // After the drop the manager first passes through RECONNECT; the next wait checks that the
        // re-login brings it back to GAME.
        Assert.True(PlayerLoop.RunUntil(() => manager.SceneState == GameSceneManager.GameState.RECONNECT, 5f));
        Assert.True(PlayerLoop.RunUntil(() => manager.SceneState == GameSceneManager.GameState.GAME, 10f), "not reconnected");

        // a scene server that can't be reached: five tries, each waiting 2 s and then 1.5 s, then the prompt
        PlayerData.IPInfo address = PlayerData.instance.gameServerIP;
        // Binding port 0 and stopping at once yields a port that was free and now has no listener,
        // so every connect to it is refused.
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        PlayerData.instance.gameServerIP.Port = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        m_server.DropLinks();
        // Five tries at 2 s plus 1.5 s each take 17.5 s, inside the 30 s allowed before the prompt
        // must show.
        Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("ComfirmInTime(Clone)") != null, 30f), "no reconnect prompt");
        ComfirmWindow prompt = GameObject.Find("ComfirmInTime(Clone)").GetComponent<ComfirmWindow>();
        Assert.Contains(prompt.GetComponentsInChildren<UILabel>(), l => l.text == "断线重连");
        // reachable again; unanswered, the prompt's countdown chooses reconnect: a new round logs in
        PlayerData.instance.gameServerIP = address;
        Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("ReconnectGame(Clone)") != null, 15f));
        Assert.True(PlayerLoop.RunUntil(() => manager.SceneState == GameSceneManager.GameState.GAME && GameObject.Find("ReconnectGame(Clone)") == null, 10f), "no new round");
    }

    [Fact]
    public void ErrorsReachTheServerOncePerWindowAndEventsWithThePlayer()
    {
        LogIn("reporter");
        GameManager.Instance.Build();
        PlayerLoop.Run(4.5f);
        // Both errors fall in one window, so only the first is expected on the server; the warning
        // is never reported.
        Debug.LogError("first failure");
        Debug.LogError("second failure, same burst");
        Debug.LogWarning("a warning is not reported");
        // The 4.5 s gap puts the exception below in a new window, making it the second report.
        PlayerLoop.Run(4.5f);
        Debug.LogException(new InvalidOperationException("later failure"));
        GameUtil.SeverEventLog(LogEventStep.LoadBattleEnd);
        Assert.True(PlayerLoop.RunUntil(() => m_server.playerEvents.Count > 0 && m_server.clientErrors.Count >= 2, 10f));
        // The extra second gives any surplus report time to arrive, so the count of 2 also shows
        // that no third one was sent.
        PlayerLoop.Run(1f);
        Assert.Equal(2, m_server.clientErrors.Count);
        Assert.Contains("[first failure]", m_server.clientErrors[0]);
        Assert.Contains("later failure", m_server.clientErrors[1]);
        // Each event pairs the logged-in player's id (Key) with the step (Value).
        Assert.Equal(PlayerData.instance.playerId, m_server.playerEvents[0].Key);
        Assert.Equal((uint)LogEventStep.LoadBattleEnd, m_server.playerEvents[0].Value);
    }

    [Fact]
    public void OnGuiToolsActOnThePlayersInput()
    {
        GameObject tools = PlayerLoop.CreatePlaceholder("Tools", typeof(OnlineEditor), typeof(DebugWeather));
        PlayerLoop.Step();
        // EditorSample only exists after its button is pressed.
        Assert.Null(tools.GetComponent<EditorSample>());
        PlayerLoop.PressGuiButton("编辑器样例");
        PlayerLoop.Step();
        EditorSample sample = tools.GetComponent<EditorSample>();
        Assert.NotNull(sample);
        PlayerLoop.Step();
        PlayerLoop.TypeGuiField("这是一个可调整浮点数: ", "7.5");
        PlayerLoop.Step();
        Assert.Equal(7.5f, sample.mAdjustableFloatVal);
        // a text that is no number leaves the value
        PlayerLoop.TypeGuiField("这是一个可调整浮点数: ", "7.x");
        PlayerLoop.Step();
        Assert.Equal(7.5f, sample.mAdjustableFloatVal);

        GameObject rain = tools.transform.Find("mRain").gameObject;
        bool wasActive = rain.activeSelf;
        PlayerLoop.PressGuiButton("Rain");
        PlayerLoop.Step();
        // The Rain button flips mRain's active state, whichever state it started in.
        Assert.NotEqual(wasActive, rain.activeSelf);

        // the object viewer lists its target's fields; a field's button opens a viewer of that value
        PlayerData.instance.playerInfo = new game_common.net_msg.PlayerInfo() { name = "tester" };
        // The viewer draws PlayerData's fields; the field name in brackets shows that PlayerInfo
        // is a non-null object that can be opened.
        tools.AddComponent<ObjectViewer>().SetTarget(PlayerData.instance);
        PlayerLoop.Step();
        Assert.Contains("[PlayerInfo]", PlayerLoop.GuiDrawn);
        PlayerLoop.PressGuiButton("PlayerInfo");
        PlayerLoop.Step();
        // Two frames: one to handle the press and add the second viewer, one for that viewer to
        // draw the value's fields.
        PlayerLoop.Step();
        Assert.Equal(2, tools.GetComponents<ObjectViewer>().Length);
        Assert.Contains("name: \"tester\"", PlayerLoop.GuiDrawn);
    }
}
