/*
 * Loads GuildSkillConfig rows from a CSV table into a static dictionary keyed by Id, the integer
 * in column 0. ReadConfig reads the XML/GuildSkillConfig text asset or a given byte array. LoadCSV
 * turns each data row after the two header rows into one instance through AddCSV. The dictionary
 * is then read by ReadConfigItem, ToArray and Size.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildSkillConfig : BaseConfig
{
    public int Id;
    public string Rate;
    public string Money;
    public int Time;
    public string Name;
    public string Des;
    /// <summary>
    /// Shared by all callers. A load whose Id matches a stored one makes Dictionary.Add throw
    /// ArgumentException, leaving the earlier rows of that load in place.
    /// </summary>
    protected static Dictionary<int, GuildSkillConfig> mDictionary = new Dictionary<int, GuildSkillConfig>();
    public static void ReadConfig()
    {
        TextAsset textAsset = Resources.Load("XML/GuildSkillConfig", typeof(TextAsset)) as TextAsset;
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
        GuildSkillConfig cfg = new GuildSkillConfig();
        cfg.Id = int.Parse(value[0]);
        // Rate and Money are stored as the raw cell strings; only Id and Time are parsed as
        // integers here.
        cfg.Rate = value[1];
        cfg.Money = value[2];
        cfg.Time = int.Parse(value[3]);
        cfg.Name = value[4];
        cfg.Des = value[5];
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
        // Each pass reads one row; the null that ReadCSV returns after the last row is the normal
        // exit.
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

    public static GuildSkillConfig[] ToArray()
    {
        if (mDictionary == null)
        {
            return null;
        }
        BetterList<GuildSkillConfig> tmp = new BetterList<GuildSkillConfig>();
        foreach (int key in mDictionary.Keys)
        {
            tmp.Add(mDictionary[key]);
        }
        return tmp.ToArray();
    }

    public static GuildSkillConfig ReadConfigItem(int id)
    {
        if (mDictionary == null)
        {
            return null;
        }

        GuildSkillConfig item = null;
        if (!mDictionary.TryGetValue(id, out item))
        {
            // When no row has this Id, the caller receives null.
            return null;
        }
        return item;
    }
}
