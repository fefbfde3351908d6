/*
 * Loads a table of tank records from CSV text, either a bundled text asset or a byte array, into a
 * static dictionary keyed by the integer in each row's first column. ReadConfig picks the source,
 * LoadCSV walks the rows, and AddCSV builds one instance per row by fixed column position. Size,
 * ToArray and ReadConfigItem only read that shared dictionary, so they see nothing until a load
 * has run.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class TimeTankBaseInfo : BaseConfig
{
    public int Type;
    public string MaxHp;
    public string Damage;
    public string ReloadCd;
    public string SpeedMove;
    public int Fortune;
    public int RotationBody;
    public int RotationTurret;
    public int Range;
    public int FightingValue;
    public int FightingRate;
    public int PriceType;

    public float MoneyIncRate;
    public int SpCoat;
    public int Unlock;
    public string DefendRate;
    public int LimitType;

    public int LimitValue;
    public int Level;
    public string Name;
    public int TankSize;
    public string PrefabName;

    public string ShowIcon;
    public int Display;
    public int Order;
    public string Description;


    /// <summary>
    /// Filled only by AddCSV and never emptied here, so a table can be loaded once; loading it
    /// again throws on the first key that is already present.
    /// </summary>
    protected static Dictionary<int, TimeTankBaseInfo> mDictionary = new Dictionary<int, TimeTankBaseInfo>();

    public static void ReadConfig()
    {
        TextAsset asset = Resources.Load("XML/TimeTankBaseInfo", typeof(TextAsset)) as TextAsset;
        LoadCSV(asset);
    }
    public static void ReadConfig(byte[] bytes)
    {
        LoadCSV(bytes);
    }
    protected static bool LoadCSV(TextAsset asset)
    {
        ByteReader reader = new ByteReader(asset);
        // The first two rows are headers: the reader moves past both, and the second row's cells
        // are copied into Attributes before any data row is read.
        BetterList<string> columns = reader.ReadCSV();
        BetterList<string> line1 = reader.ReadCSV();
        int size = line1.size;
        string[] Attributes = new string[size];
        for (int i = 0; i < size; i++)
        {
            Attributes[i] = line1[i];
        }

        BetterList<string> values = reader.ReadCSV();
        // ReadCSV returns null when the rows run out, which ends the loop; a table with only the
        // two header rows leaves the dictionary unchanged.
        while (values != null)
        {
            AddCSV(values, Attributes);
            values = reader.ReadCSV();
        }

        return true;
    }
    protected static void AddCSV(BetterList<string> value, string[] attributes)
    {
        // Cells are read by position, so columns 0 to 25 must keep this order; a short row fails
        // on indexing, and a non-numeric cell in an int column makes int.Parse throw, stopping the
        // load with earlier rows already stored.
        TimeTankBaseInfo config = new TimeTankBaseInfo();
        config.Type = int.Parse(value[0]);
        // MaxHp, Damage, ReloadCd, SpeedMove and DefendRate keep the raw cell text.
        config.MaxHp = value[1];
        config.Damage = value[2];
        config.ReloadCd = value[3];
        config.SpeedMove = value[4];

        config.Fortune = int.Parse(value[5]);
        config.RotationBody = int.Parse(value[6]);
        config.RotationTurret = int.Parse(value[7]);
        config.Range = int.Parse(value[8]);
        config.FightingValue = int.Parse(value[9]);

        config.FightingRate = int.Parse(value[10]);
        config.PriceType = int.Parse(value[11]);
        // float.Parse uses the invariant culture, so a cell such as "1.5" reads the same whatever
        // decimal separator the device uses.
        config.MoneyIncRate = float.Parse(value[12], CultureInfo.InvariantCulture);
        config.SpCoat = int.Parse(value[13]);
        config.Unlock = int.Parse(value[14]);

        config.DefendRate = value[15];
        config.LimitType = int.Parse(value[16]);
        config.LimitValue = int.Parse(value[17]);
        config.Level = int.Parse(value[18]);
        config.Name = value[19];

        config.TankSize = int.Parse(value[20]);
        config.PrefabName = value[21];
        config.ShowIcon = value[22];
        config.Display = int.Parse(value[23]);
        config.Order = int.Parse(value[24]);

        config.Description = value[25];

        // The key is column 0 again, the same value as Type: a row starting "3," is stored under
        // 3, and a second such row throws ArgumentException.
        mDictionary.Add(int.Parse(value[0]), config);
    }

    protected static bool LoadCSV(byte[] bytes)
    {
        ByteReader reader = new ByteReader(bytes);
        BetterList<string> columns = reader.ReadCSV();
        BetterList<string> line1 = reader.ReadCSV();
        int size = line1.size;
        string[] Attributes = new string[size];
        for (int i = 0; i < size; i++)
        {
            Attributes[i] = line1[i];
        }

        BetterList<string> values = reader.ReadCSV();
        while (values != null)
        {
            AddCSV(values, Attributes);
            values = reader.ReadCSV();
        }

        return true;
    }

    public static int Size
    {
        get
        {
            return mDictionary.Count;
        }
    }

    /// <summary>
    /// The array follows the dictionary's enumeration order; nothing here sorts it by Type.
    /// </summary>
    public static TimeTankBaseInfo[] ToArray()
    {
        if (null == mDictionary)
        {
            return null;
        }
        BetterList<TimeTankBaseInfo> config = new BetterList<TimeTankBaseInfo>();
        foreach (var id in mDictionary.Keys)
        {
            config.Add(mDictionary[id]);
        }
        return config.ToArray();

    }

    /// <summary>
    /// Returns null when no loaded row had this id in its first column.
    /// </summary>
    public static TimeTankBaseInfo ReadConfigItem(int id)
    {
        if (null == mDictionary)
        {
            return null;
        }

        TimeTankBaseInfo config = null;
        if (!mDictionary.TryGetValue(id, out config))
        {
            return null;
        }
        return config;
    }
}
