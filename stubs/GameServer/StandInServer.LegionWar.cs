// Stand-in game server, legion war part: the cities of the war, their strong points and holders,
// the two legion war battles and the legions' war scores.
using System.Collections.Generic;
using game_common.net_msg;
using ProtoBuf.Net;

namespace GameServer
{
    /// <summary>
    /// For legion members only (others get no answer, or a refusal). The war is on at all hours
    /// (MsgIsGuildBattleTime gbvalue 1). The cities are the rows of GuildBattleCity, each with every
    /// strong point of GuildBattleStrongPoint at its Hp; MsgGBGetCityOccupyInfo is answered with a
    /// GBCityInfo a city: its holder (none at the start) and its points' hp left, attackers and
    /// defenders (the players now in the point's battles whose legion does or does not hold the city).
    /// MsgJoinGuildBattle2 enters a strong point's battle (LEGION_WAR_2), MsgGuildBattle1Match (option:
    /// the city) the legion match (LEGION_WAR_1, with the base); either battle is the melee's with the
    /// legion's players (camp 1, all in one battle of their legion there) against the dummy (camp 2).
    /// An attack on a city another legion holds alerts that legion's online members
    /// (MsgStrongPointAlert). A won battle gives each winner the city's RichValue in wealth
    /// (guild_point, in MsgNotifyGameOver) and as war score; at a strong point of a city its legion does
    /// not hold, the winner's damage also comes off the point's hp, and a point brought to 0 gives the
    /// city to that legion, its points at full hp again (so a city no one holds goes to the first
    /// legion that wins enough there). MsgGBGuildScores is answered with one a legion: the sum of its
    /// members' war scores.
    /// </summary>
    public sealed partial class StandInServer
    {
        public sealed partial class Player
        {
            public uint warScore;
        }

        public sealed partial class Dungeon
        {
            /// <summary>A legion war battle's legion, city and strong point (0 in the match).</summary>
            public string legion;
            public WarCity city;
            public uint spId;
        }

        /// <summary>A city of the war: its GuildBattleCity row, its holder and the hp left of each strong point.</summary>
        public sealed class WarCity
        {
            public uint id;
            public int richValue;
            public string holder = "";
            public readonly SortedDictionary<uint, int> hp = new SortedDictionary<uint, int>();
        }

        readonly List<WarCity> m_cities = new List<WarCity>();

        void RegisterLegionWar()
        {
            foreach (string[] row in ReadTable("GuildBattleCity"))
            {
                WarCity city = new WarCity() { id = uint.Parse(row[0]), richValue = int.Parse(row[3]) };
                FillPoints(city);
                m_cities.Add(city);
            }
            sceneHandlers[typeof(MsgIsGuildBattleTime)] = (s, m) => { if (InLegion(s)) s.Send(new MsgIsGuildBattleTime() { gbvalue = 1 }); };
            sceneHandlers[typeof(MsgGBGetCityOccupyInfo)] = OnGetCityOccupyInfo;
            sceneHandlers[typeof(MsgGBGuildScores)] = OnGuildScores;
            sceneHandlers[typeof(MsgJoinGuildBattle2)] = OnJoinGuildBattle2;
            sceneHandlers[typeof(MsgGuildBattle1Match)] = OnGuildBattle1Match;
        }

        static void FillPoints(WarCity city)
        {
            foreach (string[] point in ReadTable("GuildBattleStrongPoint"))
            {
                city.hp[uint.Parse(point[0])] = int.Parse(point[1]);
            }
        }

        bool InLegion(Session session)
        {
            return session.player != null && GuildOf(session.player) != null;
        }

        WarCity CityOf(uint id)
        {
            return m_cities.Find(c => c.id == id);
        }

        void OnGetCityOccupyInfo(Session session, Msg msg)
        {
            if (!InLegion(session))
            {
                return;
            }
            List<Dungeon> battles;
            lock (m_dungeons)
            {
                battles = m_dungeons.FindAll(d => !d.over && d.battleType == (uint)BattleType.LEGION_WAR_2);
            }
            foreach (WarCity city in m_cities)
            {
                GBCityInfo info = new GBCityInfo() { cityid = city.id };
                lock (m_cities)
                {
                    info.guildname = city.holder;
                    foreach (KeyValuePair<uint, int> point in city.hp)
                    {
                        info.strongpoints.Add(new GBStrongPointInfo() { spid = point.Key, hp = (uint)point.Value });
                    }
                }
                foreach (Dungeon d in battles.FindAll(d => d.city == city))
                {
                    GBStrongPointInfo point = info.strongpoints.Find(p => p.spid == d.spId);
                    lock (d)
                    {
                        if (d.legion == info.guildname)
                        {
                            point.defensenum += (uint)d.sessions.Count;
                        }
                        else
                        {
                            point.attacknum += (uint)d.sessions.Count;
                        }
                    }
                }
                session.Send(info);
            }
        }

        void OnGuildScores(Session session, Msg msg)
        {
            if (!InLegion(session))
            {
                return;
            }
            List<MsgGBGuildScores> scores = new List<MsgGBGuildScores>();
            lock (guilds)
            {
                foreach (Guild guild in guilds)
                {
                    MsgGBGuildScores score = new MsgGBGuildScores() { guildname = guild.name };
                    foreach (uint id in guild.members)
                    {
                        Player member = PlayerById(id);
                        score.guildscore += member != null ? member.warScore : 0;
                    }
                    scores.Add(score);
                }
            }
            foreach (MsgGBGuildScores score in scores)
            {
                session.Send(score);
            }
        }

        void OnJoinGuildBattle2(Session session, Msg msg)
        {
            MsgJoinGuildBattle2 join = (MsgJoinGuildBattle2)msg;
            WarCity city = CityOf(join.cityid);
            string fail = !InLegion(session) ? "没有加入军团" : city == null || !city.hp.ContainsKey(join.spid) ? "没有这个据点"
                : EnterLegionWar(session, (uint)BattleType.LEGION_WAR_2, city, join.spid);
            if (fail != null)
            {
                session.Send(new MsgResponseEnterDungeon() { failreason = fail, battletype = (uint)BattleType.LEGION_WAR_2 });
                return;
            }
            string holder;
            lock (m_cities)
            {
                holder = city.holder;
            }
            List<uint> alerted = new List<uint>();
            lock (guilds)
            {
                Guild held = guilds.Find(g => g.name == holder && holder != session.player.info.guild_name);
                if (held != null)
                {
                    alerted.AddRange(held.members);
                }
            }
            foreach (uint id in alerted)
            {
                Session s = SessionOf(id);
                if (s != null)
                {
                    s.Send(new MsgStrongPointAlert());
                }
            }
        }

        void OnGuildBattle1Match(Session session, Msg msg)
        {
            WarCity city = CityOf(((MsgGuildBattle1Match)msg).option);
            string fail = !InLegion(session) ? "没有加入军团" : city == null ? "没有这座城市"
                : EnterLegionWar(session, (uint)BattleType.LEGION_WAR_1, city, 0);
            if (fail != null)
            {
                session.Send(new MsgGuildBattle1Match() { fail_reason = fail });
            }
        }

        /// <summary>
        /// Puts the player on its legion's side (camp 1) in the open battle of its legion at that city
        /// and strong point, or in a new one against the dummy (camp 2); the refusal, or null.
        /// </summary>
        string EnterLegionWar(Session session, uint battleType, WarCity city, uint spId)
        {
            Player player = session.player;
            TankData tank = player.info.tankdata;
            string legion = player.info.guild_name;
            Dungeon dungeon;
            DungeonPlayerInfo me;
            lock (m_dungeons)
            {
                if (player.dungeon != null)
                {
                    return "已在战斗中";
                }
                if (tank == null)
                {
                    return "没有可以出战的坦克";
                }
                dungeon = m_dungeons.Find(d => !d.over && d.battleType == battleType && d.legion == legion && d.city == city && d.spId == spId);
                if (dungeon == null)
                {
                    dungeon = NewDungeon(battleType, tank);
                    dungeon.players[DummyId].camp = DummyCamp;
                    dungeon.legion = legion;
                    dungeon.city = city;
                    dungeon.spId = spId;
                }
                me = AddToDungeon(session, dungeon, tank, TeamCamp);
            }
            SendEntered(session, dungeon, me);
            return null;
        }

        /// <summary>A legion war battle's end for one of its players (under the players' lock): the winner's wealth, score and, at a strong point, the city.</summary>
        void LegionWarOver(Dungeon dungeon, Player player, DungeonPlayerInfo me, MsgNotifyGameOver over)
        {
            if (dungeon.city == null || over.result != 1)
            {
                return;
            }
            over.guild_point = dungeon.city.richValue;
            player.info.guild_point += (uint)over.guild_point;
            player.warScore += (uint)over.guild_point;
            lock (m_cities)
            {
                WarCity city = dungeon.city;
                if (dungeon.battleType != (uint)BattleType.LEGION_WAR_2 || city.holder == dungeon.legion)
                {
                    return;
                }
                city.hp[dungeon.spId] -= (int)me.damagesum;
                if (city.hp[dungeon.spId] <= 0)
                {
                    city.holder = dungeon.legion;
                    FillPoints(city);
                }
            }
        }
    }
}
