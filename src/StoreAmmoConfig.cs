/*
 * Loads store ammo entries from the resource XML/StoreAmmoConfig or given bytes into a static
 * dictionary keyed by the Type column. LoadCSV passes over the first row, copies the second into
 * an array and sends every remaining row to AddCSV. Size, ToArray and ReadConfigItem then read
 * that dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreAmmoConfig : BaseConfig
{
	// StoreAmmoConfig local fields
	public int Type;
	public int Money;
	public int MoneyType;
	public int ItemNum;
	public int ItemId;
	public string Name;
	public int Hot;

	/// <summary>
	/// Persists for the whole run and is never cleared, so a repeated Type, in one file or on a
	/// second load, makes Add throw.
	/// </summary>
	protected static Dictionary<int,StoreAmmoConfig> mDictionary = new Dictionary<int,StoreAmmoConfig>();

	public static new void ReadConfig()
	{
		TextAsset obj = Resources.Load("XML/StoreAmmoConfig", typeof(TextAsset)) as TextAsset;
		LoadCSV(obj);
	}
	
	public static new void ReadConfig(byte[] bytes)
	{
		LoadCSV(bytes);
	}
	
	protected static bool LoadCSV(TextAsset asset)
	{
		ByteReader reader = new ByteReader(asset);
		// Read only so it is not parsed as an entry.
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
	
	/// <summary>
	/// Columns are read by fixed index, 0 to 6, with Name the only text column; the names in
	/// attributes are not used.
	/// </summary>
	protected static void AddCSV(BetterList<string> value, string[] attributes)
	{
		StoreAmmoConfig item = new StoreAmmoConfig();
		item.Type = int.Parse(value[0]);
		item.Money = int.Parse(value[1]);
		item.MoneyType = int.Parse(value[2]);
		item.ItemNum = int.Parse(value[3]);
		item.ItemId = int.Parse(value[4]);
		item.Name = value[5];
		item.Hot = int.Parse(value[6]);
		// A row "12,..." is returned by ReadConfigItem(12).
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
	
	public static new StoreAmmoConfig[] ToArray()
	{
		if (mDictionary == null)
		{
			return null;
		}
		
		BetterList<StoreAmmoConfig> list = new BetterList<StoreAmmoConfig>();
		
		foreach (int key in mDictionary.Keys)
		{
			// The array shares instances with the dictionary.
			list.Add(mDictionary[key]);
		}
		
		return list.ToArray();
	}
	
	public static StoreAmmoConfig ReadConfigItem(int id)
	{
		if(mDictionary == null)
		{ 
			return null;
		}

		StoreAmmoConfig item = null;
		if(!mDictionary.TryGetValue(id,out item))
		{
			return null;
		}
		
		return item;
	}
}
