/*
 * Loads store material entries from the resource XML/StoreMaterialConfig or given bytes into a
 * static dictionary keyed by the Type column. LoadCSV reads past one row, copies the next into an
 * array and gives each following row to AddCSV. Size, ToArray and ReadConfigItem read the
 * dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreMaterialConfig : BaseConfig
{
	// StoreMaterialConfig local fields
	public int Type;
	public int Money;
	public int MoneyType;
	public int ItemNum;
	public string ItemId;
	public string Name;
	public int Hot;

	/// <summary>
	/// Kept across loads, so repeated Type values make Add throw.
	/// </summary>
	protected static Dictionary<int,StoreMaterialConfig> mDictionary = new Dictionary<int,StoreMaterialConfig>();

	public static new void ReadConfig()
	{
		TextAsset obj = Resources.Load("XML/StoreMaterialConfig", typeof(TextAsset)) as TextAsset;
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
	/// Columns are taken by position 0 to 6; the attributes array is passed in but not read here.
	/// </summary>
	protected static void AddCSV(BetterList<string> value, string[] attributes)
	{
		StoreMaterialConfig item = new StoreMaterialConfig();
		item.Type = int.Parse(value[0]);
		item.Money = int.Parse(value[1]);
		item.MoneyType = int.Parse(value[2]);
		item.ItemNum = int.Parse(value[3]);
		// ItemId keeps the cell text without parsing, so it is not limited to integers.
		item.ItemId = value[4];
		item.Name = value[5];
		item.Hot = int.Parse(value[6]);
		// A row "4,..." is fetched by ReadConfigItem(4).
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
	
	public static new StoreMaterialConfig[] ToArray()
	{
		if (mDictionary == null)
		{
			return null;
		}
		
		BetterList<StoreMaterialConfig> list = new BetterList<StoreMaterialConfig>();
		
		foreach (int key in mDictionary.Keys)
		{
			// Order follows the dictionary's enumeration, and the elements are the stored
			// instances.
			list.Add(mDictionary[key]);
		}
		
		return list.ToArray();
	}
	
	public static StoreMaterialConfig ReadConfigItem(int id)
	{
		if(mDictionary == null)
		{ 
			return null;
		}

		StoreMaterialConfig item = null;
		// Unknown ids give null.
		if(!mDictionary.TryGetValue(id,out item))
		{
			return null;
		}
		
		return item;
	}
}
