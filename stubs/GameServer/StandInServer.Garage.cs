// Stand-in game server, the garage's part: tanks, blueprints, part upgrades, paints and decals,
// priced and conditioned by the same config tables the client reads.
using System;
using System.Collections.Generic;
using System.IO;
using game_common;
using game_common.net_msg;
using ProtoBuf.Net;
using UnityEngine;

namespace GameServer
{
    public sealed partial class StandInServer
    {
        public sealed partial class Player
        {
            /// <summary>Blueprints unlocked (tank types), the unlock progress by condition type, the part levels by tank.</summary>
            public readonly HashSet<int> unlockedBlueprints = new HashSet<int>();
            public readonly int[] unlockProgress = new int[2];
            public readonly Dictionary<int, TankBlueprintData> blueprints = new Dictionary<int, TankBlueprintData>();
            public bool garageReady;
        }

        /// <summary>Seconds a coat or decal bought lasts when its row gives none; the client reads 4399 as "for ever".</summary>
        public const uint ForeverTime = 4399;

        /// <summary>Highest part level (GameUtil.TANK_MAX_STRE on the client).</summary>
        public const int MaxPartLevel = 8;

        partial void RegisterGarage()
        {
            sceneHandlers[typeof(MsgUpdateTankInfo)] = OnGarageUpdateTankInfo;
            sceneHandlers[typeof(MsgUpdateBlueprintInfo)] = OnGarageUpdateBlueprintInfo;
            sceneHandlers[typeof(MsgBlueprintProgress)] = (s, m) => Garage(s, p => s.Send(Progress(p)));
            sceneHandlers[typeof(MsgEquipTank)] = OnEquipTank;
            sceneHandlers[typeof(MsgBuyTank)] = OnBuyTank;
            sceneHandlers[typeof(MsgBuyTankSuper)] = OnBuyTankSuper;
            sceneHandlers[typeof(MsgUnlockBlueprint)] = OnUnlockBlueprint;
            sceneHandlers[typeof(MsgUpBlueprintQuality)] = OnUpBlueprintQuality;
            sceneHandlers[typeof(MsgBuyCoating)] = OnBuyCoating;
            sceneHandlers[typeof(MsgEquipCoating)] = OnEquipCoating;
            sceneHandlers[typeof(MsgBuySign)] = OnBuySign;
            sceneHandlers[typeof(MsgEquipSign)] = OnEquipSign;
            sceneHandlers[typeof(MsgSellTank)] = OnSellTank;
            m_onSceneLogin.Add(session => Garage(session, p =>
            {
                session.Send(TankInfo(p, -1));
                session.Send(BlueprintInfo(p, -1));
                session.Send(Progress(p));
            }));
        }

        #region tables
        static readonly Dictionary<string, Dictionary<int, Dictionary<string, string>>> s_tables = new Dictionary<string, Dictionary<int, Dictionary<string, string>>>();

        /// <summary>The rows of a config table (Resources XML/&lt;name&gt;: a title line, the column names, the rows) by their first column.</summary>
        static Dictionary<int, Dictionary<string, string>> Table(string name)
        {
            lock (s_tables)
            {
                Dictionary<int, Dictionary<string, string>> rows;
                if (s_tables.TryGetValue(name, out rows))
                {
                    return rows;
                }
                rows = new Dictionary<int, Dictionary<string, string>>();
                s_tables[name] = rows;
                string[] names;
                foreach (string[] row in ReadTable(name, out names))
                {
                    Dictionary<string, string> cells = new Dictionary<string, string>();
                    for (int i = 0; i < row.Length && i < names.Length; i++)
                    {
                        cells[names[i]] = row[i];
                    }
                    int key;
                    if (row.Length > 0 && int.TryParse(row[0], out key))
                    {
                        rows[key] = cells;
                    }
                }
                return rows;
            }
        }

        static Dictionary<string, string> Row(string table, int key)
        {
            Dictionary<string, string> row;
            return Table(table).TryGetValue(key, out row) ? row : null;
        }

        static int Int(Dictionary<string, string> row, string column)
        {
            string cell;
            int value;
            return row != null && row.TryGetValue(column, out cell) && int.TryParse(cell, out value) ? value : 0;
        }

        /// <summary>The upgrade table of a part (TankPartType: 1 gun, 2 armour, 3 engine, 4 turret).</summary>
        static string UpTable(int part)
        {
            switch (part)
            {
                case 1: return "UpDamageConfig";
                case 2: return "UpMaxhpConfig";
                case 3: return "UpSpeedMoveConfig";
                case 4: return "UpReloadConfig";
            }
            return null;
        }
        #endregion

        #region player state
        /// <summary>Runs an action on the session's player under the players' lock, the garage state made first.</summary>
        void Garage(Session session, Action<Player> action)
        {
            Player player = session.player;
            if (player == null)
            {
                return;
            }
            lock (m_players)
            {
                if (!player.garageReady)
                {
                    player.garageReady = true;
                    foreach (TankData tank in player.tanks)
                    {
                        CompleteTank(tank);
                        player.unlockedBlueprints.Add(tank.type);
                    }
                    if (player.info.tankdata != null)
                    {
                        CompleteTank(player.info.tankdata);
                    }
                }
                action(player);
            }
        }

        static TankData Owned(Player player, int type)
        {
            return player.tanks.Find(t => t.type == type);
        }

        TankData Battling(Player player)
        {
            return Owned(player, player.info.curtanktype);
        }

        /// <summary>The stats a tank row gives, for the fields the start tanks leave unset.</summary>
        static void CompleteTank(TankData tank)
        {
            Dictionary<string, string> info = Row("BlueprintTankBaseInfo", tank.type) ?? Row("TimeTankBaseInfo", tank.type);
            if (tank.type_curcoating < 0) tank.type_curcoating = 0;
            if (tank.type_cursign < 0) tank.type_cursign = 0;
            if (tank.quality < 0) tank.quality = 1;
            if (tank.crit_rate < 0) tank.crit_rate = 0;
            if (tank.miss_rate < 0) tank.miss_rate = 0;
            if (info == null)
            {
                return;
            }
            if (tank.range < 0) tank.range = Int(info, "Range");
            if (tank.fighting_value < 0) tank.fighting_value = Int(info, "FightingValue");
            if (tank.realfighting_value < 0) tank.realfighting_value = Int(info, "FightingRate");
            if (tank.sellcoin < 0) tank.sellcoin = Int(info, "Coin") / 2;
        }

        /// <summary>A new tank of that type: its stats from TankBaseInfo (the timed table's lower bounds for a super tank).</summary>
        static TankData NewTank(int type)
        {
            TankData tank = new TankData() { type = type };
            Dictionary<string, string> row = Row("TankBaseInfo", type);
            if (row != null)
            {
                tank.maxhp = Int(row, "MaxHp");
                tank.damage = Int(row, "Damage");
                tank.reload_cd = Int(row, "ReloadCd");
                tank.speed_move = Int(row, "SpeedMove");
                tank.rotation_body = Int(row, "RotationBody");
                tank.rotation_turret = Int(row, "RotationTurret");
            }
            else if ((row = Row("TimeTankBaseInfo", type)) != null)
            {
                tank.maxhp = int.Parse(row["MaxHp"].Split(',')[0]);
                tank.damage = int.Parse(row["Damage"].Split(',')[0]);
                tank.reload_cd = int.Parse(row["ReloadCd"].Split(',')[0]);
                tank.speed_move = int.Parse(row["SpeedMove"].Split(',')[0]);
                tank.rotation_body = Int(row, "RotationBody");
                tank.rotation_turret = Int(row, "RotationTurret");
                if (Int(row, "LimitType") == 1)
                {
                    tank.expiretime = Now() + (uint)Int(row, "LimitValue");
                }
                else
                {
                    tank.lefttimes = (uint)Int(row, "LimitValue");
                }
            }
            tank.lefthp = tank.maxhp;
            CompleteTank(tank);
            return tank;
        }

        static uint Now()
        {
            return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>A blueprint is unlocked when the player unlocked it, owns the tank, or its unlock row asks for nothing.</summary>
        static bool BlueprintUnlocked(Player player, int type)
        {
            if (player.unlockedBlueprints.Contains(type))
            {
                return true;
            }
            Dictionary<string, string> unlock = Row("BlueprintUnLockConfig", Int(Row("BlueprintTankBaseInfo", type), "Unlock"));
            return unlock != null && Int(unlock, "ConNum") == 0;
        }

        static TankBlueprintData Blueprint(Player player, int type)
        {
            TankBlueprintData data;
            if (!player.blueprints.TryGetValue(type, out data))
            {
                data = new TankBlueprintData() { type = type, level_damage = 1, level_maxhp = 1, level_speed_move = 1, level_reload_cd = 1 };
                player.blueprints.Add(type, data);
            }
            return data;
        }
        #endregion

        #region answers
        MsgUpdateTankInfo TankInfo(Player player, int type)
        {
            MsgUpdateTankInfo info = new MsgUpdateTankInfo() { type = type, curtanktype = player.info.curtanktype };
            foreach (TankData tank in player.tanks)
            {
                (tank.type > 100 ? info.tanksuperdata : info.tankdata).Add(CopyTank(tank));
            }
            return info;
        }

        /// <summary>The part levels of the player's regular tanks.</summary>
        static MsgUpdateBlueprintInfo BlueprintInfo(Player player, int type)
        {
            MsgUpdateBlueprintInfo info = new MsgUpdateBlueprintInfo() { type = type };
            foreach (TankData tank in player.tanks)
            {
                if (tank.type <= 100)
                {
                    info.blueprintdata.Add(Blueprint(player, tank.type));
                }
            }
            return info;
        }

        /// <summary>The unlock progress by condition type, and by tank type 1 when its blueprint is unlocked.</summary>
        static MsgBlueprintProgress Progress(Player player)
        {
            MsgBlueprintProgress progress = new MsgBlueprintProgress();
            progress.progress_data.AddRange(player.unlockProgress);
            int max = 0;
            foreach (int type in Table("BlueprintTankBaseInfo").Keys)
            {
                max = Math.Max(max, type);
            }
            for (int type = 0; type <= max; type++)
            {
                progress.unlock_tank.Add(type > 0 && BlueprintUnlocked(player, type) ? 1 : 0);
            }
            return progress;
        }

        void SendPlayerAndTanks(Session session, Player player, int type)
        {
            player.info.tankdata = Battling(player) != null ? CopyTank(Battling(player)) : player.info.tankdata;
            session.Send(new MsgUpdatePlayer() { playerinfo = player.info });
            session.Send(TankInfo(player, type));
        }

        static string Reason(ErrorCodes code)
        {
            return code.ToString();
        }
        #endregion

        #region tanks
        void OnGarageUpdateTankInfo(Session session, Msg msg)
        {
            int type = ((MsgUpdateTankInfo)msg).type;
            Garage(session, p => session.Send(TankInfo(p, type)));
        }

        void OnGarageUpdateBlueprintInfo(Session session, Msg msg)
        {
            int type = ((MsgUpdateBlueprintInfo)msg).type;
            Garage(session, p => session.Send(BlueprintInfo(p, type)));
        }

        /// <summary>An owned tank becomes the battling tank.</summary>
        void OnEquipTank(Session session, Msg msg)
        {
            MsgEquipTank request = (MsgEquipTank)msg;
            Garage(session, p =>
            {
                if (Owned(p, request.type) == null)
                {
                    session.Send(new MsgEquipTank() { type = request.type, reason = Reason(ErrorCodes.TANK_NOT_OWNED) });
                    return;
                }
                p.info.curtanktype = request.type;
                session.Send(new MsgEquipTank() { type = request.type });
                SendPlayerAndTanks(session, p, request.type);
            });
        }

        /// <summary>A regular tank whose blueprint is unlocked, bought for its Coin (BlueprintTankBaseInfo) in coins.</summary>
        void OnBuyTank(Session session, Msg msg)
        {
            MsgBuyTank request = (MsgBuyTank)msg;
            Garage(session, p =>
            {
                Dictionary<string, string> info = Row("BlueprintTankBaseInfo", request.type);
                int price = Int(info, "Coin");
                ErrorCodes result = ErrorCodes.NO_ERROR;
                if (info == null)
                {
                    result = ErrorCodes.TANK_UNKNOWN;
                }
                else if (Owned(p, request.type) != null)
                {
                    result = ErrorCodes.TANK_ALREADY_OWNED;
                }
                else if (!BlueprintUnlocked(p, request.type))
                {
                    result = ErrorCodes.BLUEPRINT_LOCKED;
                }
                else if (p.info.coinnum < price)
                {
                    result = ErrorCodes.GARAGE_NOT_ENOUGH_COIN;
                }
                if (result != ErrorCodes.NO_ERROR)
                {
                    session.Send(new MsgBuyTank() { type = request.type, costtype = request.costtype, reason = Reason(result) });
                    return;
                }
                p.info.coinnum -= (uint)price;
                p.tanks.Add(NewTank(request.type));
                p.unlockedBlueprints.Add(request.type);
                session.Send(new MsgBuyTank() { type = request.type, costtype = request.costtype });
                SendPlayerAndTanks(session, p, request.type);
                session.Send(BlueprintInfo(p, request.type));
                session.Send(Progress(p));
            });
        }

        /// <summary>A timed tank for its Fortune (TimeTankBaseInfo) in the currency of its PriceType: 2 coins, otherwise diamonds.</summary>
        void OnBuyTankSuper(Session session, Msg msg)
        {
            MsgBuyTankSuper request = (MsgBuyTankSuper)msg;
            Garage(session, p =>
            {
                Dictionary<string, string> info = Row("TimeTankBaseInfo", request.type);
                int price = Int(info, "Fortune");
                bool coin = Int(info, "PriceType") == 2;
                ErrorCodes result = ErrorCodes.NO_ERROR;
                TankData owned = Owned(p, request.type);
                if (info == null)
                {
                    result = ErrorCodes.TANK_UNKNOWN;
                }
                else if ((coin ? p.info.coinnum : p.info.goldnum) < price)
                {
                    result = coin ? ErrorCodes.GARAGE_NOT_ENOUGH_COIN : ErrorCodes.NOT_ENOUGH_DIAMOND;
                }
                if (result != ErrorCodes.NO_ERROR)
                {
                    session.Send(new MsgBuyTankSuper() { type = request.type, reason = Reason(result) });
                    return;
                }
                if (coin) p.info.coinnum -= (uint)price; else p.info.goldnum -= (uint)price;
                if (owned != null)
                {
                    p.tanks.Remove(owned);
                }
                p.tanks.Add(NewTank(request.type));
                session.Send(new MsgBuyTankSuper() { type = request.type });
                SendPlayerAndTanks(session, p, request.type);
            });
        }

        /// <summary>
        /// Unlocks a blueprint (BlueprintUnLockConfig of the tank's Unlock): action 1 pays its Gold in
        /// diamonds, action 2 needs the progress of its ConType to reach ConNum.
        /// </summary>
        void OnUnlockBlueprint(Session session, Msg msg)
        {
            MsgUnlockBlueprint request = (MsgUnlockBlueprint)msg;
            Garage(session, p =>
            {
                Dictionary<string, string> unlock = Row("BlueprintUnLockConfig", Int(Row("BlueprintTankBaseInfo", request.type), "Unlock"));
                ErrorCodes result = ErrorCodes.NO_ERROR;
                int conType = Int(unlock, "ConType");
                if (unlock == null)
                {
                    result = ErrorCodes.TANK_UNKNOWN;
                }
                else if (request.action == 1 && p.info.goldnum < Int(unlock, "Gold"))
                {
                    result = ErrorCodes.NOT_ENOUGH_DIAMOND;
                }
                else if (request.action != 1 && (conType >= p.unlockProgress.Length || p.unlockProgress[conType] < Int(unlock, "ConNum")))
                {
                    result = ErrorCodes.UNLOCK_CONDITION_NOT_MET;
                }
                if (result != ErrorCodes.NO_ERROR)
                {
                    session.Send(new MsgUnlockBlueprint() { type = request.type, action = request.action, ret = (int)result, reason = Reason(result) });
                    return;
                }
                if (request.action == 1 && !p.unlockedBlueprints.Contains(request.type))
                {
                    p.info.goldnum -= (uint)Int(unlock, "Gold");
                }
                p.unlockedBlueprints.Add(request.type);
                session.Send(new MsgUnlockBlueprint() { type = request.type, action = request.action });
                session.Send(new MsgUpdatePlayer() { playerinfo = p.info });
                session.Send(Progress(p));
            });
        }

        /// <summary>
        /// Raises a part of an owned tank one level: the row tank*100+level of the part's Up*Config
        /// costs MakeCoin coins and ItemNum of RequireItem from the bag, adds UpAttribute to the part's
        /// stat (takes it off the reload time).
        /// </summary>
        void OnUpBlueprintQuality(Session session, Msg msg)
        {
            MsgUpBlueprintQuality request = (MsgUpBlueprintQuality)msg;
            Garage(session, p =>
            {
                TankData tank = Owned(p, request.type);
                string table = UpTable(request.pos);
                TankBlueprintData blueprint = tank != null ? Blueprint(p, request.type) : null;
                int level = blueprint == null ? 0 : request.pos == 1 ? blueprint.level_damage : request.pos == 2 ? blueprint.level_maxhp
                    : request.pos == 3 ? blueprint.level_speed_move : blueprint.level_reload_cd;
                Dictionary<string, string> row = table == null ? null : Row(table, request.type * 100 + level);
                ErrorCodes result = ErrorCodes.NO_ERROR;
                if (tank == null || request.type > 100)
                {
                    result = ErrorCodes.TANK_NOT_OWNED;
                }
                else if (row == null || level >= MaxPartLevel)
                {
                    result = ErrorCodes.PART_AT_MAX;
                }
                else if (Count(p, Int(row, "RequireItem")) < Int(row, "ItemNum"))
                {
                    result = ErrorCodes.GARAGE_NOT_ENOUGH_MATERIAL;
                }
                else if (p.info.coinnum < Int(row, "MakeCoin"))
                {
                    result = ErrorCodes.GARAGE_NOT_ENOUGH_COIN;
                }
                if (result != ErrorCodes.NO_ERROR)
                {
                    session.Send(new MsgUpBlueprintQuality() { type = request.type, pos = request.pos, ret = (int)result, reason = Reason(result) });
                    return;
                }
                p.info.coinnum -= (uint)Int(row, "MakeCoin");
                if (Int(row, "ItemNum") > 0)
                {
                    TakeItem(p, Int(row, "RequireItem"), Int(row, "ItemNum"));
                    SendBag(session);
                }
                int up = Int(row, "UpAttribute");
                switch (request.pos)
                {
                    case 1: blueprint.level_damage++; tank.damage += up; break;
                    case 2: blueprint.level_maxhp++; tank.maxhp += up; tank.lefthp = tank.maxhp; break;
                    case 3: blueprint.level_speed_move++; tank.speed_move += up; break;
                    default: blueprint.level_reload_cd++; tank.reload_cd = Math.Max(0, tank.reload_cd - up); break;
                }
                session.Send(new MsgUpBlueprintQuality() { type = request.type, pos = request.pos, itemid = request.itemid, num = request.num });
                session.Send(BlueprintInfo(p, request.type));
                SendPlayerAndTanks(session, p, request.type);
            });
        }

        /// <summary>Sells an owned tank that is not the battling one for its sellcoin.</summary>
        void OnSellTank(Session session, Msg msg)
        {
            MsgSellTank request = (MsgSellTank)msg;
            Garage(session, p =>
            {
                TankData tank = Owned(p, request.type);
                ErrorCodes result = tank == null ? ErrorCodes.TANK_NOT_OWNED
                    : tank.type == p.info.curtanktype ? ErrorCodes.TANK_IS_BATTLING : ErrorCodes.NO_ERROR;
                if (result != ErrorCodes.NO_ERROR)
                {
                    session.Send(new MsgSellTank() { type = request.type, action = request.action, ret = (int)result, reason = Reason(result) });
                    return;
                }
                p.tanks.Remove(tank);
                p.info.coinnum += (uint)Math.Max(0, tank.sellcoin);
                session.Send(new MsgSellTank() { type = request.type, action = request.action });
                SendPlayerAndTanks(session, p, request.type);
            });
        }
        #endregion

        #region paints and decals
        /// <summary>
        /// Buys a coat (message type = the coat's Type in Coats) for the battling tank: its Price in
        /// diamonds; it is kept in the tank's time_coats with the time it was bought.
        /// </summary>
        void OnBuyCoating(Session session, Msg msg)
        {
            int type = ((MsgBuyCoating)msg).type;
            Garage(session, p =>
            {
                ErrorCodes result = BuyDecoration(p, "Coats", type, t => t.time_coats);
                session.Send(new MsgBuyCoating() { type = type, ret = (int)result, reason = result == ErrorCodes.NO_ERROR ? "" : Reason(result) });
                if (result == ErrorCodes.NO_ERROR)
                {
                    SendPlayerAndTanks(session, p, p.info.curtanktype);
                }
            });
        }

        void OnBuySign(Session session, Msg msg)
        {
            int type = ((MsgBuySign)msg).type;
            Garage(session, p =>
            {
                ErrorCodes result = BuyDecoration(p, "Signs", type, t => t.time_signs);
                session.Send(new MsgBuySign() { type = type, ret = (int)result, reason = result == ErrorCodes.NO_ERROR ? "" : Reason(result) });
                if (result == ErrorCodes.NO_ERROR)
                {
                    SendPlayerAndTanks(session, p, p.info.curtanktype);
                }
            });
        }

        ErrorCodes BuyDecoration(Player p, string table, int type, Func<TankData, List<TimeData>> times)
        {
            Dictionary<string, string> row = Row(table, type);
            TankData tank = Battling(p);
            if (row == null || tank == null)
            {
                return ErrorCodes.DECORATION_UNKNOWN;
            }
            TimeData owned = times(tank).Find(t => t.type == type && t.time != 0);
            if (owned != null && (owned.time == ForeverTime || Now() - owned.time < (uint)Int(row, "Time")))
            {
                return ErrorCodes.DECORATION_ALREADY_OWNED;
            }
            if (p.info.goldnum < Int(row, "Price"))
            {
                return ErrorCodes.NOT_ENOUGH_DIAMOND;
            }
            p.info.goldnum -= (uint)Int(row, "Price");
            times(tank).RemoveAll(t => t.type == type);
            times(tank).Add(new TimeData() { type = type, time = Int(row, "Time") > 0 ? Now() : ForeverTime });
            return ErrorCodes.NO_ERROR;
        }

        /// <summary>The battling tank puts on a coat it owns (0 is its own paint).</summary>
        void OnEquipCoating(Session session, Msg msg)
        {
            int type = ((MsgEquipCoating)msg).type;
            Garage(session, p =>
            {
                TankData tank = Battling(p);
                bool owned = tank != null && (type == 0 || tank.time_coats.Exists(t => t.type == type && t.time != 0));
                if (!owned)
                {
                    session.Send(new MsgEquipCoating() { type = type, ret = (int)ErrorCodes.DECORATION_NOT_OWNED, reason = Reason(ErrorCodes.DECORATION_NOT_OWNED) });
                    return;
                }
                tank.type_curcoating = type;
                session.Send(new MsgEquipCoating() { type = type });
                SendPlayerAndTanks(session, p, tank.type);
            });
        }

        void OnEquipSign(Session session, Msg msg)
        {
            int type = ((MsgEquipSign)msg).type;
            Garage(session, p =>
            {
                TankData tank = Battling(p);
                bool owned = tank != null && (type == 0 || tank.time_signs.Exists(t => t.type == type && t.time != 0));
                if (!owned)
                {
                    session.Send(new MsgEquipSign() { type = type, ret = (int)ErrorCodes.DECORATION_NOT_OWNED, reason = Reason(ErrorCodes.DECORATION_NOT_OWNED) });
                    return;
                }
                tank.type_cursign = type;
                session.Send(new MsgEquipSign() { type = type });
                SendPlayerAndTanks(session, p, tank.type);
            });
        }
        #endregion
    }
}
