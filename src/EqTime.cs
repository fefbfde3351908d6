/*
 * Loads a two-column integer table of level and value from CSV into a static map keyed by level,
 * then offers lookup, a count and an array copy. ReadConfig reads the "XML/EqTime" resource or
 * given bytes through a LoadCSV overload. That overload passes over two leading rows and hands
 * each later row to AddCSV.
 */
using UnityEngine;
using System.Collections.Generic;

public class EqTime : BaseConfig
{
	public EqTime(){}

	/// <summary>
	/// Never cleared, so reloading throws at the first repeated level.
	/// </summary>
	protected static Dictionary<int, EqTime> mDictionary = new Dictionary<int, EqTime>();
	public int Level;
	public int Time1;
	public static void ReadConfig()
	{
		TextAsset csv = Resources.Load("XML/EqTime", typeof(TextAsset)) as TextAsset;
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
	/// Row "7,300" stores Level 7 and Time1 300 under key 7. If either cell fails int.Parse, the
	/// load throws and stops, leaving the rows added so far.
	/// </summary>
	protected static void AddCSV(BetterList<string> value, string[] attributes)
	{
		EqTime itemBase = new EqTime();
		itemBase.Level = int.Parse(value[0]);
		itemBase.Time1 = int.Parse(value[1]);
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
	/// Rebuilds the array on every call from the map's current contents.
	/// </summary>
	public static EqTime[] ToArray()
	{
		if (mDictionary == null)
			return null;
		BetterList<EqTime> list = new BetterList<EqTime>();
		foreach(int key in mDictionary.Keys)
			list.Add(mDictionary[key]);
		return list.ToArray();
	}
	/// <summary>
	/// A level with no row yields null.
	/// </summary>
	public static EqTime ReadConfigItem(int id)
	{
		if (mDictionary == null)
			return null;
		EqTime rc = null;
		if (!mDictionary.TryGetValue(id, out rc))
			return null;
		return rc;
	}
}
