// Stand-in game server, shop and bag: coin exchange, the ammunition and material store, the
// store's state (no diamonds bought and no month card, as payments never complete; the diamond lock,
// purchase counts) and each player's bag (sell, combine, use), with prices, recipes and effects from the
// same config tables the client reads.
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
            /// <summary>The bag, one entry per item held; filled with InitialBag when the player is first seen in the scene.</summary>
            public readonly List<BagData> bag = new List<BagData>();
            public bool bagGiven;
            /// <summary>How many times each store row was bought, by "Ammo"/"Material" and Type.</summary>
            public readonly Dictionary<string, int> storeBuys = new Dictionary<string, int>();
        }

        /// <summary>A new player's bag: items of ConsumeItemConfig (item id, count); one of each tank part material.</summary>
        public static readonly int[,] InitialBag = { { 1001, 12 }, { 2001, 2 }, { 3001, 5 }, { 4001, 1 }, { 4002, 1 }, { 4003, 1 }, { 4004, 1 } };

        // MoneyType / RewardType of the store tables, as CommonAwardType.
        const int MoneyGold = 1;
        const int MoneyCoin = 3;
        // Action codes of ConsumeItemConfig.
        const string ActionUse = "1";
        const string ActionMix = "2";

        partial void RegisterShopAndBag()
        {
            OnLoggedIn(typeof(MsgExchangeCoin), OnExchangeCoin);
            OnLoggedIn(typeof(MsgRequestStoreInfo), OnRequestStoreInfo);
            OnLoggedIn(typeof(MsgMonthCardState), OnMonthCardState);
            OnLoggedIn(typeof(MsgRequestGoldLock), OnRequestGoldLock);
            OnLoggedIn(typeof(MsgBuyAmmoInStore), OnBuyAmmo);
            OnLoggedIn(typeof(MsgBuyMaterialInStore), OnBuyMaterial);
            OnLoggedIn(typeof(MsgSellItem), OnSellItem);
            OnLoggedIn(typeof(MsgMaterialConstitute), OnMaterialConstitute);
            OnLoggedIn(typeof(MsgUseItem), OnUseItem);
            m_onSceneLogin.Add(session =>
            {
                lock (m_players)
                {
                    if (!session.player.bagGiven)
                    {
                        session.player.bagGiven = true;
                        for (int i = 0; i < InitialBag.GetLength(0); i++)
                        {
                            AddItem(session.player, InitialBag[i, 0], InitialBag[i, 1]);
                        }
                    }
                }
                SendBag(session);
            });
        }

        /// <summary>A handler for players logged in to the scene; other sessions are ignored.</summary>
        void OnLoggedIn(Type type, Handler handler)
        {
            sceneHandlers[type] = (session, msg) =>
            {
                if (session.player != null) handler(session, msg);
            };
        }

        #region shop
        /// <summary>StoreConfig row Type: pays Money diamonds for Reward coins.</summary>
        void OnExchangeCoin(Session session, Msg msg)
        {
            MsgExchangeCoin request = (MsgExchangeCoin)msg;
            string[] row = FindRow("StoreConfig", request.type);
            int result;
            lock (m_players)
            {
                if (row == null || int.Parse(row[2]) != MoneyGold || int.Parse(row[4]) != MoneyCoin)
                {
                    result = (int)ErrorCodes.STORE_ITEM_UNKNOWN;
                }
                else
                {
                    result = Pay(session.player, MoneyGold, int.Parse(row[1]));
                    if (result == 0)
                    {
                        session.player.info.coinnum += uint.Parse(row[3]);
                    }
                }
            }
            session.Send(new MsgExchangeCoin() { type = request.type, ret = result });
            SendPlayerIfDone(session, result);
        }

        /// <summary>No diamond amounts bought (payments never complete), then the purchase counts of the store rows.</summary>
        void OnRequestStoreInfo(Session session, Msg msg)
        {
            MsgResponseStoreInfo response = new MsgResponseStoreInfo();
            MsgUpdateBuyLimitTime times = new MsgUpdateBuyLimitTime();
            lock (m_players)
            {
                foreach (string table in new[] { "Ammo", "Material" })
                {
                    foreach (string[] row in ReadTable("Store" + table + "Config"))
                    {
                        int count;
                        session.player.storeBuys.TryGetValue(table + row[0], out count);
                        times.times.Add(count);
                    }
                }
            }
            session.Send(response);
            session.Send(times);
        }

        /// <summary>No month card: it is bought with a payment, which never completes here.</summary>
        void OnMonthCardState(Session session, Msg msg)
        {
            session.Send(new MsgMonthCardState());
        }

        /// <summary>Buying diamonds is never locked here.</summary>
        void OnRequestGoldLock(Session session, Msg msg)
        {
            session.Send(new MsgRequestGoldLock() { state = 0 });
        }

        void OnBuyAmmo(Session session, Msg msg)
        {
            MsgBuyAmmoInStore request = (MsgBuyAmmoInStore)msg;
            int result = BuyStoreItem(session, "Ammo", request.type);
            session.Send(new MsgBuyAmmoInStore() { type = request.type, ret = result });
            SendStoreUpdate(session, result);
        }

        void OnBuyMaterial(Session session, Msg msg)
        {
            MsgBuyMaterialInStore request = (MsgBuyMaterialInStore)msg;
            int result = BuyStoreItem(session, "Material", request.type);
            session.Send(new MsgBuyMaterialInStore() { type = request.type, ret = result });
            SendStoreUpdate(session, result);
        }

        /// <summary>Store&lt;table&gt;Config row Type (Type,Money,MoneyType,ItemNum,ItemId,...): pays Money for ItemNum of each item in ItemId.</summary>
        int BuyStoreItem(Session session, string table, int type)
        {
            string[] row = FindRow("Store" + table + "Config", type);
            lock (m_players)
            {
                if (row == null)
                {
                    return (int)ErrorCodes.STORE_ITEM_UNKNOWN;
                }
                int result = Pay(session.player, int.Parse(row[2]), int.Parse(row[1]));
                if (result == 0)
                {
                    foreach (string id in row[4].Split(','))
                    {
                        AddItem(session.player, int.Parse(id), int.Parse(row[3]));
                    }
                    int count;
                    session.player.storeBuys.TryGetValue(table + type, out count);
                    session.player.storeBuys[table + type] = count + 1;
                }
                return result;
            }
        }

        void SendStoreUpdate(Session session, int result)
        {
            if (result == 0)
            {
                OnRequestStoreInfo(session, null);
                SendBag(session);
            }
            SendPlayerIfDone(session, result);
        }

        /// <summary>Takes the price in diamonds (MoneyType 1) or coins (3); the error code when the player has too little.</summary>
        static int Pay(Player player, int moneyType, int price)
        {
            PlayerInfo info = player.info;
            if (moneyType == MoneyGold)
            {
                if (info.goldnum < price) return (int)ErrorCodes.NOT_ENOUGH_DIAMOND;
                info.goldnum -= (uint)price;
                return 0;
            }
            if (moneyType == MoneyCoin)
            {
                if (info.coinnum < price) return (int)ErrorCodes.NOT_ENOUGH_COIN;
                info.coinnum -= (uint)price;
                return 0;
            }
            return (int)ErrorCodes.STORE_ITEM_UNKNOWN;
        }
        #endregion

        #region bag
        /// <summary>Sells num of the item (type) for its ConsumeItemConfig Coin each; an item of price 0 is not sold.</summary>
        void OnSellItem(Session session, Msg msg)
        {
            MsgSellItem request = (MsgSellItem)msg;
            string[] item = FindRow("ConsumeItemConfig", request.type);
            int result;
            lock (m_players)
            {
                if (item == null || int.Parse(item[5]) <= 0)
                {
                    result = (int)ErrorCodes.ITEM_CANNOT_SELL;
                }
                else
                {
                    result = TakeItem(session.player, request.type, request.num);
                    if (result == 0)
                    {
                        session.player.info.coinnum += (uint)(int.Parse(item[5]) * request.num);
                    }
                }
            }
            session.Send(new MsgSellItem() { type = request.type, num = request.num, ret = result });
            SendBagIfDone(session, result);
        }

        /// <summary>
        /// Makes aimnum of the ConstituteConfig AimItem of the item (type), each from ConsumNum of it and
        /// Coin coins; the item's ConsumeItemConfig Action must hold 2.
        /// </summary>
        void OnMaterialConstitute(Session session, Msg msg)
        {
            MsgMaterialConstitute request = (MsgMaterialConstitute)msg;
            string[] recipe = FindRow("ConstituteConfig", request.type);
            string[] item = FindRow("ConsumeItemConfig", request.type);
            int result;
            lock (m_players)
            {
                if (recipe == null || item == null || int.Parse(recipe[1]) == 0 || request.aimnum <= 0
                    || Array.IndexOf(item[6].Split(','), ActionMix) < 0)
                {
                    result = (int)ErrorCodes.ITEM_CANNOT_MIX;
                }
                else if (Count(session.player, request.type) < int.Parse(recipe[2]) * request.aimnum)
                {
                    result = (int)ErrorCodes.ITEM_NOT_ENOUGH;
                }
                else if (session.player.info.coinnum < int.Parse(recipe[3]) * request.aimnum)
                {
                    result = (int)ErrorCodes.NOT_ENOUGH_COIN;
                }
                else
                {
                    TakeItem(session.player, request.type, int.Parse(recipe[2]) * request.aimnum);
                    session.player.info.coinnum -= (uint)(int.Parse(recipe[3]) * request.aimnum);
                    AddItem(session.player, int.Parse(recipe[1]), request.aimnum);
                    result = 0;
                }
            }
            session.Send(new MsgMaterialConstitute() { type = request.type, aimnum = request.aimnum, ret = result });
            SendBagIfDone(session, result);
        }

        /// <summary>Uses num of the item: its ConsumeItemConfig Action must hold 1; each use gives EffectNum coins.</summary>
        void OnUseItem(Session session, Msg msg)
        {
            MsgUseItem request = (MsgUseItem)msg;
            string[] item = FindRow("ConsumeItemConfig", request.itemid);
            int result;
            lock (m_players)
            {
                if (item == null || Array.IndexOf(item[6].Split(','), ActionUse) < 0)
                {
                    result = (int)ErrorCodes.ITEM_CANNOT_USE;
                }
                else
                {
                    result = TakeItem(session.player, request.itemid, request.num);
                    if (result == 0)
                    {
                        session.player.info.coinnum += (uint)(int.Parse(item[1]) * request.num);
                    }
                }
            }
            session.Send(new MsgUseItem() { itemid = request.itemid, num = request.num, ret = result });
            SendBagIfDone(session, result);
        }

        static int Count(Player player, int itemId)
        {
            BagData data = player.bag.Find(b => b.itemid == itemId);
            return data == null ? 0 : data.num;
        }

        static void AddItem(Player player, int itemId, int num)
        {
            BagData data = player.bag.Find(b => b.itemid == itemId);
            if (data == null)
            {
                player.bag.Add(new BagData() { itemid = itemId, num = num });
            }
            else
            {
                data.num += num;
            }
        }

        /// <summary>Takes num of the item; an item used up leaves the bag.</summary>
        static int TakeItem(Player player, int itemId, int num)
        {
            BagData data = player.bag.Find(b => b.itemid == itemId);
            if (num <= 0 || data == null || data.num < num)
            {
                return (int)ErrorCodes.ITEM_NOT_ENOUGH;
            }
            data.num -= num;
            if (data.num == 0)
            {
                player.bag.Remove(data);
            }
            return 0;
        }

        void SendBag(Session session)
        {
            MsgUpdateBagInfo bag = new MsgUpdateBagInfo();
            lock (m_players)
            {
                foreach (BagData data in session.player.bag)
                {
                    bag.bagdata.Add(new BagData() { itemid = data.itemid, num = data.num });
                }
            }
            session.Send(bag);
        }

        void SendBagIfDone(Session session, int result)
        {
            if (result == 0)
            {
                SendBag(session);
            }
            SendPlayerIfDone(session, result);
        }

        void SendPlayerIfDone(Session session, int result)
        {
            if (result == 0)
            {
                session.Send(new MsgUpdatePlayer() { playerinfo = session.player.info });
            }
        }
        #endregion
    }
}
