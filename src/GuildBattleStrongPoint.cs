/*
 * Loads GuildBattleStrongPoint rows, nine columns each, from a CSV table into a static dictionary
 * keyed by the ID in column 0. ReadConfig takes the data from the XML/GuildBattleStrongPoint text
 * asset or from a byte array. The matching LoadCSV overload reads past two header rows before
 * sending each data row to AddCSV. ReadConfigItem, ToArray and Size read the same dictionary
 * afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildBattleStrongPoint : BaseConfig
{
    public int ID;
    public int Hp;
    public int ImageType;
    public string PreDian;
    public string DeReward;
    public string AttReward;
    public int DeNum;
    public int AttNum;
    public string Express;
    /// <summary>
    /// There is one table for the whole process, and entries persist across ReadConfig calls, so
    /// each ID may be loaded only once.
    /// </summary>
    protected static Dictionary<int, GuildBattleStrongPoint> mDictionary = new Dictionary<int, GuildBattleStrongPoint>();
    public static void ReadConfig()
    {
        TextAsset textAsset = Resources.Load("XML/GuildBattleStrongPoint", typeof(TextAsset)) as TextAsset;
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

    /// <summary>
    /// Columns are read by fixed index 0 to 8, so the CSV column order must match these
    /// assignments. Cells 0, 1, 2, 6 and 7 pass through int.Parse and throw on text, while 3, 4, 5
    /// and 8 are kept as raw strings.
    /// </summary>
    protected static void AddCSV(BetterList<string> value, string[] attributes)
    {
        GuildBattleStrongPoint cfg = new GuildBattleStrongPoint();
        cfg.ID = int.Parse(value[0]);
        cfg.Hp = int.Parse(value[1]);
        cfg.ImageType = int.Parse(value[2]);
        cfg.PreDian = value[3];
        cfg.DeReward = value[4];
        cfg.AttReward = value[5];
        cfg.DeNum = int.Parse(value[6]);
        cfg.AttNum = int.Parse(value[7]);
        cfg.Express = value[8];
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
        // Returns true whenever the loop finishes; a bad row surfaces as an exception, not as
        // false.
        return true;
    }

    public static int Size
    {
        get { return mDictionary.Count; }
    }

    public static GuildBattleStrongPoint[] ToArray()
    {
        if (mDictionary == null)
        {
            return null;
        }
        BetterList<GuildBattleStrongPoint> tmp = new BetterList<GuildBattleStrongPoint>();
        foreach (int key in mDictionary.Keys)
        {
            tmp.Add(mDictionary[key]);
        }
        return tmp.ToArray();
    }

    public static GuildBattleStrongPoint ReadConfigItem(int id)
    {
        if (mDictionary == null)
        {
            return null;
        }

        GuildBattleStrongPoint item = null;
        if (!mDictionary.TryGetValue(id, out item))
        {
            // Absent ids give null, for example ReadConfigItem(0) when no row has ID 0.
            return null;
        }
        return item;
    }
}
