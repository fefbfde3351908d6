/*
 * Loads VIP gift rows from the XML/VipGift CSV asset or from given bytes into a static dictionary
 * keyed by level. LoadCSV skips two header rows and gives each data row to AddCSV; Size, ToArray
 * and ReadConfigItem read the stored rows once loading is done.
 */
using System.Collections.Generic;
using UnityEngine;

public class VipGift : BaseConfig
{
    public int Level;
    public int Gold;
    public string Items;


    /// <summary>
    /// Never cleared here, so each level can be stored once; reloading throws on the first repeat.
    /// </summary>
    protected static Dictionary<int, VipGift> mDictionary = new Dictionary<int, VipGift>();

    public static void ReadConfig()
    {
        TextAsset asset = Resources.Load("XML/VipGift", typeof(TextAsset)) as TextAsset;
        LoadCSV(asset);
    }
    public static void ReadConfig(byte[] bytes)
    {
        LoadCSV(bytes);
    }
    protected static bool LoadCSV(TextAsset asset)
    {
        ByteReader reader = new ByteReader(asset);
        // Both header rows are read first, and the second is copied into Attributes.
        BetterList<string> columns = reader.ReadCSV();
        BetterList<string> line1 = reader.ReadCSV();
        int size = line1.size;
        string[] Attributes = new string[size];
        for (int i = 0; i < size; i++)
        {
            Attributes[i] = line1[i];
        }

        BetterList<string> values = reader.ReadCSV();
        // Ends when ReadCSV returns null after the last row.
        while (values != null)
        {
            AddCSV(values, Attributes);
            values = reader.ReadCSV();
        }

        return true;
    }
    protected static void AddCSV(BetterList<string> value, string[] attributes)
    {
        // Columns 0 and 1 are parsed as int and column 2 is kept as raw text; for "3,500,x" this
        // is Level 3 and Gold 500, and a non-integer Level or Gold cell throws.
        VipGift config = new VipGift();
        config.Level = int.Parse(value[0]);
        config.Gold = int.Parse(value[1]);
        config.Items = value[2];

        // Keyed by Level, so a repeated level makes Dictionary.Add throw.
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
    /// The order is the dictionary's enumeration order; callers wanting ascending levels must sort.
    /// </summary>
    public static VipGift[] ToArray()
    {
        if (null == mDictionary)
        {
            return null;
        }
        BetterList<VipGift> config = new BetterList<VipGift>();
        foreach (var id in mDictionary.Keys)
        {
            config.Add(mDictionary[id]);
        }
        return config.ToArray();

    }

    /// <summary>
    /// Null when no row for this level was loaded.
    /// </summary>
    public static VipGift ReadConfigItem(int id)
    {
        if (null == mDictionary)
        {
            return null;
        }

        VipGift config = null;
        if (!mDictionary.TryGetValue(id, out config))
        {
            return null;
        }
        return config;
    }
}
