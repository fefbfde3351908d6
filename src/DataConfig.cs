/*
 * Loads a CSV table, from the resource XML/DataConfig or from given bytes, into a static
 * dictionary keyed by the integer in column 0. Both ReadConfig overloads go through LoadCSV, which
 * passes over two leading rows and hands every later row to AddCSV until ReadCSV returns null.
 * Size, ToArray and ReadConfigItem then read that shared dictionary.
 */
using System.Collections.Generic;
using UnityEngine;


public class DataConfig : BaseConfig
{

	/// <summary>
	/// Shared by all callers and never cleared, so a second load re-adds existing ids and
	/// Dictionary.Add throws.
	/// </summary>
	protected static Dictionary<int,DataConfig> mDictionary = new Dictionary<int,DataConfig>();
	
	public static new void ReadConfig()
	{
		TextAsset obj = Resources.Load("XML/DataConfig", typeof(TextAsset)) as TextAsset;
		LoadCSV(obj);
	}
	
	public static new void ReadConfig(byte[] bytes)
	{
		LoadCSV(bytes);
	}
	
	protected static bool LoadCSV(TextAsset asset)
	{
		ByteReader reader = new ByteReader(asset);
		// Reading this row moves the reader past it so it is not parsed as data.
		BetterList<string> name = reader.ReadCSV();
		
		BetterList<string> attribute = reader.ReadCSV();
		// A file with fewer than two rows leaves attribute null and this line throws.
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
		DataConfig item = new DataConfig();
		// Only column 0 is used: a row "7,x" stores an empty item under key 7, and a non-integer
		// id makes int.Parse throw.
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
	
	public static new DataConfig[] ToArray()
	{
		if (mDictionary == null)
		{
			return null;
		}
		
		BetterList<DataConfig> list = new BetterList<DataConfig>();
		
		foreach (int key in mDictionary.Keys)
		{
			list.Add(mDictionary[key]);
		}
		
		return list.ToArray();
	}
	
	public static DataConfig ReadConfigItem(int id)
	{
		if(mDictionary == null)
		{ 
			return null;
		}
		
		DataConfig item = null;
		// Absent ids give null, not an exception.
		if(!mDictionary.TryGetValue(id,out item))
		{
			return null;
		}
		
		return item;
	}
}
