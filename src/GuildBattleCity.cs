/*
 * Loads GuildBattleCity rows from a CSV table into one static dictionary keyed by the integer in
 * column 0. ReadConfig reads either the XML/GuildBattleCity text asset through Resources.Load or a
 * supplied byte array. Each path reads the two header rows, then passes every later row to AddCSV,
 * which builds one instance and adds it. Size, ToArray and ReadConfigItem only read that
 * dictionary, so they see nothing until ReadConfig has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildBattleCity : BaseConfig
{
    public int ID;
    public string name;
    public string rewards;
    public int RichValue;
    /// <summary>
    /// Nothing here clears this table, so loading data whose ID is already present makes
    /// Dictionary.Add throw ArgumentException.
    /// </summary>
    protected static Dictionary<int, GuildBattleCity> mDictionary = new Dictionary<int, GuildBattleCity>();
    public static void ReadConfig()
    {
        TextAsset textAsset = Resources.Load("XML/GuildBattleCity", typeof(TextAsset)) as TextAsset;
        LoadCSV(textAsset);
    }

    public static void ReadConfig(byte[] bytes)
    {
        LoadCSV(bytes);
    }

    protected static bool LoadCSV(TextAsset asset)
    {
        ByteReader reader = new ByteReader(asset);
        BetterList<string> columns = reader.ReadCSV();
        BetterList<string> attributesList = reader.ReadCSV();
        int length = attributesList.size;
        string[] attributes = new string[length];
        for (int i = 0; i < length; i++)
        {
            attributes[i] = attributesList[i];
        }

        BetterList<string> values = reader.ReadCSV();
        // ReadCSV returns null at the end of input, which ends the loop; a table with only its two
        // header rows adds nothing.
        while (values != null)
        {
            AddCSV(values, attributes);
            values = reader.ReadCSV();
        }
        return true;
    }

    protected static void AddCSV(BetterList<string> value, string[] attributes)
    {
        GuildBattleCity cfg = new GuildBattleCity();
        cfg.ID = int.Parse(value[0]);
        cfg.name = value[1];
        cfg.rewards = value[2];
        cfg.RichValue = int.Parse(value[3]);
        // A row beginning "7," is stored under key 7, so ReadConfigItem(7) returns it. A
        // non-numeric ID cell makes int.Parse throw before this row is added.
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

    public static GuildBattleCity[] ToArray()
    {
        if (mDictionary == null)
        {
            return null;
        }
        BetterList<GuildBattleCity> tmp = new BetterList<GuildBattleCity>();
        foreach (int key in mDictionary.Keys)
        {
            tmp.Add(mDictionary[key]);
        }
        return tmp.ToArray();
    }

    public static GuildBattleCity ReadConfigItem(int id)
    {
        if (mDictionary == null)
        {
            return null;
        }

        GuildBattleCity item = null;
        if (!mDictionary.TryGetValue(id, out item))
        {
            return null;
        }
        return item;
    }
}
