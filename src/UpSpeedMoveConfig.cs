/*
 * Turns the XML/UpSpeedMoveConfig CSV, or an equivalent byte array, into records held in a static
 * dictionary keyed by the first column. Each load skips two header rows and passes every further
 * row to AddCSV, which parses seven integer columns by position; the accessors at the end only
 * read the result, so they are empty until a load has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpSpeedMoveConfig : BaseConfig
{
    public int Type;
    public int RequireNum;
    public int RequireItem;
    public int ItemNum;
    public int UpAttribute;
    public int DownAttribute;
    public int MakeCoin;

    /// <summary>
    /// Not cleared between loads, so the table can be read once; a second pass throws on its first
    /// existing key.
    /// </summary>
    protected static Dictionary<int, UpSpeedMoveConfig> mDictionary = new Dictionary<int, UpSpeedMoveConfig>();

    public static void ReadConfig()
    {
        TextAsset asset = Resources.Load("XML/UpSpeedMoveConfig", typeof(TextAsset)) as TextAsset;
        LoadCSV(asset);
    }
    public static void ReadConfig(byte[] bytes)
    {
        LoadCSV(bytes);
    }
    protected static bool LoadCSV(TextAsset asset)
    {
        ByteReader reader = new ByteReader(asset);
        // The reader passes two header rows; the second one's cells fill Attributes.
        BetterList<string> columns = reader.ReadCSV();
        BetterList<string> line1 = reader.ReadCSV();
        int size = line1.size;
        string[] Attributes = new string[size];
        for (int i = 0; i < size; i++)
        {
            Attributes[i] = line1[i];
        }

        BetterList<string> values = reader.ReadCSV();
        // Runs until ReadCSV returns null after the final row.
        while (values != null)
        {
            AddCSV(values, Attributes);
            values = reader.ReadCSV();
        }

        return true;
    }
    protected static void AddCSV(BetterList<string> value, string[] attributes)
    {
        // For "5,6,2004,1,20,0,500" this gives Type 5, RequireNum 6, RequireItem 2004, ItemNum 1,
        // UpAttribute 20, DownAttribute 0, MakeCoin 500; a cell that is not an integer makes
        // int.Parse throw.
        UpSpeedMoveConfig config = new UpSpeedMoveConfig();
        config.Type = int.Parse(value[0]);
        config.RequireNum = int.Parse(value[1]);
        config.RequireItem = int.Parse(value[2]);
        config.ItemNum = int.Parse(value[3]);
        config.UpAttribute = int.Parse(value[4]);

        config.DownAttribute = int.Parse(value[5]);
        config.MakeCoin = int.Parse(value[6]);

        // The key repeats column 0, so two rows with the same Type make Dictionary.Add throw.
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
    /// Returned in dictionary enumeration order, not sorted.
    /// </summary>
    public static UpSpeedMoveConfig[] ToArray()
    {
        if (null == mDictionary)
        {
            return null;
        }
        BetterList<UpSpeedMoveConfig> config = new BetterList<UpSpeedMoveConfig>();
        foreach (var id in mDictionary.Keys)
        {
            config.Add(mDictionary[id]);
        }
        return config.ToArray();

    }

    /// <summary>
    /// Returns null for an id absent from the loaded rows.
    /// </summary>
    public static UpSpeedMoveConfig ReadConfigItem(int id)
    {
        if (null == mDictionary)
        {
            return null;
        }

        UpSpeedMoveConfig config = null;
        if (!mDictionary.TryGetValue(id, out config))
        {
            return null;
        }
        return config;
    }
}
