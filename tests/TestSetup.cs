using System;
using System.IO;
using System.Net.Sockets;
using game_common.net_msg;
using GameServer;
using ProtoBuf.Net;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestGame
{
    static bool s_tablesRead;

    /// <summary>
    /// Every config table of Resources XML/, read as ConfigManager.OnInit reads the start's config
    /// bundle: by the class named after the file. Once a process, since the tables are static.
    /// </summary>
    public static void ReadTables()
    {
        if (s_tablesRead)
        {
            return;
        }
        s_tablesRead = true;
        foreach (UnityEngine.Object asset in Resources.LoadAll("XML", typeof(TextAsset)))
        {
            TextAsset table = (TextAsset)asset;
            Type type = typeof(ConfigManager).Assembly.GetType(table.name);
            if (type != null && type.GetMethod("ReadConfig", new[] { typeof(byte[]) }) != null)
            {
                type.GetMethod("ReadConfig", new[] { typeof(byte[]) }).Invoke(null, new object[] { table.bytes });
            }
        }
    }

    /// <summary>
    /// Starts the game afresh in this process. The reset destroys the singleton host, which marks the
    /// singletons as gone for good (the game is quitting); a new start clears that mark.
    /// </summary>
    public static void Restart()
    {
        UnityEngine.PlayerLoop.Reset();
        typeof(OzSingleton).GetField("mIsDestroy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
    }
}

/// <summary>
/// A test of a job: a fresh game with its own persistent folder and the stand-in server on loopback.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StandInServer m_server;
    readonly string m_persistent;

    protected GameTest()
    {
        m_persistent = Path.Combine(Path.GetTempPath(), "tank-test-" + Guid.NewGuid().ToString("N"));
        PlayerLoop.PersistentDataPath = m_persistent;
        TestGame.Restart();
        PlayerData.instance.ClearData();
        ViewManager.NeedShowNameSelect = false;
        m_server = StandInServer.Start(0, 0, 0);
    }

    public void Dispose()
    {
        TestGame.Restart();
        ViewManager.NeedShowNameSelect = false;
        m_server.Dispose();
        try { Directory.Delete(m_persistent, true); } catch (IOException) { }
    }

    /// <summary>Logs the account in through the real login flow, in the first area, until the game state is GAME.</summary>
    protected GameSceneManager LogIn(string account)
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
        return manager;
    }

    /// <summary>Logs the account in and waits for the lobby scene, where the screens are made.</summary>
    protected void LogInToLobby(string account)
    {
        LogIn(account);
        Assert.True(PlayerLoop.RunUntil(() => Application.loadedLevelName == GameUtil.SCENE_MAIN, 60f), "no lobby");
        PlayerLoop.Run(0.5f);
    }

    /// <summary>Creates a player with that name on the login server, as another client would; returns its id.</summary>
    protected uint CreateOtherPlayer(string account, string name)
    {
        uint verify;
        return OtherClient.Create(m_server, account, name, new MsgFactory(), out verify);
    }
}

/// <summary>Another player in the game, on the raw protocol: logged in through the login server and the scene server.</summary>
sealed class OtherClient : IDisposable
{
    readonly TcpClient m_scene;
    readonly NetworkStream m_stream;
    readonly MsgFactory m_factory = new MsgFactory();
    public readonly uint Id;

    public OtherClient(StandInServer server, string account)
    {
        uint verify;
        Id = Create(server, account, account, m_factory, out verify);
        m_scene = new TcpClient("127.0.0.1", server.ScenePort);
        m_stream = m_scene.GetStream();
        m_stream.ReadTimeout = 5000;
        Send(new MsgSceneLogin() { playerid = Id, verifycode = verify });
        Read<MsgMapURL>();
    }

    /// <summary>Logs the account in on the login server and creates its player with that name (kept when it has one); returns its id.</summary>
    public static uint Create(StandInServer server, string account, string name, MsgFactory factory, out uint verify)
    {
        SelvaVik.Common.OzFactoryRegistor.Register(factory);
        factory.RegCreator<MsgChat>();
        using (TcpClient login = new TcpClient("127.0.0.1", server.LoginPort))
        {
            NetworkStream stream = login.GetStream();
            stream.ReadTimeout = 5000;
            Connector.WriteFrame(stream, new MsgRequestLogin() { suid = account });
            verify = Assert.IsType<MsgResponseLogin>(Connector.ReadMsg(stream, factory)).verifycode;
            Connector.WriteFrame(stream, new MsgRequestCreatePlayer() { name = name });
            return Assert.IsType<MsgResponseCreatePlayer>(Connector.ReadMsg(stream, factory)).playerid;
        }
    }

    public void Send(Msg msg)
    {
        Connector.WriteFrame(m_stream, msg);
    }

    /// <summary>The first message of that type that matches (any, without a match), skipping others; the game runs meanwhile.</summary>
    public T Read<T>(Predicate<T> match = null) where T : Msg
    {
        DateTime until = DateTime.UtcNow.AddSeconds(20);
        while (DateTime.UtcNow < until)
        {
            PlayerLoop.Step();
            while (m_stream.DataAvailable)
            {
                T msg = Connector.ReadMsg(m_stream, m_factory) as T;
                if (msg != null && (match == null || match(msg)))
                {
                    return msg;
                }
            }
        }
        throw new TimeoutException(typeof(T).Name);
    }

    public void Dispose()
    {
        m_scene.Close();
    }
}
