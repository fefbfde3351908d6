/*
 * Loads rows of one integer key and eight text columns from CSV into a static map, then answers
 * lookups by key, the row count and an array copy. ReadConfig reads resource "XML/EqInfo" or given
 * bytes. Each path goes through a LoadCSV overload that passes over two leading rows and hands
 * every later row to AddCSV.
 */
using UnityEngine;
using System.Collections.Generic;

public class EqInfo : BaseConfig
{
	public EqInfo(){}

	/// <summary>
	/// Never cleared, so reloading rows already present throws on the first duplicate key.
	/// </summary>
	protected static Dictionary<int, EqInfo> mDictionary = new Dictionary<int, EqInfo>();
	public int Type;
	public string P1;
	public string P2;
	public string P3;
	public string P4;
	public string P5;
	public string P6;
	public string P7;
	public string A;
	public static void ReadConfig()
	{
		TextAsset csv = Resources.Load("XML/EqInfo", typeof(TextAsset)) as TextAsset;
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
	/// Only column 0 is parsed, and it serves as both Type and the key. Columns 1 to 7 go to P1 to
	/// P7, and column 8 goes to A, all as raw text. A row starting "2," is stored under 2, and a
	/// non-integer first cell throws and stops the load.
	/// </summary>
	protected static void AddCSV(BetterList<string> value, string[] attributes)
	{
		EqInfo itemBase = new EqInfo();
		itemBase.Type = int.Parse(value[0]);
		itemBase.P1 = value[1];
		itemBase.P2 = value[2];
		itemBase.P3 = value[3];
		itemBase.P4 = value[4];
		itemBase.P5 = value[5];
		itemBase.P6 = value[6];
		itemBase.P7 = value[7];
		itemBase.A = value[8];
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
	/// <summary>
	/// Element order is whatever the map enumerates, so a caller that needs rows ordered by key
	/// must sort them.
	/// </summary>
	public static EqInfo[] ToArray()
	{
		if (mDictionary == null)
			return null;
		BetterList<EqInfo> list = new BetterList<EqInfo>();
		foreach(int key in mDictionary.Keys)
			list.Add(mDictionary[key]);
		return list.ToArray();
	}
	public static EqInfo ReadConfigItem(int id)
	{
		if (mDictionary == null)
			return null;
		EqInfo rc = null;
		if (!mDictionary.TryGetValue(id, out rc))
			return null;
		return rc;
	}
}
