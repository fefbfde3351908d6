/*
 * Fills a static map from a CSV table of integer keys and seven text columns, then answers key
 * lookups, the row count and an all-rows array. ReadConfig chooses resource "XML/EqYinXing" or raw
 * bytes. Each LoadCSV overload passes over two leading rows, then pushes every further row through
 * AddCSV until the reader returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class EqYinXing : BaseConfig
{
	public EqYinXing(){}

	/// <summary>
	/// Only grows, so a key seen twice, within one file or across loads, throws from
	/// Dictionary.Add.
	/// </summary>
	protected static Dictionary<int, EqYinXing> mDictionary = new Dictionary<int, EqYinXing>();
	public int Type;
	public string P1;
	public string P2;
	public string P3;
	public string P4;
	public string P5;
	public string P6;
	public string P7;
	public static void ReadConfig()
	{
		TextAsset csv = Resources.Load("XML/EqYinXing", typeof(TextAsset)) as TextAsset;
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
	/// Only the first cell is numeric, and it becomes both Type and the key. P1 to P7 take columns
	/// 1 to 7 unchanged. A bad first cell throws mid-load, with the earlier rows kept.
	/// </summary>
	protected static void AddCSV(BetterList<string> value, string[] attributes)
	{
		EqYinXing itemBase = new EqYinXing();
		itemBase.Type = int.Parse(value[0]);
		itemBase.P1 = value[1];
		itemBase.P2 = value[2];
		itemBase.P3 = value[3];
		itemBase.P4 = value[4];
		itemBase.P5 = value[5];
		itemBase.P6 = value[6];
		itemBase.P7 = value[7];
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
	public static EqYinXing[] ToArray()
	{
		if (mDictionary == null)
			return null;
		BetterList<EqYinXing> list = new BetterList<EqYinXing>();
		foreach(int key in mDictionary.Keys)
			list.Add(mDictionary[key]);
		return list.ToArray();
	}
	/// <summary>
	/// Absent keys give null, not an exception.
	/// </summary>
	public static EqYinXing ReadConfigItem(int id)
	{
		if (mDictionary == null)
			return null;
		EqYinXing rc = null;
		if (!mDictionary.TryGetValue(id, out rc))
			return null;
		return rc;
	}
}
