/*
 * Builds shop entries from two config tables and patches them with server data. BuildData fills a
 * coin list from StoreConfig rows whose MoneyType is 1, and a gold dictionary keyed by
 * GoldStoreConfig Type. The two UpdateGoldStoreInfo overloads then rewrite those gold entries, and
 * GoldData and CoinData build the tables on first read and return them as new arrays. The updates
 * do nothing until the data has been built.
 */
using UnityEngine;
using System.Collections.Generic;
using game_common;
using net_msg = game_common.net_msg;

public class ShopDataPool
{
    /// <summary>
    /// Keyed by GoldStoreConfig.Type, while each entry's Id is Type minus one; a repeated Type in
    /// the config makes Add throw.
    /// </summary>
    private Dictionary<int, ShopInfo> mGoldInfoData;

    private BetterList<ShopInfo> mCoinInfoData;

    public ShopDataPool()
    {
        
    }

    public void BuildData()
    {
        int size = StoreConfig.Size;
        mCoinInfoData = new BetterList<ShopInfo>();
        mGoldInfoData = new Dictionary<int, ShopInfo>();

        for (int i = 0; i < size; i++)
        {
            // Config rows are read by 1-based index, so loop index 0 reads item 1.
            StoreConfig config = StoreConfig.ReadConfigItem(i + 1);
            ShopInfo info = new ShopInfo();

            if (config.MoneyType == 1)
            {

                info.Id = config.Type;
                info.ReType = ShopType.Coin;
                info.Type = ShopType.Gold;
                info.Num = config.Reward;
                info.Extra = config.Rate;
                info.Cost = config.Money;

                mCoinInfoData.Add(info);
            }
        }

        size = GoldStoreConfig.Size;
        for (int i = 0; i < size; i++)
        {
            GoldStoreConfig config = GoldStoreConfig.ReadConfigItem(i + 1);
            ShopInfo info = new ShopInfo();
            info.Id = config.Type - 1;
            info.ReType = ShopType.Gold;
            info.Type = ShopType.RMB;
            // Num stays 0 here; UpdateGoldStoreInfo with the server list later fills it from
            // config.Gold.
            info.Num = 0;
            info.Cost = config.Money;
            info.Extra = config.Extend;
            info.Month = config.Month == 1;

            mGoldInfoData.Add(config.Type, info);
        }
    }

    /// <summary>
    /// 使用服务器列表更新列表
    /// </summary>
    /// <param name="golds"></param>
    public void UpdateGoldStoreInfo(List<uint> golds)
    {
        int size = GoldStoreConfig.Size;
        if (mGoldInfoData == null)
        {
            return;
        }
        for (int i = 0; i < size; i++)
        {
            GoldStoreConfig config = GoldStoreConfig.ReadConfigItem(i + 1);
            ShopInfo info = mGoldInfoData[config.Type];
            info.Id = config.Type - 1;
            info.ReType = ShopType.Gold;
            info.Type = ShopType.RMB;
            info.Num = config.Gold;
            info.Cost = config.Money;
            info.Extra = config.Extend;
            info.Month = config.Month == 1;

            // Extra gets the config Gold amount added when that amount is absent from the server
            // list. For example, Gold 60 and Extend 6 give Extra 6 if 60 is listed, else 66.
            if (golds.Contains((uint)info.Num))
            {
                info.Extra = config.Extend;
            }else{
                info.Extra = config.Extend + config.Gold;
            }
            mGoldInfoData[config.Type] = info;
        }
    }


    /// <summary>
    /// 返回月卡剩余时间
    /// </summary>
    /// <param name="response"></param>
    public void UpdateGoldStoreInfo(net_msg.MsgMonthCardState response)
    {
        int size = GoldStoreConfig.Size;
        if (mGoldInfoData == null)
        {
            return;
        }
        for (int i = 0; i < size; i++)
        {
            GoldStoreConfig config = GoldStoreConfig.ReadConfigItem(i + 1);
            ShopInfo info = mGoldInfoData[config.Type];
            // Every gold entry receives the same day count, whether it is a month card or not.
            info.Days = response.days;
        
            mGoldInfoData[config.Type] = info;
        }
    }

    public ShopInfo[] GoldData
    {
        get
        {
            if (mGoldInfoData == null)
                BuildData();

            // A new array is built on each read, so callers cannot add or remove entries in the
            // pool through it.
            BetterList<ShopInfo>  list = new BetterList<ShopInfo>();
            foreach (ShopInfo info in mGoldInfoData.Values)
            {
                list.Add(info);
            }
            return list.ToArray();
        }
    }

    public ShopInfo[] CoinData
    {
        get
        {
            if (mCoinInfoData == null)
                BuildData();
            return mCoinInfoData.ToArray(); ;
        }
    }

}

public class ShopInfo
{
    public ShopType Type;
    public int Num;
    public int Extra;
    public int Cost;

    public ShopType ReType;
    public int Id;
    public bool Month;
    public int Days;

}
