/*
 * Loads NewPlayerGuideInfo rows from a CSV table into a static dictionary keyed by Id from column
 * 0. ReadConfig reads the XML/NewPlayerGuideInfo text asset or a byte array. LoadCSV skips two
 * header rows and hands each data row to AddCSV. Entries are fetched by Id with ReadConfigItem,
 * and Size gives the count.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewPlayerGuideInfo : BaseConfig
{
    public int Id;
    public string Tip;
    public string Title;
    public int Modal;
    public int Trigger;
    public int Click;
    public string Position;
    public int Type;
    /// <summary>
    /// All loaded guide entries share this one table; an Id already in it cannot be loaded again
    /// without an ArgumentException.
    /// </summary>
    protected static Dictionary<int, NewPlayerGuideInfo> mDictionary = new Dictionary<int, NewPlayerGuideInfo>();
    public static void ReadConfig()
    {
        TextAsset textAsset = Resources.Load("XML/NewPlayerGuideInfo", typeof(TextAsset)) as TextAsset;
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
        NewPlayerGuideInfo cfg = new NewPlayerGuideInfo();
        // Id, Modal, Trigger, Click and Type must be integers; Tip, Title and Position are kept as
        // raw strings.
        cfg.Id = int.Parse(value[0]);
        cfg.Tip = value[1];
        cfg.Title = value[2];
        cfg.Modal = int.Parse(value[3]);
        cfg.Trigger = int.Parse(value[4]);
        cfg.Click = int.Parse(value[5]);
        cfg.Position = value[6];
        cfg.Type = int.Parse(value[7]);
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
        // Stops at the null that ReadCSV returns after the last row; each row before it becomes
        // one entry.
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

    public static NewPlayerGuideInfo ReadConfigItem(int id)
    {
        if (mDictionary == null)
        {
            return null;
        }

        NewPlayerGuideInfo item = null;
        if (!mDictionary.TryGetValue(id, out item))
        {
            // A missing Id gives null, so callers must check before use.
            return null;
        }
        return item;
    }
}
