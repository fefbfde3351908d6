/*
 * Reads a two-column integer table, Num then Gold, from the resource XML/TankLibraryConfig or
 * given bytes into a static dictionary keyed by Num. LoadCSV skips a row, copies the next into an
 * array and passes each later row to AddCSV until ReadCSV returns null. Size, ToArray and
 * ReadConfigItem query the result.
 */
using UnityEngine;
using System.Collections.Generic;

public class TankLibraryConfig : BaseConfig
{
	// TankLibraryConfig local fields
	public int Num;
	public int Gold;

	/// <summary>
	/// Static and never cleared, so loading twice repeats every Num key and throws.
	/// </summary>
	protected static Dictionary<int,TankLibraryConfig> mDictionary = new Dictionary<int,TankLibraryConfig>();

	public static new void ReadConfig()
	{
		TextAsset obj = Resources.Load("XML/TankLibraryConfig", typeof(TextAsset)) as TextAsset;
		LoadCSV(obj);
	}
	
	public static new void ReadConfig(byte[] bytes)
	{
		LoadCSV(bytes);
	}
	
	protected static bool LoadCSV(TextAsset asset)
	{
		ByteReader reader = new ByteReader(asset);
		BetterList<string> name = reader.ReadCSV();

		BetterList<string> attribute = reader.ReadCSV();
		// Needs a second row; with fewer, attribute is null here.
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
	
	protected static void AddCSV(BetterList<string> value, string[] attributes)
	{
		TankLibraryConfig item = new TankLibraryConfig();
		item.Num = int.Parse(value[0]);
		item.Gold = int.Parse(value[1]);
		// A row "3,500" stores Num 3 and Gold 500 under key 3, so ReadConfigItem(3) returns it.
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
	
	public static new TankLibraryConfig[] ToArray()
	{
		if (mDictionary == null)
		{
			return null;
		}
		
		BetterList<TankLibraryConfig> list = new BetterList<TankLibraryConfig>();
		
		foreach (int key in mDictionary.Keys)
		{
			// Elements are the stored instances, in dictionary order.
			list.Add(mDictionary[key]);
		}
		
		return list.ToArray();
	}
	
	public static TankLibraryConfig ReadConfigItem(int id)
	{
		if(mDictionary == null)
		{ 
			return null;
		}

		TankLibraryConfig item = null;
		// Absent ids return null rather than throwing.
		if(!mDictionary.TryGetValue(id,out item))
		{
			return null;
		}
		
		return item;
	}
}
