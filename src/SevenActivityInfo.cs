/*
 * Loads a two-column table, Type then Text, from the resource XML/SevenActivityInfo or given bytes
 * into a static dictionary keyed by Type. ReadConfig passes the data to LoadCSV, which drops the
 * first row, copies the second into an array and calls AddCSV for each remaining row. Size,
 * ToArray and ReadConfigItem use the result.
 */
using UnityEngine;
using System.Collections.Generic;

public class SevenActivityInfo : BaseConfig
{
	// SevenActivityInfo local fields
	public int Type;
	public string Text;

	/// <summary>
	/// Filled on each load and never emptied, so a second ReadConfig throws on the first repeated
	/// Type.
	/// </summary>
	protected static Dictionary<int,SevenActivityInfo> mDictionary = new Dictionary<int,SevenActivityInfo>();

	public static new void ReadConfig()
	{
		TextAsset obj = Resources.Load("XML/SevenActivityInfo", typeof(TextAsset)) as TextAsset;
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
		// Needs at least two rows; with fewer, attribute is null here.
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
		SevenActivityInfo item = new SevenActivityInfo();
		// A row "3,Hello" yields Type 3 and Text "Hello", stored under key 3.
		item.Type = int.Parse(value[0]);
		item.Text = value[1];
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
	
	public static new SevenActivityInfo[] ToArray()
	{
		if (mDictionary == null)
		{
			return null;
		}
		
		BetterList<SevenActivityInfo> list = new BetterList<SevenActivityInfo>();
		
		// Element order follows the dictionary's enumeration.
		foreach (int key in mDictionary.Keys)
		{
			list.Add(mDictionary[key]);
		}
		
		return list.ToArray();
	}
	
	public static SevenActivityInfo ReadConfigItem(int id)
	{
		if(mDictionary == null)
		{ 
			return null;
		}

		SevenActivityInfo item = null;
		// Missing ids return null.
		if(!mDictionary.TryGetValue(id,out item))
		{
			return null;
		}
		
		return item;
	}
}
