/*
 * Reads store entries from the resource XML/StoreConfig or given bytes into a static dictionary
 * keyed by Type. ReadConfig delegates to LoadCSV, which skips the first row, copies the second
 * into an array and feeds later rows one by one to AddCSV until ReadCSV returns null. The
 * remaining static members query the result.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreConfig : BaseConfig
{
	// StoreConfig local fields
	public int Type;
	public int Money;
	public int MoneyType;
	public int Reward;
	public int RewardType;
	public int Rate;

	/// <summary>
	/// Static and never emptied, so a second load repeats every key and throws.
	/// </summary>
	protected static Dictionary<int,StoreConfig> mDictionary = new Dictionary<int,StoreConfig>();

	public static new void ReadConfig()
	{
		TextAsset obj = Resources.Load("XML/StoreConfig", typeof(TextAsset)) as TextAsset;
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
		// A file with fewer than two rows leaves attribute null and throws here.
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
	/// All six columns are integers read by position 0 to 5; a non-integer cell throws and leaves
	/// the rows already added in the dictionary.
	/// </summary>
	protected static void AddCSV(BetterList<string> value, string[] attributes)
	{
		StoreConfig item = new StoreConfig();
		item.Type = int.Parse(value[0]);
		item.Money = int.Parse(value[1]);
		item.MoneyType = int.Parse(value[2]);
		item.Reward = int.Parse(value[3]);
		item.RewardType = int.Parse(value[4]);
		item.Rate = int.Parse(value[5]);
		// Type is stored both as a field and as the key.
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
	
	public static new StoreConfig[] ToArray()
	{
		if (mDictionary == null)
		{
			return null;
		}
		
		BetterList<StoreConfig> list = new BetterList<StoreConfig>();
		
		foreach (int key in mDictionary.Keys)
		{
			list.Add(mDictionary[key]);
		}
		
		return list.ToArray();
	}
	
	public static StoreConfig ReadConfigItem(int id)
	{
		if(mDictionary == null)
		{ 
			return null;
		}

		StoreConfig item = null;
		// Missing ids return null.
		if(!mDictionary.TryGetValue(id,out item))
		{
			return null;
		}
		
		return item;
	}
}
