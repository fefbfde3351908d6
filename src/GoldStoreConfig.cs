/*
 * Loads store rows of five integers from CSV into a static map keyed by the first column, then
 * answers lookups by that key, the count and an array of all rows. ReadConfig takes resource
 * "XML/GoldStoreConfig" or bytes. The LoadCSV overload passes over two leading rows and hands each
 * later row to AddCSV.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoldStoreConfig : BaseConfig
{
	public GoldStoreConfig(){}

	/// <summary>
	/// Never cleared, so a repeated Type, in one file or over two loads, throws from
	/// Dictionary.Add.
	/// </summary>
	protected static Dictionary<int, GoldStoreConfig> mDictionary = new Dictionary<int, GoldStoreConfig>();
	public int Type;
	public int Money;
	public int Gold;
	public int Extend;
	public int Month;
	public static void ReadConfig()
	{
		TextAsset csv = Resources.Load("XML/GoldStoreConfig", typeof(TextAsset)) as TextAsset;
		LoadCSV(csv);
	}
	public static void ReadConfig(byte[] bytes)
	{
		LoadCSV(bytes);
	}
	protected static bool LoadCSV(TextAsset asset)
	{
		ByteReader reader = new ByteReader(asset);
		BetterList<string> one = reader.ReadCSV();
		BetterList<string> attrNamesOfIntL = reader.ReadCSV();
		int Count = attrNamesOfIntL.size;
		string[] attrNamesOfInt = new string[Count];
		for ( int i=0; i<Count; ++i )
		{
			attrNamesOfInt[i] = attrNamesOfIntL[i];
		}
		BetterList<string> bl;
		while (true)
		{
			bl = reader.ReadCSV();
			if (bl == null)
				break;
			AddCSV(bl, attrNamesOfInt);
		}
		return true;
	}
	/// <summary>
	/// All five columns go through int.Parse: row "2,30,300,50,0" gives Type 2, Money 30, Gold 300,
	/// Extend 50 and Month 0 under key 2. Any non-integer cell throws and stops loading.
	/// </summary>
	protected static void AddCSV(BetterList<string> value, string[] attributes)
	{
		GoldStoreConfig itemBase = new GoldStoreConfig();
		itemBase.Type = int.Parse(value[0]);
		itemBase.Money = int.Parse(value[1]);
		itemBase.Gold = int.Parse(value[2]);
		itemBase.Extend = int.Parse(value[3]);
		itemBase.Month = int.Parse(value[4]);
		mDictionary.Add(int.Parse(value[0]), itemBase);
	}
	protected static bool LoadCSV(byte[] bytes)
	{
		ByteReader reader = new ByteReader(bytes);
		BetterList<string> one = reader.ReadCSV();
		BetterList<string> attrNamesOfIntL = reader.ReadCSV();
		int Count = attrNamesOfIntL.size;
		string[] attrNamesOfInt = new string[Count];
		for ( int i=0; i<Count; ++i )
		{
			attrNamesOfInt[i] = attrNamesOfIntL[i];
		}
		BetterList<string> bl;
		while (true)
		{
			bl = reader.ReadCSV();
			if (bl == null)
				break;
			AddCSV(bl, attrNamesOfInt);
		}
		return true;
	}
	public static int Size
	{
		get{return mDictionary.Count;}
	}
	public static GoldStoreConfig[] ToArray()
	{
		if (mDictionary == null)
			return null;
		BetterList<GoldStoreConfig> list = new BetterList<GoldStoreConfig>();
		foreach(int key in mDictionary.Keys)
			list.Add(mDictionary[key]);
		return list.ToArray();
	}
	/// <summary>
	/// Null for a Type with no row.
	/// </summary>
	public static GoldStoreConfig ReadConfigItem(int id)
	{
		if (mDictionary == null)
			return null;
		GoldStoreConfig rc = null;
		if (!mDictionary.TryGetValue(id, out rc))
			return null;
		return rc;
	}
}
