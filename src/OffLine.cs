/*
 * Loads OffLine rows from a CSV table into a static dictionary keyed by Type, the integer in
 * column 0. ReadConfig reads the XML/OffLine text asset or a byte array, and LoadCSV passes each
 * row after the two header rows to AddCSV. ReadConfigItem, ToArray and Size then read from the
 * same dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class OffLine : BaseConfig
{
    /// <summary>
    /// Doubles as the dictionary key, so each Type appears in at most one row.
    /// </summary>
    public int Type;
    public int Score;
    public int Coin;
    public string Name;
    public string Desctption;
    protected static Dictionary<int, OffLine> mDictionary = new Dictionary<int, OffLine>();
    public static void ReadConfig()
    {
        TextAsset textAsset = Resources.Load("XML/OffLine", typeof(TextAsset)) as TextAsset;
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
        OffLine cfg = new OffLine();
        cfg.Type = int.Parse(value[0]);
        cfg.Score = int.Parse(value[1]);
        // Score and Coin must be integers; a row "1,10,50,..." stores Score 10 and Coin 50 under
        // key 1.
        cfg.Coin = int.Parse(value[2]);
        cfg.Name = value[3];
        cfg.Desctption = value[4];
        // Dictionary.Add throws ArgumentException if this Type is already stored, for example when
        // ReadConfig runs twice with the same data.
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
        // Returns true whenever the loop completes; parse or duplicate errors are thrown rather
        // than reported here.
        return true;
    }

    public static int Size
    {
        get { return mDictionary.Count; }
    }

    public static OffLine[] ToArray()
    {
        if (mDictionary == null)
        {
            return null;
        }
        BetterList<OffLine> tmp = new BetterList<OffLine>();
        foreach (int key in mDictionary.Keys)
        {
            tmp.Add(mDictionary[key]);
        }
        // Ordered by dictionary enumeration, not by Type.
        return tmp.ToArray();
    }

    public static OffLine ReadConfigItem(int id)
    {
        if (mDictionary == null)
        {
            return null;
        }

        OffLine item = null;
        if (!mDictionary.TryGetValue(id, out item))
        {
            return null;
        }
        return item;
    }
}
