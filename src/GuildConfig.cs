/*
 * Loads GuildConfig rows from a CSV table into a static dictionary keyed by Rank, the integer in
 * column 0. Either ReadConfig overload feeds LoadCSV, which consumes two header rows and then
 * calls AddCSV once per data row until ReadCSV returns null. Callers then look rows up by Rank
 * through ReadConfigItem or take them all with ToArray.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildConfig : BaseConfig
{
    /// <summary>
    /// Rank is also the dictionary key, so each Rank may occur in only one row of the table.
    /// </summary>
    public int Rank;
    public int UpgrateExp;
    public int LevelExp;
    public int MaxPlayerNum;
    public string SkillId;
    public string SkillLevel;
    protected static Dictionary<int, GuildConfig> mDictionary = new Dictionary<int, GuildConfig>();
    public static void ReadConfig()
    {
        TextAsset textAsset = Resources.Load("XML/GuildConfig", typeof(TextAsset)) as TextAsset;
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
        while (values != null)
        {
            AddCSV(values, attributes);
            values = reader.ReadCSV();
        }
        return true;
    }

    protected static void AddCSV(BetterList<string> value, string[] attributes)
    {
        GuildConfig cfg = new GuildConfig();
        cfg.Rank = int.Parse(value[0]);
        // Columns 0 to 3 must hold integers, or int.Parse throws and the rest of the table is not
        // loaded. SkillId and SkillLevel stay as the unparsed cell text.
        cfg.UpgrateExp = int.Parse(value[1]);
        cfg.LevelExp = int.Parse(value[2]);
        cfg.MaxPlayerNum = int.Parse(value[3]);
        cfg.SkillId = value[4];
        cfg.SkillLevel = value[5];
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
        // Zero until a load has run, then the number of distinct Rank values added.
        get { return mDictionary.Count; }
    }

    public static GuildConfig[] ToArray()
    {
        if (mDictionary == null)
        {
            return null;
        }
        BetterList<GuildConfig> tmp = new BetterList<GuildConfig>();
        foreach (int key in mDictionary.Keys)
        {
            tmp.Add(mDictionary[key]);
        }
        // Ordered by the dictionary's enumeration, not sorted by Rank.
        return tmp.ToArray();
    }

    public static GuildConfig ReadConfigItem(int id)
    {
        if (mDictionary == null)
        {
            return null;
        }

        GuildConfig item = null;
        if (!mDictionary.TryGetValue(id, out item))
        {
            return null;
        }
        return item;
    }
}
