// Stand-in game server: the area/login server and the scene server on 127.0.0.1, speaking the
// game's Connector framing with the game's own message classes; players are kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using game_common.net_msg;
using ProtoBuf.Net;
using UnityEngine;

namespace GameServer
{
    /// <summary>
    /// Three listeners on loopback: the area server (sends the login notice and MsgResponseAreaInfo as
    /// soon as a client connects), the login server (MsgRequestLogin, MsgRequestCreatePlayer, MsgRequestSelectLine) and
    /// the scene server (MsgSceneLogin, answered with the player's data and MsgMapURL). Every server
    /// answers MsgPingPackage with MsgPongPackage. Each connection runs on its own thread; each
    /// server has a handler table by message type, which the other partial files extend.
    /// </summary>
    public sealed partial class StandInServer : IDisposable
    {
        public delegate void Handler(Session session, Msg msg);

        /// <summary>One client connection: its stream, and the player once known.</summary>
        public sealed class Session
        {
            public NetworkStream stream;
            public Player player;

            public void Send(Msg msg)
            {
                lock (this)
                {
                    Connector.WriteFrame(stream, msg);
                }
            }
        }

        /// <summary>A player of the run, by account.</summary>
        public sealed partial class Player
        {
            public string account;
            public uint id;
            public uint verifyCode;
            public bool created;
            public PlayerInfo info = new PlayerInfo();
            public readonly List<TankData> tanks = new List<TankData>();
            public int newbieGuild;
            public int renames;
        }

        /// <summary>What a new player starts with.</summary>
        public static class InitialPlayer
        {
            // TANK_START_LEVEL, default 1 (a legion is created from level 10)
            public static readonly uint Level = uint.TryParse(Environment.GetEnvironmentVariable("TANK_START_LEVEL"), out uint level) ? level : 1;
            public const uint Gold = 500;       // goldnum
            public const uint Coin = 20000;     // coinnum
            public const int Energy = 30;
            public const uint HeadType = 1;
            // MsgNewbieGuild action for a new player: 1 offers the tutorial (StandInServer.Tutorial.cs).
            public const int NewbieGuild = 1;
        }

        public int AreaPort { get; private set; }
        public int LoginPort { get; private set; }
        public int ScenePort { get; private set; }

        /// <summary>Handlers of the login server and the scene server, by message type.</summary>
        public readonly Dictionary<Type, Handler> loginHandlers = new Dictionary<Type, Handler>();
        public readonly Dictionary<Type, Handler> sceneHandlers = new Dictionary<Type, Handler>();
        /// <summary>Handlers of what a client sends the area server after its area list.</summary>
        public readonly Dictionary<Type, Handler> areaHandlers = new Dictionary<Type, Handler>();

        /// <summary>The areas the area server lists; all point at this login server.</summary>
        public readonly List<ClientAreaInfo> areas = new List<ClientAreaInfo>();

        readonly Dictionary<string, Player> m_players = new Dictionary<string, Player>();
        readonly List<TcpListener> m_listeners = new List<TcpListener>();
        readonly List<TcpClient> m_clients = new List<TcpClient>();
        readonly List<TankData> m_startTanks;
        readonly System.Random m_random = new System.Random();
        uint m_nextPlayerId = 10001;
        volatile bool m_stopped;

        /// <summary>
        /// Starts on the ports of the settings: TANK_AREA_PORT (default 7101), TANK_LOGIN_PORT and
        /// TANK_SCENE_PORT (default the next two ports).
        /// </summary>
        public static StandInServer StartFromSettings()
        {
            int area = EnvPort("TANK_AREA_PORT", GameConfig.DEFAULT_AREA_PORT);
            StandInServer server = Start(area, EnvPort("TANK_LOGIN_PORT", area + 1), EnvPort("TANK_SCENE_PORT", area + 2));
            string assets = Environment.GetEnvironmentVariable("TANK_ASSET_DIR");
            if (!string.IsNullOrEmpty(assets))
            {
                server.ServeAssets(assets, EnvPort("TANK_ASSET_PORT", area + 3));
            }
            return server;
        }

        /// <summary>Starts on these ports; 0 takes any free port (read back from AreaPort/LoginPort/ScenePort).</summary>
        public static StandInServer Start(int areaPort, int loginPort, int scenePort)
        {
            StandInServer server = new StandInServer();
            try
            {
                server.Listen(areaPort, loginPort, scenePort);
            }
            catch
            {
                server.Dispose();
                throw;
            }
            return server;
        }

        static int EnvPort(string name, int fallback)
        {
            int port;
            return int.TryParse(Environment.GetEnvironmentVariable(name), out port) ? port : fallback;
        }

        StandInServer()
        {
            m_startTanks = ReadStartTanks();

            Handler ping = (s, m) => s.Send(new MsgPongPackage());
            loginHandlers[typeof(MsgPingPackage)] = ping;
            loginHandlers[typeof(MsgRequestLogin)] = OnRequestLogin;
            loginHandlers[typeof(MsgRequestCreatePlayer)] = OnRequestCreatePlayer;
            loginHandlers[typeof(MsgRequestSelectLine)] = OnRequestSelectLine;
            sceneHandlers[typeof(MsgPingPackage)] = ping;
            sceneHandlers[typeof(MsgSceneLogin)] = OnSceneLogin;
            sceneHandlers[typeof(MsgRequestFriendSummary)] = OnRequestFriendSummary;
            sceneHandlers[typeof(MsgRequestChangeSignInfo)] = OnRequestChangeSignInfo;
            sceneHandlers[typeof(MsgChangeNameNeedMoney)] = OnChangeNameNeedMoney;
            sceneHandlers[typeof(MsgChangeName)] = OnChangeName;
            sceneHandlers[typeof(MsgChangeHeadType)] = OnChangeHeadType;
            // each job's handlers, in a file of its own
            RegisterLobby();
            RegisterGarage();
            RegisterShopAndBag();
            RegisterRewards();
            RegisterRanks();
            RegisterSocial();
            RegisterBattle();
            RegisterTutorial();
            RegisterUpdate();
            RegisterReports();
        }

        partial void RegisterLobby();
        partial void RegisterGarage();
        partial void RegisterShopAndBag();
        partial void RegisterRewards();
        partial void RegisterRanks();
        partial void RegisterSocial();
        partial void RegisterBattle();
        partial void RegisterTutorial();
        partial void RegisterUpdate();
        partial void RegisterReports();

        /// <summary>Messages a client sends that the game's own registration does not list; each job adds its own.</summary>
        readonly List<Action<MsgFactory>> m_extraMessages = new List<Action<MsgFactory>>();

        /// <summary>What each job sends a player at scene login, before MsgNewbieGuild and MsgMapURL.</summary>
        readonly List<Action<Session>> m_onSceneLogin = new List<Action<Session>>();

        /// <summary>The scene-server sessions of the logged-in players, for messages the server sends unasked.</summary>
        readonly List<Session> m_sceneSessions = new List<Session>();

        /// <summary>Sends a message to every logged-in player's scene session.</summary>
        public void Broadcast(Msg msg)
        {
            foreach (Session s in SceneSessions())
            {
                s.Send(msg);
            }
        }

        /// <summary>The scene session of a logged-in player, or null.</summary>
        public Session SessionOf(uint playerId)
        {
            foreach (Session s in SceneSessions())
            {
                if (s.player.id == playerId)
                {
                    return s;
                }
            }
            return null;
        }

        List<Session> SceneSessions()
        {
            lock (m_sceneSessions)
            {
                return new List<Session>(m_sceneSessions);
            }
        }

        void Listen(int areaPort, int loginPort, int scenePort)
        {
            AreaPort = StartListener(areaPort, OnAreaConnected, areaHandlers);
            LoginPort = StartListener(loginPort, null, loginHandlers);
            ScenePort = StartListener(scenePort, null, sceneHandlers);
            areas.Add(new ClientAreaInfo() { areaid = 1, name = "一区", ip = "127.0.0.1", port = (uint)LoginPort });
            areas.Add(new ClientAreaInfo() { areaid = 2, name = "二区", ip = "127.0.0.1", port = (uint)LoginPort });
            Debug.Log(string.Format("StandInServer: area {0}, login {1}, scene {2} on 127.0.0.1", AreaPort, LoginPort, ScenePort));
        }

        int StartListener(int port, Action<Session> onConnected, Dictionary<Type, Handler> handlers)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            m_listeners.Add(listener);
            Thread thread = new Thread(() => AcceptLoop(listener, onConnected, handlers));
            thread.IsBackground = true;
            thread.Name = "StandInServer accept " + port;
            thread.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        void AcceptLoop(TcpListener listener, Action<Session> onConnected, Dictionary<Type, Handler> handlers)
        {
            while (!m_stopped)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                lock (m_clients)
                {
                    m_clients.Add(client);
                }
                Thread thread = new Thread(() => Serve(client, onConnected, handlers));
                thread.IsBackground = true;
                thread.Name = "StandInServer session";
                thread.Start();
            }
        }

        void Serve(TcpClient client, Action<Session> onConnected, Dictionary<Type, Handler> handlers)
        {
            Session session = new Session() { stream = client.GetStream() };
            MsgFactory factory = new MsgFactory();
            SelvaVik.Common.OzFactoryRegistor.Register(factory);
            factory.RegCreator<MsgRequestChangeSignInfo>();
            foreach (Action<MsgFactory> register in m_extraMessages)
            {
                register(factory);
            }
            try
            {
                if (onConnected != null)
                {
                    onConnected(session);
                }
                Msg msg;
                while (!m_stopped && (msg = Connector.ReadMsg(session.stream, factory)) != null)
                {
                    Handler handler;
                    if (handlers != null && handlers.TryGetValue(msg.GetType(), out handler))
                    {
                        handler(session, msg);
                    }
                    else if (msg is MsgPingPackage)
                    {
                        session.Send(new MsgPongPackage());
                    }
                }
            }
            catch (Exception e)
            {
                if (!m_stopped && !(e is IOException) && !(e is ObjectDisposedException))
                {
                    Debug.LogWarning("StandInServer: " + e);
                }
            }
            finally
            {
                lock (m_sceneSessions)
                {
                    m_sceneSessions.Remove(session);
                }
                client.Close();
                lock (m_clients)
                {
                    m_clients.Remove(client);
                }
            }
        }

        #region area server
        /// <summary>The login notice (MsgNotice, its type the id) the area server sends before its areas.</summary>
        public const uint LoginNoticeId = 1;
        public const string LoginNotice = "本服为本机上的替身服务器：玩家的数据只保留到服务器关闭。";

        void OnAreaConnected(Session session)
        {
            session.Send(new MsgNotice() { type = LoginNoticeId, notice = LoginNotice });
            MsgResponseAreaInfo info = new MsgResponseAreaInfo();
            info.info.AddRange(areas);
            session.Send(info);
        }
        #endregion

        #region login server
        void OnRequestLogin(Session session, Msg msg)
        {
            MsgRequestLogin request = (MsgRequestLogin)msg;
            if (string.IsNullOrEmpty(request.suid))
            {
                session.Send(new MsgResponseLogin() { result = 1, failreason = "账号为空" });
                return;
            }
            Player player;
            lock (m_players)
            {
                if (!m_players.TryGetValue(request.suid, out player))
                {
                    player = new Player() { account = request.suid, id = m_nextPlayerId++ };
                    m_players.Add(player.account, player);
                }
                player.verifyCode = (uint)m_random.Next(1, int.MaxValue);
            }
            session.player = player;
            session.Send(new MsgResponseLogin()
            {
                playerid = player.id,
                verifycode = player.verifyCode,
                hasplayer = player.created ? 1u : 0u
            });
        }

        void OnRequestCreatePlayer(Session session, Msg msg)
        {
            MsgRequestCreatePlayer request = (MsgRequestCreatePlayer)msg;
            Player player = session.player;
            if (player == null)
            {
                session.Send(new MsgResponseCreatePlayer() { result = 1, failreason = "请先登录" });
                return;
            }
            lock (m_players)
            {
                if (!player.created)
                {
                    string name = request.name;
                    if (string.IsNullOrEmpty(name) || NameTaken(name))
                    {
                        name = "坦克" + player.id;
                    }
                    CreatePlayer(player, name);
                }
            }
            session.Send(new MsgResponseCreatePlayer() { playerid = player.id, name = player.info.name });
        }

        bool NameTaken(string name)
        {
            foreach (Player p in m_players.Values)
            {
                if (p.created && p.info.name == name)
                {
                    return true;
                }
            }
            return false;
        }

        void CreatePlayer(Player player, string name)
        {
            player.created = true;
            player.newbieGuild = InitialPlayer.NewbieGuild;
            PlayerInfo info = player.info;
            info.playerid = player.id;
            info.name = name;
            info.level = InitialPlayer.Level;
            info.goldnum = InitialPlayer.Gold;
            info.coinnum = InitialPlayer.Coin;
            info.energy = InitialPlayer.Energy;
            info.headtype = InitialPlayer.HeadType;
            foreach (TankData tank in m_startTanks)
            {
                player.tanks.Add(CopyTank(tank));
            }
            if (player.tanks.Count > 0)
            {
                info.curtanktype = player.tanks[0].type;
                info.tankdata = CopyTank(player.tanks[0]);
            }
        }

        void OnRequestSelectLine(Session session, Msg msg)
        {
            if (session.player == null || !session.player.created)
            {
                session.Send(new MsgResponseSelectLine() { result = 1, failreason = "没有角色" });
                return;
            }
            session.Send(new MsgResponseSelectLine() { ip = "127.0.0.1", port = (uint)ScenePort });
        }
        #endregion

        #region scene server
        void OnSceneLogin(Session session, Msg msg)
        {
            MsgSceneLogin request = (MsgSceneLogin)msg;
            Player player = null;
            lock (m_players)
            {
                foreach (Player p in m_players.Values)
                {
                    if (p.id == request.playerid && p.created && p.verifyCode == request.verifycode)
                    {
                        player = p;
                    }
                }
            }
            if (player == null)
            {
                session.Send(new MsgMapURL() { failreason = "验证失败,请重新登录" });
                return;
            }
            session.player = player;
            // the same player logged in again elsewhere: the earlier session is told and dropped
            Session earlier = SessionOf(player.id);
            lock (m_sceneSessions)
            {
                m_sceneSessions.Remove(earlier);
                m_sceneSessions.Add(session);
            }
            try
            {
                earlier?.Send(new MsgKickPlayer());
            }
            catch (IOException)
            {
                // that client is gone already
            }
            session.Send(new MsgUpdatePlayer() { playerinfo = player.info });
            MsgUpdateTankInfo tanks = new MsgUpdateTankInfo() { curtanktype = player.info.curtanktype };
            tanks.tankdata.AddRange(player.tanks);
            session.Send(tanks);
            foreach (Action<Session> send in m_onSceneLogin)
            {
                send(session);
            }
            session.Send(new MsgNewbieGuild() { action = player.newbieGuild });
            session.Send(new MsgMapURL() { rejoinkey = player.id + "-" + player.verifyCode });
        }
        #endregion

        #region name and portrait
        /// <summary>The first name choice (the create-name dialog) is free; every later rename costs this many diamonds.</summary>
        public const uint RenamePrice = 100;

        static uint RenameCost(Player player)
        {
            return player.renames == 0 ? 0 : RenamePrice;
        }

        void OnChangeNameNeedMoney(Session session, Msg msg)
        {
            if (session.player == null)
            {
                return;
            }
            session.Send(new MsgChangeNameNeedMoney() { money = RenameCost(session.player) });
        }

        /// <summary>Empty and taken names are refused; otherwise the price is taken from the diamonds and the name changes.</summary>
        void OnChangeName(Session session, Msg msg)
        {
            MsgChangeName request = (MsgChangeName)msg;
            Player player = session.player;
            if (player == null)
            {
                return;
            }
            string name = (request.newname ?? "").Trim();
            uint result = 0;
            if (name.Length == 0)
            {
                result = (uint)game_common.ErrorCodes.NAME_EMPTY;
            }
            else
            {
                lock (m_players)
                {
                    foreach (Player p in m_players.Values)
                    {
                        if (p != player && p.created && p.info.name == name)
                        {
                            result = (uint)game_common.ErrorCodes.NAME_TAKEN;
                        }
                    }
                    uint cost = RenameCost(player);
                    if (result == 0 && player.info.goldnum < cost)
                    {
                        result = (uint)game_common.ErrorCodes.NOT_ENOUGH_DIAMOND;
                    }
                    if (result == 0)
                    {
                        player.info.goldnum -= cost;
                        player.info.name = name;
                        player.renames++;
                    }
                }
            }
            session.Send(new MsgChangeName() { result = result, newname = result == 0 ? name : request.newname });
            if (result == 0)
            {
                OnNameChanged(session, player);
            }
        }

        /// <summary>The portrait needs its MinLevel and costs its Price in diamonds (HeadTypeConfig).</summary>
        void OnChangeHeadType(Session session, Msg msg)
        {
            MsgChangeHeadType request = (MsgChangeHeadType)msg;
            Player player = session.player;
            if (player == null)
            {
                return;
            }
            uint result = 0;
            uint[] conf = ReadHeadType(request.headtype);
            lock (m_players)
            {
                if (conf == null)
                {
                    result = 1;
                }
                else if (player.info.level < conf[0])
                {
                    result = (uint)game_common.ErrorCodes.INSUFFICIENT_ROLE_LEVEL;
                }
                else if (player.info.headtype != request.headtype && player.info.goldnum < conf[1])
                {
                    result = (uint)game_common.ErrorCodes.NOT_ENOUGH_DIAMOND;
                }
                else
                {
                    if (player.info.headtype != request.headtype)
                    {
                        player.info.goldnum -= conf[1];
                    }
                    player.info.headtype = request.headtype;
                }
            }
            session.Send(new MsgChangeHeadType() { result = result, headtype = request.headtype });
            if (result == 0)
            {
                session.Send(CriticalEle(player));
            }
        }

        /// <summary>MinLevel and Price of a portrait from the HeadTypeConfig table (Id,MinLevel,Price,...), null if it has no row.</summary>
        static uint[] ReadHeadType(uint headType)
        {
            string[] row = FindRow("HeadTypeConfig", (int)headType);
            return row != null && row.Length > 2 ? new uint[] { uint.Parse(row[1]), uint.Parse(row[2]) } : null;
        }
        #endregion

        #region player profile
        /// <summary>Longest signature kept; a longer one is refused.</summary>
        public const int SignInfoMaxLength = 30;

        readonly Dictionary<uint, string> m_signInfo = new Dictionary<uint, string>();

        /// <summary>The summary of a created player by id, from its current info, tanks and signature; null if none.</summary>
        public PlayerSummary GetPlayerSummary(uint playerId)
        {
            lock (m_players)
            {
                foreach (Player p in m_players.Values)
                {
                    if (p.created && p.id == playerId)
                    {
                        return MakeSummary(p);
                    }
                }
            }
            return null;
        }

        PlayerSummary MakeSummary(Player p)
        {
            string sign;
            m_signInfo.TryGetValue(p.id, out sign);
            PlayerSummary summary = new PlayerSummary()
            {
                playerid = p.id,
                name = p.info.name,
                level = p.info.level,
                score = (uint)Math.Max(0, p.info.score),
                viplevel = p.info.viplevel,
                headtype = p.info.headtype,
                guild_name = p.info.guild_name,
                info = sign ?? "",
            };
            foreach (TankData tank in p.tanks)
            {
                TankSummary t = new TankSummary() { type = tank.type, quality = tank.quality < 0 ? 1 : tank.quality, realfighting_value = tank.realfighting_value };
                summary.tanks.Add(t);
                if (tank.type == p.info.curtanktype)
                {
                    summary.cur_tank = t;
                }
            }
            return summary;
        }

        /// <summary>Answers with the asked player's summary, or fail_id = the id when no such player exists.</summary>
        void OnRequestFriendSummary(Session session, Msg msg)
        {
            MsgRequestFriendSummary request = (MsgRequestFriendSummary)msg;
            if (session.player == null)
            {
                return;
            }
            PlayerSummary summary = GetPlayerSummary(request.playerid);
            MsgResponseFriendSummary response = new MsgResponseFriendSummary();
            if (summary == null)
            {
                response.fail_id = request.playerid;
            }
            else
            {
                response.summary = summary;
            }
            session.Send(response);
        }

        /// <summary>Sets the sender's signature: ret 1 when set, 0 when longer than SignInfoMaxLength.</summary>
        void OnRequestChangeSignInfo(Session session, Msg msg)
        {
            MsgRequestChangeSignInfo request = (MsgRequestChangeSignInfo)msg;
            if (session.player == null)
            {
                return;
            }
            string text = (request.info ?? "").Trim();
            if (text.Length > SignInfoMaxLength)
            {
                session.Send(new MsgChangeSignInfo() { ret = 0 });
                return;
            }
            lock (m_players)
            {
                m_signInfo[session.player.id] = text;
            }
            session.Send(new MsgChangeSignInfo() { ret = 1 });
        }
        #endregion

        #region config tables
        /// <summary>The column names and the data rows of a config table (Resources XML/&lt;name&gt;: a title row, the column names, the rows); none when it does not ship.</summary>
        static List<string[]> ReadTable(string name, out string[] names)
        {
            List<string[]> rows = new List<string[]>();
            names = new string[0];
            try
            {
                string dir = Path.Combine(PlayerLoop.ResourcesPath, "XML");
                string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*") : new string[0];
                if (files.Length == 0)
                {
                    return rows;
                }
                ByteReader reader = new ByteReader(File.ReadAllBytes(files[0]));
                reader.ReadCSV();   // title
                BetterList<string> head = reader.ReadCSV();
                names = head != null ? head.ToArray() : names;
                for (BetterList<string> row = reader.ReadCSV(); row != null; row = reader.ReadCSV())
                {
                    rows.Add(row.ToArray());
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("StandInServer: " + name + " not read: " + e.Message);
            }
            return rows;
        }

        /// <summary>The data rows of a config table (after its title and column-name rows).</summary>
        static List<string[]> ReadTable(string name)
        {
            string[] names;
            return ReadTable(name, out names);
        }

        /// <summary>The row of a table whose first column is the id, or null.</summary>
        static string[] FindRow(string table, int id)
        {
            return ReadTable(table).Find(r => r.Length > 0 && r[0] == id.ToString());
        }

        /// <summary>A tank at full HP from its TankBaseInfo row (Type,MaxHp,Damage,ReloadCd,SpeedMove,RotationBody,RotationTurret,...).</summary>
        static TankData TankFromRow(string[] row)
        {
            int hp = int.Parse(row[1]);
            return new TankData()
            {
                type = int.Parse(row[0]),
                maxhp = hp,
                lefthp = hp,
                damage = int.Parse(row[2]),
                reload_cd = int.Parse(row[3]),
                speed_move = int.Parse(row[4]),
                rotation_body = int.Parse(row[5]),
                rotation_turret = int.Parse(row[6])
            };
        }

        /// <summary>The first tank of the TankBaseInfo table, if it ships.</summary>
        static List<TankData> ReadStartTanks()
        {
            List<TankData> tanks = new List<TankData>();
            List<string[]> rows = ReadTable("TankBaseInfo");
            if (rows.Count > 0 && rows[0].Length > 6)
            {
                tanks.Add(TankFromRow(rows[0]));
            }
            return tanks;
        }

        static TankData CopyTank(TankData tank)
        {
            TankData copy = new TankData();
            Connector.ReadBody(copy, Connector.WriteBody(tank));
            return copy;
        }
        #endregion

        /// <summary>Breaks every client's link while the server keeps listening (the host's `droplink`).</summary>
        public void DropLinks()
        {
            lock (m_clients)
            {
                foreach (TcpClient client in m_clients)
                {
                    client.Close();
                }
            }
        }

        public void Dispose()
        {
            m_stopped = true;
            foreach (TcpListener listener in m_listeners)
            {
                listener.Stop();
            }
            lock (m_clients)
            {
                foreach (TcpClient client in m_clients)
                {
                    client.Close();
                }
                m_clients.Clear();
            }
        }
    }
}
