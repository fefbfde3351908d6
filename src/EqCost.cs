/*
 * Loads a table of per-level cost rows from CSV into a static map keyed by the first column, then
 * serves lookups, a count and an array copy from it. Both ReadConfig overloads, for resource
 * "XML/EqCost" or raw bytes, go through a LoadCSV overload. That overload reads two leading rows
 * as non-data and sends each later row to AddCSV, so queries see rows only after a load has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class EqCost : BaseConfig
{
	public EqCost(){}

	/// <summary>
	/// Static and never cleared, so a second load of the same rows throws at the first repeated
	/// key, since Dictionary.Add rejects duplicates.
	/// </summary>
	protected static Dictionary<int, EqCost> mDictionary = new Dictionary<int, EqCost>();
	public int Level;
	public int Cost1;
	public int Cost2;
	public int Cost3;
	public int Cost4;
	public int Cost5;
	public int Cost6;
	public int Cost7;
	public int Cost8;
	public static void ReadConfig()
	{
		TextAsset csv = Resources.Load("XML/EqCost", typeof(TextAsset)) as TextAsset;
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
	/// Columns are read by position: 0 is the level and the key, and 1 to 8 fill Cost1 to Cost8.
	/// Row "3,10,20,30,40,50,60,70,80" is stored under 3 with Cost8 80. A non-numeric cell makes
	/// int.Parse throw and ends the load, keeping the rows added before it.
	/// </summary>
	protected static void AddCSV(BetterList<string> value, string[] attributes)
	{
		EqCost itemBase = new EqCost();
		itemBase.Level = int.Parse(value[0]);
		itemBase.Cost1 = int.Parse(value[1]);
		itemBase.Cost2 = int.Parse(value[2]);
		itemBase.Cost3 = int.Parse(value[3]);
		itemBase.Cost4 = int.Parse(value[4]);
		itemBase.Cost5 = int.Parse(value[5]);
		itemBase.Cost6 = int.Parse(value[6]);
		itemBase.Cost7 = int.Parse(value[7]);
		itemBase.Cost8 = int.Parse(value[8]);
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
	public static EqCost[] ToArray()
	{
		if (mDictionary == null)
			return null;
		BetterList<EqCost> list = new BetterList<EqCost>();
		foreach(int key in mDictionary.Keys)
			list.Add(mDictionary[key]);
		return list.ToArray();
	}
	public static EqCost ReadConfigItem(int id)
	{
		if (mDictionary == null)
			return null;
		EqCost rc = null;
		if (!mDictionary.TryGetValue(id, out rc))
			return null;
		return rc;
	}
}
