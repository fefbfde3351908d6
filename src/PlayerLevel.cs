/*
 * Holds per-level player data read from a CSV table, from the resource XML/PlayerLevel or given
 * bytes, in a static dictionary keyed by level. ReadConfig calls LoadCSV, which skips the first
 * row, copies the second into an array and passes each remaining row to AddCSV. Size, ToArray and
 * ReadConfigItem read the filled dictionary afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerLevel : BaseConfig
{
	// PlayerLevel local fields
	public int Level;
	public int UpgrateExp;
	public int LevelExp;
	public int Energy;
	public int RecoverEnergy;
	public string Name;
	public int Exp;
	public int Money;
	public string NickName;

	/// <summary>
	/// Static and never cleared, so loading twice repeats each level key and Dictionary.Add throws
	/// on the first duplicate.
	/// </summary>
	protected static Dictionary<int,PlayerLevel> mDictionary = new Dictionary<int,PlayerLevel>();

	public static new void ReadConfig()
	{
		TextAsset obj = Resources.Load("XML/PlayerLevel", typeof(TextAsset)) as TextAsset;
		LoadCSV(obj);
	}
	
	public static new void ReadConfig(byte[] bytes)
	{
		LoadCSV(bytes);
	}
	
	protected static bool LoadCSV(TextAsset asset)
	{
		ByteReader reader = new ByteReader(asset);
		// Read only so the first row is not parsed as a level.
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
	
	/// <summary>
	/// Maps cells by position, not by the names in attributes, so the sheet's column order must
	/// match these nine indexes.
	/// </summary>
	protected static void AddCSV(BetterList<string> value, string[] attributes)
	{
		PlayerLevel item = new PlayerLevel();
		item.Level = int.Parse(value[0]);
		item.UpgrateExp = int.Parse(value[1]);
		item.LevelExp = int.Parse(value[2]);
		item.Energy = int.Parse(value[3]);
		item.RecoverEnergy = int.Parse(value[4]);
		item.Name = value[5];
		item.Exp = int.Parse(value[6]);
		item.Money = int.Parse(value[7]);
		item.NickName = value[8];
		// The level in column 0 is also the key: a row starting "5," is found by
		// ReadConfigItem(5).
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
	
	/// <summary>
	/// The array holds the same instances stored in the dictionary, so changing an element changes
	/// later lookups too.
	/// </summary>
	public static new PlayerLevel[] ToArray()
	{
		if (mDictionary == null)
		{
			return null;
		}
		
		BetterList<PlayerLevel> list = new BetterList<PlayerLevel>();
		
		foreach (int key in mDictionary.Keys)
		{
			list.Add(mDictionary[key]);
		}
		
		return list.ToArray();
	}
	
	public static PlayerLevel ReadConfigItem(int id)
	{
		if(mDictionary == null)
		{ 
			return null;
		}

		PlayerLevel item = null;
		if(!mDictionary.TryGetValue(id,out item))
		{
			return null;
		}
		
		return item;
	}
}
