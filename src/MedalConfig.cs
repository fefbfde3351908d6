/*
 * Loads MedalConfig rows from a CSV table into a static dictionary keyed by Id, the integer in
 * column 0. ReadConfig takes the XML/MedalConfig text asset or a byte array. LoadCSV reads two
 * header rows and then passes each data row to AddCSV until the reader returns null. Medals are
 * then fetched by Id, returned as an array or counted.
 */
using UnityEngine;
using System.Collections.Generic;

public class MedalConfig : BaseConfig
{
    public int Id;
    public string Condition;
    public string Reward;
    public string Name;
    public int Type;
    public string Description;
    /// <summary>
    /// Static, so every caller sees the same medals; repeating an Id in any load throws from
    /// Dictionary.Add.
    /// </summary>
    protected static Dictionary<int, MedalConfig> mDictionary = new Dictionary<int, MedalConfig>();
    public static void ReadConfig()
    {
        TextAsset textAsset = Resources.Load("XML/MedalConfig", typeof(TextAsset)) as TextAsset;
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
        // Only Id and Type are parsed; Condition, Reward, Name and Description keep the cell
        // strings unchanged.
        MedalConfig cfg = new MedalConfig();
        cfg.Id = int.Parse(value[0]);
        cfg.Condition = value[1];
        cfg.Reward = value[2];
        cfg.Name = value[3];
        cfg.Type = int.Parse(value[4]);
        cfg.Description = value[5];
        mDictionary.Add(int.Parse(value[0]), cfg);
    }

    protected static bool LoadCSV(byte[] bytes)
    {
        ByteReader reader = new ByteReader(bytes);
        // The two reads up front move past the header rows. The data rows that follow must list
        // their columns in the order AddCSV expects.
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

    public static MedalConfig[] ToArray()
    {
        if (mDictionary == null)
        {
            return null;
        }
        BetterList<MedalConfig> tmp = new BetterList<MedalConfig>();
        foreach (int key in mDictionary.Keys)
        {
            tmp.Add(mDictionary[key]);
        }
        return tmp.ToArray();
    }

    public static MedalConfig ReadConfigItem(int id)
    {
        if (mDictionary == null)
        {
            return null;
        }

        MedalConfig item = null;
        if (!mDictionary.TryGetValue(id, out item))
        {
            // Returns null for an Id with no row.
            return null;
        }
        return item;
    }
}
