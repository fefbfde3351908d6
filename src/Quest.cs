/*
 * Reads quest rows from the resource XML/Quest or given bytes into a static dictionary keyed by
 * the Type column. LoadCSV skips the first row, copies the second into an array and feeds every
 * later row to AddCSV until ReadCSV returns null. The other static members only read the
 * dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class Quest : BaseConfig
{
	// Quest local fields
	public int Type;
	public int BattleType;
	public string Text;
	public string ExText;

	/// <summary>
	/// Persists across loads, so a repeated Type, in one file or from loading twice, makes Add
	/// throw.
	/// </summary>
	protected static Dictionary<int,Quest> mDictionary = new Dictionary<int,Quest>();

	public static new void ReadConfig()
	{
		TextAsset obj = Resources.Load("XML/Quest", typeof(TextAsset)) as TextAsset;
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
	/// Column positions are fixed: 0 Type, 1 BattleType, 2 Text, 3 ExText; the array passed in
	/// attributes is not consulted.
	/// </summary>
	protected static void AddCSV(BetterList<string> value, string[] attributes)
	{
		Quest item = new Quest();
		item.Type = int.Parse(value[0]);
		item.BattleType = int.Parse(value[1]);
		item.Text = value[2];
		item.ExText = value[3];
		// Type is the key, so two quests cannot share a type value.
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
	
	public static new Quest[] ToArray()
	{
		if (mDictionary == null)
		{
			return null;
		}
		
		BetterList<Quest> list = new BetterList<Quest>();
		
		foreach (int key in mDictionary.Keys)
		{
			list.Add(mDictionary[key]);
		}
		
		return list.ToArray();
	}
	
	public static Quest ReadConfigItem(int id)
	{
		if(mDictionary == null)
		{ 
			return null;
		}

		Quest item = null;
		// Unknown ids come back as null.
		if(!mDictionary.TryGetValue(id,out item))
		{
			return null;
		}
		
		return item;
	}
}
