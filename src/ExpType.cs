/*
 * Loads a two-column integer table from CSV into a static map keyed by the first column, then
 * offers lookup by key and the row count. ReadConfig uses resource "XML/ExpType" or given bytes.
 * LoadCSV passes over two leading rows, and AddCSV stores each later row.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExpType : BaseConfig
{
	public ExpType(){}

	/// <summary>
	/// Never emptied, so loading the same rows again throws at the first duplicate key.
	/// </summary>
	protected static Dictionary<int, ExpType> mDictionary = new Dictionary<int, ExpType>();
	public int Level;
	public int Time1;
	public static void ReadConfig()
	{
		TextAsset csv = Resources.Load("XML/ExpType", typeof(TextAsset)) as TextAsset;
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
	/// Row "12,900" becomes Level 12 and Time1 900 under key 12. A non-integer cell throws and
	/// stops the load.
	/// </summary>
	protected static void AddCSV(BetterList<string> value, string[] attributes)
	{
		ExpType itemBase = new ExpType();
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
	/// Null for an unknown level.
	/// </summary>
	public static ExpType ReadConfigItem(int id)
	{
		if (mDictionary == null)
			return null;
		ExpType rc = null;
		if (!mDictionary.TryGetValue(id, out rc))
			return null;
		return rc;
	}
}
