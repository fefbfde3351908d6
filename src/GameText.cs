/*
 * Loads text entries from CSV into a static map keyed by id, each entry an integer id, a name, a
 * description and an integer flag. It then serves lookup, a count and an array of entries.
 * ReadConfig reads resource "XML/GameText" or raw bytes, and LoadCSV passes over two leading rows
 * and sends each later row to AddCSV.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameText : BaseConfig
{
	public GameText(){}

	/// <summary>
	/// Never cleared, so a second load throws at the first id already present.
	/// </summary>
	protected static Dictionary<int, GameText> mDictionary = new Dictionary<int, GameText>();
	public int id;
	public string name;
	public string desc;
	public int showrelease;
	public static void ReadConfig()
	{
		TextAsset csv = Resources.Load("XML/GameText", typeof(TextAsset)) as TextAsset;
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
	/// Column 0 is the id and the key, columns 1 and 2 stay as text, and column 3 is parsed into
	/// showrelease. Row "10,Start,Begin,1" is stored under 10. A non-integer in column 0 or 3
	/// throws and ends loading.
	/// </summary>
	protected static void AddCSV(BetterList<string> value, string[] attributes)
	{
		GameText itemBase = new GameText();
		itemBase.id = int.Parse(value[0]);
		itemBase.name = value[1];
		itemBase.desc = value[2];
		itemBase.showrelease = int.Parse(value[3]);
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
	public static GameText[] ToArray()
	{
		if (mDictionary == null)
			return null;
		BetterList<GameText> list = new BetterList<GameText>();
		foreach(int key in mDictionary.Keys)
			list.Add(mDictionary[key]);
		return list.ToArray();
	}
	/// <summary>
	/// Null when no entry has this id.
	/// </summary>
	public static GameText ReadConfigItem(int id)
	{
		if (mDictionary == null)
			return null;
		GameText rc = null;
		if (!mDictionary.TryGetValue(id, out rc))
			return null;
		return rc;
	}
}
