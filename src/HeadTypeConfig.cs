/*
 * Loads HeadTypeConfig rows, eight columns each, from a CSV table into a static dictionary keyed
 * by Id from column 0. ReadConfig gets the text from the XML/HeadTypeConfig asset or a byte array.
 * LoadCSV walks the rows, skipping two header rows and giving each remaining row to AddCSV.
 * Lookups by Id, the whole set and the count all come from the same dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeadTypeConfig : BaseConfig
{
    public int Id;
    public int MinLevel;
    public int Price;
    public string Image;
    public int Level;
    public int ShowOrder;
    public int Display;
    public int Gender;
    /// <summary>
    /// Filled only by AddCSV; nothing in this class removes entries.
    /// </summary>
    protected static Dictionary<int, HeadTypeConfig> mDictionary = new Dictionary<int, HeadTypeConfig>();
    public static void ReadConfig()
    {
        TextAsset textAsset = Resources.Load("XML/HeadTypeConfig", typeof(TextAsset)) as TextAsset;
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
        // Every column except Image goes through int.Parse, so seven of the eight cells must be
        // integers. The column order here fixes the required CSV layout.
        HeadTypeConfig cfg = new HeadTypeConfig();
        cfg.Id = int.Parse(value[0]);
        cfg.MinLevel = int.Parse(value[1]);
        cfg.Price = int.Parse(value[2]);
        cfg.Image = value[3];
        cfg.Level = int.Parse(value[4]);
        cfg.ShowOrder = int.Parse(value[5]);
        cfg.Display = int.Parse(value[6]);
        cfg.Gender = int.Parse(value[7]);
        mDictionary.Add(int.Parse(value[0]), cfg);
    }

    protected static bool LoadCSV(byte[] bytes)
    {
        ByteReader reader = new ByteReader(bytes);
        // Same steps as the TextAsset overload, for data that arrives as bytes instead of from
        // Resources.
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

    public static HeadTypeConfig[] ToArray()
    {
        if (mDictionary == null)
        {
            return null;
        }
        BetterList<HeadTypeConfig> tmp = new BetterList<HeadTypeConfig>();
        foreach (int key in mDictionary.Keys)
        {
            tmp.Add(mDictionary[key]);
        }
        // Order is the dictionary's enumeration order; ShowOrder is not applied here.
        return tmp.ToArray();
    }

    public static HeadTypeConfig ReadConfigItem(int id)
    {
        if (mDictionary == null)
        {
            return null;
        }

        HeadTypeConfig item = null;
        if (!mDictionary.TryGetValue(id, out item))
        {
            return null;
        }
        return item;
    }
}
