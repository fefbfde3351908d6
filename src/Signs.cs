/*
 * Reads a six-column integer table from the resource XML/Signs or given bytes into a static
 * dictionary keyed by Type. Both ReadConfig overloads run the same LoadCSV steps: skip a row, copy
 * the next into an array, then pass each data row to AddCSV until ReadCSV yields null. Size,
 * ToArray and ReadConfigItem read the stored entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class Signs : BaseConfig
{
	// Signs local fields
	public int Type;
	public int EffectType;
	public int Rate;
	public int Level;
	public int Time;
	public int Price;

	/// <summary>
	/// Shared and never cleared, so loading twice throws on the first Type already present.
	/// </summary>
	protected static Dictionary<int,Signs> mDictionary = new Dictionary<int,Signs>();

	public static new void ReadConfig()
	{
		TextAsset obj = Resources.Load("XML/Signs", typeof(TextAsset)) as TextAsset;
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
	/// All six columns are parsed as integers by position; any non-integer cell makes int.Parse
	/// throw and stops the load midway, keeping the rows added before it.
	/// </summary>
	protected static void AddCSV(BetterList<string> value, string[] attributes)
	{
		Signs item = new Signs();
		item.Type = int.Parse(value[0]);
		item.EffectType = int.Parse(value[1]);
		item.Rate = int.Parse(value[2]);
		item.Level = int.Parse(value[3]);
		item.Time = int.Parse(value[4]);
		item.Price = int.Parse(value[5]);
		// The Type column doubles as the key.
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
	
	public static new Signs[] ToArray()
	{
		if (mDictionary == null)
		{
			return null;
		}
		
		BetterList<Signs> list = new BetterList<Signs>();
		
		foreach (int key in mDictionary.Keys)
		{
			list.Add(mDictionary[key]);
		}
		
		return list.ToArray();
	}
	
	public static Signs ReadConfigItem(int id)
	{
		if(mDictionary == null)
		{ 
			return null;
		}

		Signs item = null;
		// Null is returned for unknown ids.
		if(!mDictionary.TryGetValue(id,out item))
		{
			return null;
		}
		
		return item;
	}
}
