// Stand-in game server, battle part: a plain melee dungeon on the scene server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using game_common.net_msg;
using ProtoBuf.Net;
using UnityEngine;

namespace GameServer
{
    /// <summary>
    /// MsgRequestEnterDungeon puts the player, for one fuel (energy), in the open melee dungeon, or in
    /// a new one (always, for a single-player battle, NORMAL) with a dummy tank that the server
    /// drives to and fro; MsgRequestFrameSync is relayed to the dungeon's other players, and a shot
    /// (fire = 1) at a living tank within reach takes the shooter's tank Damage from the target's HP;
    /// MsgRequestLeaveDungeon takes the player out. The match ends when one tank is left alive or
    /// the time runs out: each player gets its totals, coins (damage dealt times its tank's
    /// MoneyIncRate, TankBaseInfo) and experience (one a tank destroyed, which levels the player up
    /// as a quest's does) in MsgNotifyDungeonPlayerInfo, then MsgNotifyRankList and
    /// MsgNotifyGameOver (1 won, 2 lost). MsgRequestFindDungeon finds the dungeon a player is in,
    /// which MsgRequestEnterDungeon.view_dungeonid then watches. A garage test drive (battle type 3)
    /// is a dungeon of its own with the asked tank (prac_tanktype), for no fuel and no reward. A team
    /// battle (TEAM, by the team's leader: StandInServer.Team) is a dungeon of its own where the team,
    /// camp 1, meets the dummy, camp 2; the members follow by its invitation (MsgNotifyInviteEnterDungeon),
    /// and each tick tells how many of each camp hold the base (MsgUpdateBaseRangeInfo); the legion war's
    /// battles (StandInServer.LegionWar) are of the same kind, a legion's players against the dummy, for
    /// no fuel. Another battle costs GameUtil.BATTLE_ENERGY fuel, which MsgBuyEnergy buys. Drops (MsgNotifyAddPickItem) fall now and
    /// then and are picked up by driving over them (see Drop).
    /// </summary>
    public sealed partial class StandInServer
    {
        public sealed partial class Player
        {
            public Dungeon dungeon;
            public DateTime energyDay;
            public int energyBuysToday;
        }

        /// <summary>How long a melee lasts.</summary>
        public static int BattleSeconds = 180;
        /// <summary>The dungeon's logic frames a second (DungeonManager.GameLogicFrame).</summary>
        const int LogicFrames = 60;
        const int MaxPlayers = 8;
        /// <summary>Server positions are world units times this (GameController.POS_SCALE).</summary>
        const float PosScale = 100f;
        /// <summary>How far a shot reaches, in world units (TankSightControllerImpl).</summary>
        const float ShotRange = 150f;
        /// <summary>The dummy's id: below every player id.</summary>
        public const uint DummyId = 1;
        const float DummySpeed = 2f;
        /// <summary>The camps of a team battle: the team's and the dummy's; in a melee every tank is camp 0, a side of its own.</summary>
        const uint TeamCamp = 1, DummyCamp = 2;

        static uint Side(DungeonPlayerInfo p)
        {
            return p.camp != 0 ? p.camp : 100 + p.player_id;
        }

        public sealed partial class Dungeon
        {
            public uint id;
            public uint battleType;
            public DateTime start;
            public bool over;
            public Timer timer;
            public float dummyDir = 1f;
            /// <summary>A team battle's members, who may come in by its invitation.</summary>
            public List<uint> team;
            public readonly Dictionary<uint, PickItemInfo> items = new Dictionary<uint, PickItemInfo>();
            public readonly Dictionary<uint, DateTime> itemEnds = new Dictionary<uint, DateTime>();
            public readonly Dictionary<uint, DateTime> attackBuffEnds = new Dictionary<uint, DateTime>();
            public uint nextItemId = 1;
            public int hits;
            public readonly Dictionary<uint, DungeonPlayerInfo> players = new Dictionary<uint, DungeonPlayerInfo>();
            public readonly List<Session> sessions = new List<Session>();
            public readonly List<Session> viewers = new List<Session>();
        }

        readonly List<Dungeon> m_dungeons = new List<Dungeon>();
        uint m_nextDungeonId = 1;

        partial void RegisterBattle()
        {
            sceneHandlers[typeof(MsgRequestEnterDungeon)] = OnRequestEnterDungeon;
            sceneHandlers[typeof(MsgRequestFrameSync)] = OnRequestFrameSync;
            sceneHandlers[typeof(MsgRequestLeaveDungeon)] = OnRequestLeaveDungeon;
            sceneHandlers[typeof(MsgRequestFindDungeon)] = OnRequestFindDungeon;
            sceneHandlers[typeof(MsgBuyEnergy)] = OnBuyEnergy;
            RegisterTeam();
            RegisterLegionWar();
            m_onSceneLogin.Add(session => LeaveDungeon(session.player));
        }

        void OnRequestEnterDungeon(Session session, Msg msg)
        {
            MsgRequestEnterDungeon request = (MsgRequestEnterDungeon)msg;
            Player player = session.player;
            if (player == null)
            {
                return;
            }
            if (request.view_dungeonid != 0)
            {
                WatchDungeon(session, request.view_dungeonid);
                return;
            }
            // a test drive (PRACTICE) takes the asked tank and no fuel, and earns nothing
            bool practice = request.battletype == (uint)BattleType.PRACTICE;
            TankData tank = practice ? ConfigTank((int)request.prac_tanktype) : player.info.tankdata;
            string fail = null;
            Dungeon dungeon = null;
            Dungeon invited = null;
            DungeonPlayerInfo me = null;
            lock (m_dungeons)
            {
                if (player.dungeon != null)
                {
                    fail = "已在战斗中";
                }
                else if (request.battletype != (uint)BattleType.MELEE && request.battletype != (uint)BattleType.NORMAL
                    && request.battletype != (uint)BattleType.TEAM && !practice)
                {
                    fail = "该战场暂未开放";
                }
                else if (request.invite_dungeonid != 0 && (invited = m_dungeons.Find(d => d.id == request.invite_dungeonid && !d.over
                    && d.team != null && d.team.Contains(player.id))) == null)
                {
                    fail = "该战斗已结束";
                }
                else if (request.invite_dungeonid == 0 && request.battletype == (uint)BattleType.TEAM && player.team != null && player.team[0] != player.id)
                {
                    fail = "只有队长可以开始战斗";
                }
                else if (tank == null)
                {
                    fail = "没有可以出战的坦克";
                }
                else if (!practice && player.info.energy < GameUtil.BATTLE_ENERGY)
                {
                    fail = "燃料不足";
                }
                else
                {
                    // a test drive and a single-player battle (NORMAL, after the tutorial) have a dungeon of their own
                    bool single = practice || request.battletype == (uint)BattleType.NORMAL;
                    bool team = request.battletype == (uint)BattleType.TEAM;
                    dungeon = single || team ? invited : m_dungeons.Find(d => !d.over && d.battleType == request.battletype && d.sessions.Count < MaxPlayers);
                    if (dungeon == null)
                    {
                        dungeon = NewDungeon(request.battletype, tank);
                        if (team)
                        {
                            lock (m_teamLock)
                            {
                                dungeon.team = new List<uint>(player.team ?? new List<uint>() { player.id });
                            }
                        }
                    }
                    me = AddToDungeon(session, dungeon, tank, dungeon.team != null ? TeamCamp : 0);
                    if (!practice)
                    {
                        player.info.energy -= GameUtil.BATTLE_ENERGY;
                    }
                }
            }
            if (fail != null)
            {
                session.Send(new MsgResponseEnterDungeon() { failreason = fail, battletype = request.battletype });
                return;
            }
            session.Send(new MsgUpdatePlayer() { playerinfo = player.info });
            SendEntered(session, dungeon, me);
            if (dungeon.team != null && request.invite_dungeonid == 0)
            {
                // the leader's team follows it in
                foreach (uint id in dungeon.team)
                {
                    Session member = id != player.id ? SessionOf(id) : null;
                    if (member != null)
                    {
                        member.Send(new MsgNotifyInviteEnterDungeon() { dungeonid = dungeon.id });
                    }
                }
            }
        }

        /// <summary>The player's tank joins the dungeon on that side, beside those already in (under the dungeons' lock).</summary>
        static DungeonPlayerInfo AddToDungeon(Session session, Dungeon dungeon, TankData tank, uint camp)
        {
            Player player = session.player;
            DungeonPlayerInfo me;
            lock (dungeon)
            {
                me = NewTank(player.id, player.info.name, player.info.level, tank, 20f + 10f * dungeon.sessions.Count, 20f, 1f);
                me.controll_id = player.id;
                me.camp = camp;
                me.head_type = player.info.headtype;
                dungeon.players[player.id] = me;
                dungeon.sessions.Add(session);
            }
            player.dungeon = dungeon;
            return me;
        }

        /// <summary>The dungeon is sent to the player who came in, and the newcomer's tank to the others.</summary>
        void SendEntered(Session session, Dungeon dungeon, DungeonPlayerInfo me)
        {
            SendDungeon(session, dungeon);
            MsgNotifyPlayerAdd added = new MsgNotifyPlayerAdd();
            added.data.Add(me);
            SendToDungeon(dungeon, added, session);
        }

        Dungeon NewDungeon(uint battleType, TankData tank)
        {
            Dungeon dungeon = new Dungeon() { id = m_nextDungeonId++, battleType = battleType, start = DateTime.UtcNow };
            dungeon.players[DummyId] = NewTank(DummyId, "陪练坦克", 1, tank, 20f, 40f, -1f);
            dungeon.players[DummyId].camp = battleType == (uint)BattleType.TEAM ? DummyCamp : 0;
            m_dungeons.Add(dungeon);
            dungeon.timer = new Timer(_ => Tick(dungeon), null, 200, 200);
            return dungeon;
        }

        /// <summary>Every DropHits-th hit of the dungeon drops a buff; a drop lies ItemSeconds.</summary>
        const int DropHits = 2, ItemSeconds = 30;
        /// <summary>How near a tank picks a drop up (PlayerTankController.pickupRange).</summary>
        const float PickRange = 3f;
        /// <summary>An attack buff lasts this long and multiplies the tank's Damage by AttackBuffRate, as the HUD's BuffDefine shows it.</summary>
        const int BuffSeconds = 30;
        public const float AttackBuffRate = 1.3f;
        /// <summary>Coins a coin drop gives.</summary>
        public const uint PickCoins = 1000;

        /// <summary>
        /// A drop now and then: an attack buff (PickItemType.Buff) midway between a shooter and the tank
        /// it hit, every DropHits-th hit while none lies on the ground, and a coin box (PickItemType.Coin)
        /// where a tank was destroyed; both are told to the dungeon.
        /// </summary>
        static MsgNotifyAddPickItem Drop(Dungeon dungeon, PickItemType type, float x, float z)
        {
            PickItemInfo item = new PickItemInfo()
            {
                id = dungeon.nextItemId++,
                type = (uint)type,
                born_place = 0,
                pos_x = (uint)Math.Max(0f, x),
                pos_z = (uint)Math.Max(0f, z),
                count = 1,
                time = ItemSeconds,
            };
            dungeon.items[item.id] = item;
            dungeon.itemEnds[item.id] = DateTime.UtcNow.AddSeconds(ItemSeconds);
            return new MsgNotifyAddPickItem() { data = item };
        }

        /// <summary>
        /// The drops within PickRange of the tank are picked up: a buff gives AddAttack for BuffSeconds,
        /// a coin box PickCoins; the dungeon is told which drops went (MsgNotifyClearPickItem).
        /// </summary>
        MsgNotifyClearPickItem PickUp(Dungeon dungeon, Player player, DungeonPlayerInfo me)
        {
            MsgNotifyClearPickItem cleared = new MsgNotifyClearPickItem();
            foreach (PickItemInfo item in new List<PickItemInfo>(dungeon.items.Values))
            {
                float dx = ((float)item.pos_x - me.pos_x) / PosScale, dz = ((float)item.pos_z - me.pos_z) / PosScale;
                if (dx * dx + dz * dz > PickRange * PickRange)
                {
                    continue;
                }
                dungeon.items.Remove(item.id);
                dungeon.itemEnds.Remove(item.id);
                cleared.id.Add(item.id);
                if (item.type == (uint)PickItemType.Buff)
                {
                    if (!me.buf_type.Contains((uint)BuffType.AddAttack))
                    {
                        me.buf_type.Add((uint)BuffType.AddAttack);
                    }
                    dungeon.attackBuffEnds[me.player_id] = DateTime.UtcNow.AddSeconds(BuffSeconds);
                }
                else if (item.type == (uint)PickItemType.Coin && player != null)
                {
                    lock (m_players)
                    {
                        player.info.coinnum += PickCoins;
                    }
                }
            }
            return cleared.id.Count > 0 ? cleared : null;
        }

        /// <summary>
        /// A team battle's base (the map's CenterFlag): midway between the team's place and the
        /// dummy's round, with CenterFlag's radius.
        /// </summary>
        const float BaseX = 20f, BaseZ = 35f, BaseRadius = 30f;

        /// <summary>A team battle's (or legion match's) living tanks within the base by camp (tanknum[1] the team, [2] the dummy's), sent every tick; null in other battles.</summary>
        static MsgUpdateBaseRangeInfo BaseRange(Dungeon dungeon)
        {
            if (dungeon.team == null && dungeon.battleType != (uint)BattleType.LEGION_WAR_1)
            {
                return null;
            }
            int[] count = new int[3];
            foreach (DungeonPlayerInfo p in dungeon.players.Values)
            {
                float dx = p.pos_x / PosScale - BaseX, dz = p.pos_z / PosScale - BaseZ;
                if (p.state != TankController.StateDead && p.camp < count.Length && dx * dx + dz * dz < BaseRadius * BaseRadius)
                {
                    count[p.camp]++;
                }
            }
            MsgUpdateBaseRangeInfo info = new MsgUpdateBaseRangeInfo();
            info.tanknum.AddRange(count);
            return info;
        }

        static DungeonPlayerInfo NewTank(uint id, string name, uint level, TankData tank, float x, float z, float faceZ)
        {
            TankData data = CopyTank(tank);
            data.lefthp = data.maxhp;
            return new DungeonPlayerInfo()
            {
                player_id = id,
                name = name,
                level = level,
                tankdata = data,
                hp = data.maxhp,
                state = TankController.StateNormal,
                pos_x = x * PosScale,
                pos_z = z * PosScale,
                face_x = 0f,
                face_z = faceZ,
                gold = 0,
                score = 0,
                coin = 0,
                energy = 0,
            };
        }

        /// <summary>The enter answer with the dungeon's clock, then every tank in it.</summary>
        void SendDungeon(Session session, Dungeon dungeon)
        {
            MsgNotifyPlayerAdd all = new MsgNotifyPlayerAdd();
            uint frame;
            lock (dungeon)
            {
                frame = (uint)((DateTime.UtcNow - dungeon.start).TotalSeconds * LogicFrames);
                all.data.AddRange(dungeon.players.Values);
                all.pick_items.AddRange(dungeon.items.Values);
            }
            uint total = (uint)(BattleSeconds * LogicFrames);
            session.Send(new MsgResponseEnterDungeon()
            {
                dungeonid = dungeon.id,
                battletype = dungeon.battleType,
                sceneid = 0,
                framestart = frame,
                frameleft = frame < total ? total - frame : 0,
                view_dungeon = session.player.dungeon == dungeon ? 0u : dungeon.id,
            });
            session.Send(all);
        }

        static void SendToDungeon(Dungeon dungeon, Msg msg, Session except)
        {
            List<Session> sessions;
            lock (dungeon)
            {
                sessions = new List<Session>(dungeon.sessions);
                sessions.AddRange(dungeon.viewers);
            }
            foreach (Session s in sessions)
            {
                if (s != except)
                {
                    try
                    {
                        s.Send(msg);
                    }
                    catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                    {
                    }
                }
            }
        }

        void OnRequestFrameSync(Session session, Msg msg)
        {
            MsgRequestFrameSync request = (MsgRequestFrameSync)msg;
            Player player = session.player;
            Dungeon dungeon = player != null ? player.dungeon : null;
            if (dungeon == null)
            {
                return;
            }
            MsgNotifyFrameSync notify = new MsgNotifyFrameSync();
            MsgNotifyClearPickItem picked = null;
            MsgNotifyAddPickItem dropped = null;

            lock (dungeon)
            {
                DungeonPlayerInfo me;
                if (dungeon.over || !dungeon.players.TryGetValue(player.id, out me) || me.state == TankController.StateDead)
                {
                    return;
                }
                foreach (PlayerFrameSyncInfo frame in request.data)
                {
                    frame.playerid = player.id;
                    me.pos_x = frame.posx;
                    me.pos_z = frame.posz;
                    notify.data.Add(frame);
                    if (frame.fire == 1)
                    {
                        me.fire_count++;
                        DungeonPlayerInfo target = Shoot(dungeon, me, frame.targetid);
                        if (target != null)
                        {
                            notify.player_update.Add(target);
                            notify.player_update.Add(me);
                            if (target.state == TankController.StateDead)
                            {
                                dropped = Drop(dungeon, PickItemType.Coin, target.pos_x, target.pos_z);
                            }
                            else if (++dungeon.hits % DropHits == 0 && dungeon.items.Count == 0)
                            {
                                dropped = Drop(dungeon, PickItemType.Buff, (me.pos_x + target.pos_x) / 2f, (me.pos_z + target.pos_z) / 2f);
                            }
                        }
                    }
                }
                picked = PickUp(dungeon, player, me);

                if (picked != null && !notify.player_update.Contains(me))
                {
                    notify.player_update.Add(me);
                }
            }
            if (picked != null)
            {
                SendToDungeon(dungeon, picked, null);
                session.Send(new MsgUpdatePlayer() { playerinfo = player.info });
            }
            // a move goes to the others; a hit to everyone, the shooter included
            SendToDungeon(dungeon, notify, notify.player_update.Count > 0 ? null : session);
            CheckEnd(dungeon);
            if (dropped != null && !dungeon.over)
            {
                SendToDungeon(dungeon, dropped, null);
            }
        }

        /// <summary>The target loses the shooter's tank Damage when it lives and is within reach; null when missed.</summary>
        static DungeonPlayerInfo Shoot(Dungeon dungeon, DungeonPlayerInfo shooter, uint targetId)
        {
            DungeonPlayerInfo target;
            if (targetId == shooter.player_id || !dungeon.players.TryGetValue(targetId, out target) || target.state == TankController.StateDead
                || Side(target) == Side(shooter))
            {
                return null;
            }
            float dx = (target.pos_x - shooter.pos_x) / PosScale, dz = (target.pos_z - shooter.pos_z) / PosScale;
            if (dx * dx + dz * dz > ShotRange * ShotRange)
            {
                return null;
            }
            int damage = Math.Max(0, shooter.tankdata.damage);
            if (shooter.buf_type.Contains((uint)BuffType.AddAttack))
            {
                damage = (int)(damage * AttackBuffRate);
            }
            damage = Math.Min(target.hp, damage);
            target.hp -= damage;
            target.tankdata.lefthp = target.hp;
            target.hitman_id = shooter.player_id;
            shooter.hit_count++;
            shooter.damagesum += (uint)damage;
            shooter.hit_rate = shooter.hit_count * 100 / Math.Max(1u, shooter.fire_count);
            if (target.hp <= 0)
            {
                target.state = TankController.StateDead;
                target.dead_count++;
                shooter.destroy_count++;
            }
            return target;
        }

        /// <summary>Every 0.2 s: the dummy drives to and fro between z 40 and 60 and tells the dungeon; the time is checked.</summary>
        void Tick(Dungeon dungeon)
        {
            if (m_stopped)
            {
                dungeon.timer.Dispose();
                return;
            }
            MsgNotifyFrameSync notify = null;
            List<Msg> told = new List<Msg>();
            lock (dungeon)
            {
                DateTime now = DateTime.UtcNow;
                MsgNotifyClearPickItem gone = new MsgNotifyClearPickItem();
                foreach (KeyValuePair<uint, DateTime> end in new List<KeyValuePair<uint, DateTime>>(dungeon.itemEnds))
                {
                    if (now >= end.Value)
                    {
                        dungeon.items.Remove(end.Key);
                        dungeon.itemEnds.Remove(end.Key);
                        gone.id.Add(end.Key);
                    }
                }
                if (gone.id.Count > 0)
                {
                    told.Add(gone);
                }
                MsgNotifyFrameSync buffs = new MsgNotifyFrameSync();
                foreach (KeyValuePair<uint, DateTime> end in new List<KeyValuePair<uint, DateTime>>(dungeon.attackBuffEnds))
                {
                    DungeonPlayerInfo p;
                    if (now >= end.Value && dungeon.players.TryGetValue(end.Key, out p))
                    {
                        dungeon.attackBuffEnds.Remove(end.Key);
                        p.buf_type.Remove((uint)BuffType.AddAttack);
                        buffs.player_update.Add(p);
                    }
                }
                if (buffs.player_update.Count > 0)
                {
                    told.Add(buffs);
                }
                DungeonPlayerInfo dummy;
                if (!dungeon.over && dungeon.players.TryGetValue(DummyId, out dummy) && dummy.state != TankController.StateDead)
                {
                    float z = dummy.pos_z / PosScale + dungeon.dummyDir * DummySpeed * 0.2f;
                    if (z > 60f || z < 40f)
                    {
                        dungeon.dummyDir = -dungeon.dummyDir;
                    }
                    dummy.pos_z = Mathf.Clamp(z, 40f, 60f) * PosScale;
                    notify = new MsgNotifyFrameSync();
                    notify.data.Add(new PlayerFrameSyncInfo()
                    {
                        frameid = (uint)((DateTime.UtcNow - dungeon.start).TotalSeconds * LogicFrames),
                        playerid = DummyId,
                        posx = (uint)dummy.pos_x,
                        posz = (uint)dummy.pos_z,
                        facex = (uint)PosScale,
                        facez = (uint)((dungeon.dummyDir + 1f) * PosScale),
                    });
                }
            }
            if (notify != null)
            {
                told.Add(notify);
            }
            lock (dungeon)
            {
                MsgUpdateBaseRangeInfo range = BaseRange(dungeon);
                if (range != null)
                {
                    told.Add(range);
                }
            }
            foreach (Msg m in told)
            {
                SendToDungeon(dungeon, m, null);
            }
            CheckEnd(dungeon);
        }

        /// <summary>Ends the match when at most one tank lives or the time is up.</summary>
        void CheckEnd(Dungeon dungeon)
        {
            List<DungeonPlayerInfo> ranked;
            List<Session> sessions;
            lock (dungeon)
            {
                if (dungeon.over)
                {
                    return;
                }
                HashSet<uint> alive = new HashSet<uint>();
                foreach (DungeonPlayerInfo p in dungeon.players.Values)
                {
                    if (p.state != TankController.StateDead)
                    {
                        alive.Add(Side(p));
                    }
                }
                if (alive.Count > 1 && (DateTime.UtcNow - dungeon.start).TotalSeconds < BattleSeconds)
                {
                    return;
                }
                dungeon.over = true;
                dungeon.timer.Dispose();
                ranked = new List<DungeonPlayerInfo>(dungeon.players.Values);
                // the living first, then by tanks destroyed, by damage dealt, by fewest deaths
                ranked.Sort((a, b) =>
                {
                    int c = (a.state == TankController.StateDead).CompareTo(b.state == TankController.StateDead);
                    if (c == 0) c = b.destroy_count.CompareTo(a.destroy_count);
                    if (c == 0) c = b.damagesum.CompareTo(a.damagesum);
                    return c != 0 ? c : a.dead_count.CompareTo(b.dead_count);
                });
                sessions = new List<Session>(dungeon.sessions);
            }
            MsgNotifyRankList rank = new MsgNotifyRankList();
            foreach (DungeonPlayerInfo p in ranked)
            {
                rank.rank_list.Add(p.player_id);
            }
            foreach (Session s in sessions)
            {
                Player player = s.player;
                DungeonPlayerInfo me = ranked.Find(p => p.player_id == player.id);
                if (me == null)
                {
                    continue;
                }
                MsgNotifyGameOver over = new MsgNotifyGameOver() { result = Side(ranked[0]) == Side(me) ? 1 : 2 };
                lock (m_players)
                {
                    bool practice = dungeon.battleType == (uint)BattleType.PRACTICE;
                    me.add_coin = practice ? 0 : (uint)(me.damagesum * MoneyIncRate(me.tankdata.type));
                    me.add_score = practice ? 0 : me.destroy_count;
                    me.exp = me.add_score;
                    player.info.coinnum += me.add_coin;
                    player.info.score += (int)me.add_score;
                    AddExp(player, (int)me.exp);
                    LegionWarOver(dungeon, player, me, over);
                }
                try
                {
                    s.Send(new MsgNotifyDungeonPlayerInfo() { data = me });
                    s.Send(rank);
                    s.Send(over);
                    s.Send(new MsgUpdatePlayer() { playerinfo = player.info });
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                }
            }
            SendToViewers(dungeon, rank);
        }

        void SendToViewers(Dungeon dungeon, Msg msg)
        {
            List<Session> viewers;
            lock (dungeon)
            {
                viewers = new List<Session>(dungeon.viewers);
            }
            foreach (Session s in viewers)
            {
                s.Send(msg);
                s.Send(new MsgNotifyGameOver() { result = 0 });
            }
        }

        /// <summary>Out of the dungeon (or the watch); a player in none is out already.</summary>
        void OnRequestLeaveDungeon(Session session, Msg msg)
        {
            if (session.player == null)
            {
                return;
            }
            LeaveDungeon(session.player);
            session.Send(new MsgResponseLeaveDungeon());
        }

        /// <summary>
        /// Takes the player out of its dungeon, telling the others, and out of any dungeon it watches;
        /// a dungeon left with no player ends. Also at scene login: a new link starts out of battle.
        /// </summary>
        void LeaveDungeon(Player player)
        {
            Dungeon dungeon;
            List<Dungeon> watched = new List<Dungeon>();
            lock (m_dungeons)
            {
                dungeon = player.dungeon;
                player.dungeon = null;
                foreach (Dungeon d in m_dungeons)
                {
                    lock (d)
                    {
                        if (d.viewers.RemoveAll(v => v.player == player) > 0)
                        {
                            watched.Add(d);
                        }
                    }
                }
            }
            foreach (Dungeon d in watched)
            {
                SendToDungeon(d, Viewers(d, "", player.info.name), null);
            }
            if (dungeon == null)
            {
                return;
            }
            bool empty;
            lock (dungeon)
            {
                dungeon.sessions.RemoveAll(s => s.player == player);
                dungeon.players.Remove(player.id);
                empty = dungeon.sessions.Count == 0;
            }
            SendToDungeon(dungeon, new MsgNotifyPlayerLeave() { playerid = player.id }, null);
            if (empty)
            {
                lock (m_dungeons)
                {
                    m_dungeons.Remove(dungeon);
                }
                lock (dungeon)
                {
                    dungeon.over = true;
                    dungeon.timer.Dispose();
                }
                return;
            }
            CheckEnd(dungeon);
        }

        /// <summary>The dungeon the asked player fights in (dungeonid 0 when none).</summary>
        void OnRequestFindDungeon(Session session, Msg msg)
        {
            MsgRequestFindDungeon request = (MsgRequestFindDungeon)msg;
            Session other = SessionOf(request.playerid);
            Dungeon dungeon = other != null ? other.player.dungeon : null;
            session.Send(new MsgResponseFindDungeon() { playerid = request.playerid, dungeonid = dungeon != null && !dungeon.over ? dungeon.id : 0 });
        }

        /// <summary>A viewer gets the dungeon and its frames, and the dungeon's players learn its name (MsgNotifyViewer).</summary>
        void WatchDungeon(Session session, uint dungeonId)
        {
            Dungeon dungeon;
            lock (m_dungeons)
            {
                dungeon = m_dungeons.Find(d => d.id == dungeonId && !d.over);
            }
            if (dungeon == null || session.player.dungeon != null)
            {
                session.Send(new MsgResponseEnterDungeon() { failreason = "该战斗已结束" });
                return;
            }
            lock (dungeon)
            {
                dungeon.viewers.Add(session);
            }
            SendDungeon(session, dungeon);
            SendToDungeon(dungeon, Viewers(dungeon, session.player.info.name, ""), null);
        }

        static MsgNotifyViewer Viewers(Dungeon dungeon, string added, string removed)
        {
            MsgNotifyViewer viewer = new MsgNotifyViewer() { add_name = added, remove_name = removed };
            lock (dungeon)
            {
                foreach (Session s in dungeon.viewers)
                {
                    viewer.view_names.Add(s.player.info.name);
                }
            }
            return viewer;
        }

        /// <summary>Diamonds (goldnum) one purchase of fuel costs: no table of the client names a price.</summary>
        public const uint EnergyPrice = 20;

        /// <summary>
        /// MsgBuyEnergy (action 1) fills the fuel up to the level's Energy (PlayerLevel) for EnergyPrice
        /// diamonds, BuyEnergyTimes (VipLevel) times a day; the answer is MsgBuyEnergy with action the
        /// result code (0 done), then the player's info.
        /// </summary>
        void OnBuyEnergy(Session session, Msg msg)
        {
            Player player = session.player;
            if (player == null || ((MsgBuyEnergy)msg).action != 1)
            {
                return;
            }
            game_common.ErrorCodes result = game_common.ErrorCodes.NO_ERROR;
            lock (m_players)
            {
                if (player.energyDay != DateTime.UtcNow.Date)
                {
                    player.energyDay = DateTime.UtcNow.Date;
                    player.energyBuysToday = 0;
                }
                string[] level = FindRow("PlayerLevel", (int)player.info.level);
                string[] vip = VipRow(player.info.viplevel);
                int cap = level != null ? int.Parse(level[3]) : 0;
                if (player.info.energy >= cap)
                {
                    result = game_common.ErrorCodes.ENERGY_FULL;
                }
                else if (vip == null || player.energyBuysToday >= int.Parse(vip[4]))
                {
                    result = game_common.ErrorCodes.BUY_ENERGY_NO_TIMES;
                }
                else if (player.info.goldnum < EnergyPrice)
                {
                    result = game_common.ErrorCodes.NOT_ENOUGH_DIAMOND;
                }
                else
                {
                    player.info.goldnum -= EnergyPrice;
                    player.info.energy = cap;
                    player.energyBuysToday++;
                }
            }
            session.Send(new MsgBuyEnergy() { action = (int)result });
            session.Send(new MsgUpdatePlayer() { playerinfo = player.info });
        }

        /// <summary>The MoneyIncRate of a tank type from TankBaseInfo (column 17), 1 when it has no row.</summary>
        static float MoneyIncRate(int type)
        {
            string[] row = TankRow(type);
            return row != null ? float.Parse(row[17], System.Globalization.CultureInfo.InvariantCulture) : 1f;
        }

        /// <summary>A tank of that type at full HP from its TankBaseInfo row, null when it has none.</summary>
        static TankData ConfigTank(int type)
        {
            string[] row = TankRow(type);
            return row == null ? null : TankFromRow(row);
        }

        /// <summary>The TankBaseInfo row of a tank type, null when it has none.</summary>
        static string[] TankRow(int type)
        {
            string[] row = FindRow("TankBaseInfo", type);
            return row != null && row.Length > 17 ? row : null;
        }
    }
}
