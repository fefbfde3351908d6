/*
 * Loads LoadingTips rows, each a Num and a Tips string, from a CSV table into a static dictionary
 * keyed by Num. ReadConfig reads the XML/LoadingTips text asset or a byte array, and LoadCSV sends
 * each row after the two header rows to AddCSV. ReadConfigItem returns one tip by Num, ToArray
 * returns all of them, and Size gives their count.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadingTips : BaseConfig
{
    public int Num;
    public string Tips;
    /// <summary>
    /// Keys are the Num values, so Num must be unique across the table.
    /// </summary>
    protected static Dictionary<int, LoadingTips> mDictionary = new Dictionary<int, LoadingTips>();
    public static void ReadConfig()
    {
        TextAsset textAsset = Resources.Load("XML/LoadingTips", typeof(TextAsset)) as TextAsset;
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
        LoadingTips cfg = new LoadingTips();
        cfg.Num = int.Parse(value[0]);
        // Tips keeps the cell text as is; a row like "4,Hello" gives Num 4 and Tips "Hello", found
        // by ReadConfigItem(4).
        cfg.Tips = value[1];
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
        // Counts the loaded rows; it is 0 before any load.
        get { return mDictionary.Count; }
    }

    public static LoadingTips[] ToArray()
    {
        if (mDictionary == null)
        {
            return null;
        }
        BetterList<LoadingTips> tmp = new BetterList<LoadingTips>();
        foreach (int key in mDictionary.Keys)
        {
            tmp.Add(mDictionary[key]);
        }
        // The array follows dictionary enumeration order, not Num.
        return tmp.ToArray();
    }

    public static LoadingTips ReadConfigItem(int id)
    {
        if (mDictionary == null)
        {
            return null;
        }

        LoadingTips item = null;
        if (!mDictionary.TryGetValue(id, out item))
        {
            // Unknown Num values yield null.
            return null;
        }
        return item;
    }
}
