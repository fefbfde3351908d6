/*
 * Loads GuildIconConfig rows, each a Type and a Gold integer, from a CSV table into a static
 * dictionary keyed by Type. ReadConfig supplies the data from the XML/GuildIconConfig text asset
 * or a byte array. LoadCSV then passes every row after the two header rows to AddCSV.
 * ReadConfigItem, ToArray and Size serve lookups from that dictionary once loading is done.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildIconConfig : BaseConfig
{
    public int Type;
    public int Gold;
    /// <summary>
    /// Starts empty with the class and only grows; ReadConfig never removes entries.
    /// </summary>
    protected static Dictionary<int, GuildIconConfig> mDictionary = new Dictionary<int, GuildIconConfig>();
    public static void ReadConfig()
    {
        TextAsset textAsset = Resources.Load("XML/GuildIconConfig", typeof(TextAsset)) as TextAsset;
        LoadCSV(textAsset);
    }

    public static void ReadConfig(byte[] bytes)
    {
        LoadCSV(bytes);
    }

    protected static bool LoadCSV(TextAsset asset)
    {
        ByteReader reader = new ByteReader(asset);
        // Reading the two header rows first moves the reader to the first data row.
        BetterList<string> columns = reader.ReadCSV();
        BetterList<string> attributesList = reader.ReadCSV();
        int length = attributesList.size;
        string[] attributes = new string[length];
        for (int i = 0; i < length; i++)
        {
            attributes[i] = attributesList[i];
        }

        BetterList<string> values = reader.ReadCSV();
        while (values != null)
        {
            AddCSV(values, attributes);
            values = reader.ReadCSV();
        }
        return true;
    }

    protected static void AddCSV(BetterList<string> value, string[] attributes)
    {
        GuildIconConfig cfg = new GuildIconConfig();
        cfg.Type = int.Parse(value[0]);
        // Both cells must parse as integers; for a row "2,500" this stores Type 2 and Gold 500
        // under key 2.
        cfg.Gold = int.Parse(value[1]);
        mDictionary.Add(int.Parse(value[0]), cfg);
    }

    protected static bool LoadCSV(byte[] bytes)
    {
        ByteReader reader = new ByteReader(bytes);
        BetterList<string> columns = reader.ReadCSV();
        BetterList<string> attributesList = reader.ReadCSV();
        int length = attributesList.size;
        string[] attributes = new string[length];
        for (int i = 0; i < length; i++)
        {
            attributes[i] = attributesList[i];
        }

        BetterList<string> values = reader.ReadCSV();
        while (values != null)
        {
            AddCSV(values, attributes);
            values = reader.ReadCSV();
        }
        return true;
    }

    public static int Size
    {
        get { return mDictionary.Count; }
    }

    public static GuildIconConfig[] ToArray()
    {
        if (mDictionary == null)
        {
            return null;
        }
        BetterList<GuildIconConfig> tmp = new BetterList<GuildIconConfig>();
        foreach (int key in mDictionary.Keys)
        {
            tmp.Add(mDictionary[key]);
        }
        return tmp.ToArray();
    }

    public static GuildIconConfig ReadConfigItem(int id)
    {
        if (mDictionary == null)
        {
            return null;
        }

        GuildIconConfig item = null;
        // TryGetValue avoids the KeyNotFoundException the indexer would throw; a Type with no row
        // returns null.
        if (!mDictionary.TryGetValue(id, out item))
        {
            return null;
        }
        return item;
    }
}
