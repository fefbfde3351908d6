/*
 * Loads per-tank values from the resource XML/TankBaseInfo or given bytes into a static dictionary
 * keyed by the Type column. LoadCSV skips the first row, copies the second into an array and sends
 * each later row to AddCSV, which fills the twenty-two fields by column position. Size, ToArray
 * and ReadConfigItem then read the shared dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class TankBaseInfo : BaseConfig
{
	// TankBaseInfo local fields
	public int Type;
	public int MaxHp;
	public int Damage;
	public int ReloadCd;
	public int SpeedMove;
	public int RotationBody;
	public int RotationTurret;
	public int Gold;
	public int Score;
	public int Coin;
	public int PriceType;
	public int Cost1;
	public int Cost2;
	public int Cost3;
	public int Cost4;
	public int Cost5;
	public int EqMaxLevel;
	public float MoneyIncRate;
	public int Unlock;
	public int Level;
	public string Name;
	public int Display;

	/// <summary>
	/// Never cleared, so a second ReadConfig, or two rows with the same Type, makes Add throw.
	/// </summary>
	protected static Dictionary<int,TankBaseInfo> mDictionary = new Dictionary<int,TankBaseInfo>();

	public static new void ReadConfig()
	{
		TextAsset obj = Resources.Load("XML/TankBaseInfo", typeof(TextAsset)) as TextAsset;
		LoadCSV(obj);
	}
	
	public static new void ReadConfig(byte[] bytes)
	{
		LoadCSV(bytes);
	}
	
	protected static bool LoadCSV(TextAsset asset)
	{
		ByteReader reader = new ByteReader(asset);
		// Read only so it is not parsed as a tank.
		BetterList<string> name = reader.ReadCSV();

		BetterList<string> attribute = reader.ReadCSV();
		// At least two rows are required; with one, attribute is null and this throws.
		int num = attribute.size;
		string[] attributes = new string[num];
		for (int i=0; i<num; i++)
		{
			attributes[i] = attribute[i];
		}
		
		BetterList<string> ss = reader.ReadCSV();
		while (ss != null)
		{
			AddCSV(ss, attributes);
			ss = reader.ReadCSV();
		}
		
		return true;
	}
	
	/// <summary>
	/// Every data row needs cells 0 to 21 in this exact order; the names in attributes are not
	/// consulted, so inserting a column in the sheet shifts every later field.
	/// </summary>
	protected static void AddCSV(BetterList<string> value, string[] attributes)
	{
		TankBaseInfo item = new TankBaseInfo();
		item.Type = int.Parse(value[0]);
		item.MaxHp = int.Parse(value[1]);
		item.Damage = int.Parse(value[2]);
		item.ReloadCd = int.Parse(value[3]);
		item.SpeedMove = int.Parse(value[4]);
		item.RotationBody = int.Parse(value[5]);
		item.RotationTurret = int.Parse(value[6]);
		item.Gold = int.Parse(value[7]);
		item.Score = int.Parse(value[8]);
		item.Coin = int.Parse(value[9]);
		item.PriceType = int.Parse(value[10]);
		item.Cost1 = int.Parse(value[11]);
		item.Cost2 = int.Parse(value[12]);
		item.Cost3 = int.Parse(value[13]);
		item.Cost4 = int.Parse(value[14]);
		item.Cost5 = int.Parse(value[15]);
		item.EqMaxLevel = int.Parse(value[16]);
		// This is the only float column; it is read with the invariant culture's decimal point.
		item.MoneyIncRate = float.Parse(value[17], System.Globalization.CultureInfo.InvariantCulture);
		item.Unlock = int.Parse(value[18]);
		item.Level = int.Parse(value[19]);
		// Name is the only text column; a non-numeric cell in any int column makes int.Parse throw
		// and stops the load with earlier rows already added.
		item.Name = value[20];
		item.Display = int.Parse(value[21]);
		// A row beginning "101," is found by ReadConfigItem(101).
		mDictionary.Add(int.Parse(value[0]), item);
	}
	
	protected static bool LoadCSV(byte[] bytes)
	{
		ByteReader reader = new ByteReader(bytes);
		BetterList<string> name = reader.ReadCSV();
		
		BetterList<string> attribute = reader.ReadCSV();
		int num = attribute.size;
		string[] attributes = new string[num];
		for (int i=0; i<num; i++)
		{
			attributes[i] = attribute[i];
		}
		
		BetterList<string> ss = reader.ReadCSV();
		while (ss != null)
		{
			AddCSV(ss, attributes);
			ss = reader.ReadCSV();
		}
		
		return true;
	}

	public static new int Size
	{
		get
		{
			return mDictionary.Count;
		}
	}
	
	public static new TankBaseInfo[] ToArray()
	{
		if (mDictionary == null)
		{
			return null;
		}
		
		BetterList<TankBaseInfo> list = new BetterList<TankBaseInfo>();
		
		foreach (int key in mDictionary.Keys)
		{
			// The array holds the dictionary's own instances.
			list.Add(mDictionary[key]);
		}
		
		return list.ToArray();
	}
	
	public static TankBaseInfo ReadConfigItem(int id)
	{
		if(mDictionary == null)
		{ 
			return null;
		}

		TankBaseInfo item = null;
		if(!mDictionary.TryGetValue(id,out item))
		{
			return null;
		}
		
		return item;
	}
}
