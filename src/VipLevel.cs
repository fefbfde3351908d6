/*
 * Loads VIP level rows from the XML/VipLevel CSV asset or from a byte array into a static
 * dictionary keyed by level. Two header rows are skipped, then AddCSV parses each data row by
 * fixed position and stores it; the accessors read that dictionary afterwards and see nothing
 * before a load.
 */
using System.Collections.Generic;
using UnityEngine;

public class VipLevel : BaseConfig
{
    public int Level;
    public int TotalExp;
    public int LevelExp;
    public float CoinInc;
    public int BuyEnergyTimes;
    public int FreeRebornTimes;
    public int BurnEnergyTimes;

    public int HongBaoTimes;
    /// <summary>
    /// Filled only by AddCSV and not cleared, so a second load throws on its first existing level.
    /// </summary>
    protected static Dictionary<int, VipLevel> mDictionary = new Dictionary<int, VipLevel>();

    public static void ReadConfig()
    {
        TextAsset asset = Resources.Load("XML/VipLevel", typeof(TextAsset)) as TextAsset;
        LoadCSV(asset);
    }
    public static void ReadConfig(byte[] bytes)
    {
        LoadCSV(bytes);
    }
    protected static bool LoadCSV(TextAsset asset)
    {
        ByteReader reader = new ByteReader(asset);
        // The reader passes both header rows; the second one's cells fill Attributes.
        BetterList<string> columns = reader.ReadCSV();
        BetterList<string> line1 = reader.ReadCSV();
        int size = line1.size;
        string[] Attributes = new string[size];
        for (int i = 0; i < size; i++)
        {
            Attributes[i] = line1[i];
        }

        BetterList<string> values = reader.ReadCSV();
        // Stops once ReadCSV returns null at the end of the data.
        while (values != null)
        {
            AddCSV(values, Attributes);
            values = reader.ReadCSV();
        }

        return true;
    }
    protected static void AddCSV(BetterList<string> value, string[] attributes)
    {
        // Eight columns by position: seven int cells and CoinInc in column 3;
        // "2,300,100,0.1,5,1,2,3" gives Level 2, TotalExp 300, LevelExp 100, CoinInc 0.1, and any
        // non-numeric cell throws.
        VipLevel config = new VipLevel();
        config.Level = int.Parse(value[0]);
        config.TotalExp = int.Parse(value[1]);
        config.LevelExp = int.Parse(value[2]);
        // The invariant culture makes "0.1" parse as one tenth on every device.
        config.CoinInc = float.Parse(value[3], System.Globalization.CultureInfo.InvariantCulture);
        config.BuyEnergyTimes = int.Parse(value[4]);

        config.FreeRebornTimes = int.Parse(value[5]);
        config.BurnEnergyTimes = int.Parse(value[6]);
        config.HongBaoTimes = int.Parse(value[7]);

        // Stored under Level; Dictionary.Add throws if that level is already present.
        mDictionary.Add(int.Parse(value[0]), config);
    }

    protected static bool LoadCSV(byte[] bytes)
    {
        ByteReader reader = new ByteReader(bytes);
        BetterList<string> columns = reader.ReadCSV();
        BetterList<string> line1 = reader.ReadCSV();
        int size = line1.size;
        string[] Attributes = new string[size];
        for (int i = 0; i < size; i++)
        {
            Attributes[i] = line1[i];
        }

        BetterList<string> values = reader.ReadCSV();
        while (values != null)
        {
            AddCSV(values, Attributes);
            values = reader.ReadCSV();
        }

        return true;
    }

    public static int Size
    {
        get
        {
            return mDictionary.Count;
        }
    }

    /// <summary>
    /// Values come out in dictionary enumeration order, which this code does not sort.
    /// </summary>
    public static VipLevel[] ToArray()
    {
        if (null == mDictionary)
        {
            return null;
        }
        BetterList<VipLevel> config = new BetterList<VipLevel>();
        foreach (var id in mDictionary.Keys)
        {
            config.Add(mDictionary[id]);
        }
        return config.ToArray();

    }

    /// <summary>
    /// Returns null when the requested level was not in the loaded table.
    /// </summary>
    public static VipLevel ReadConfigItem(int id)
    {
        if (null == mDictionary)
        {
            return null;
        }

        VipLevel config = null;
        if (!mDictionary.TryGetValue(id, out config))
        {
            return null;
        }
        return config;
    }
}
