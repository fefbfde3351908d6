/*
 * Loads game configuration tables from CSV text into static lookup tables, one per config class,
 * keyed by the integer in each row's first column. Each config class can read its table in two
 * ways: ReadConfig() loads the TextAsset named after the class from Resources, and
 * ReadConfig(byte[]) takes raw bytes. Both run LoadCSV, which skips the first row, reads the
 * header row, then passes every later row to AddCSV to parse by fixed column position and store.
 * ConfigManager.OnInit drives the byte path by reflection for every asset in the config bundle.
 * Afterwards callers use ReadConfigItem, ToArray and Size; ConfigUtil turns comma- and
 * semicolon-separated cells into int arrays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// One row of the tank table. AddCSV fills its fields strictly by column position, 0 through 22, so
/// a data row must carry at least 23 fields in that order.
/// </summary>
public class BlueprintTankBaseInfo : BaseConfig {
	public int Type;
	/// <summary>
	/// MaxHp, Damage, ReloadCd and SpeedMove are kept as the raw cell text, unparsed, unlike the
	/// int columns around them.
	/// </summary>
	public string MaxHp;
	public string Damage;
	public string ReloadCd;
	public string SpeedMove;
	public int Coin;
	public int RotationBody;
	public int RotationTurret;
	public int Range;
	public int FightingValue;
	public int FightingRate;
	public int PriceType;
	public float MoneyIncRate;
	public string SpCoat;
	public int Unlock;
	public string DefendRate;
	public string Name;
	public int TankSize;
	public string PrefabName;
	public string ShowIcon;
	public int Display;
	public int Order;
	public string Description;
	/// <summary>
	/// Shared by every static method of the class and keyed by Type (column 0). Nothing here clears
	/// it, so a second ReadConfig call adds the same ids again and Dictionary.Add throws
	/// ArgumentException on the first repeat.
	/// </summary>
	protected static Dictionary<int, BlueprintTankBaseInfo> mDictionary = new Dictionary<int, BlueprintTankBaseInfo> ();
	public static void ReadConfig(){
		// The path is relative to a Resources folder; the asset name matches the class name, as it
		// does for every table in this file.
		TextAsset asset = Resources.Load ("XML/BlueprintTankBaseInfo", typeof(TextAsset)) as TextAsset;
		LoadCSV (asset);
	}
	
	public static void ReadConfig(byte[] bytes){
		LoadCSV(bytes);
	}
	
	/// <summary>
	/// Expected layout: row 1 is read and ignored, row 2 holds the column names, every later row is
	/// one record.
	/// </summary>
	protected static bool LoadCSV(TextAsset asset){
		ByteReader reader = new ByteReader (asset);
		// The first row is consumed only to move the reader past it; its contents are never used.
		BetterList<string> split= reader.ReadCSV();
		// The header names are copied into tempKeys and passed to AddCSV, but AddCSV reads cells
		// by index, so renaming header cells changes nothing while reordering columns shifts
		// values into the wrong fields.
		BetterList<string> keys = reader.ReadCSV();
		int n = keys.size;
		string[] tempKeys = new string[n];
		for(int i = 0;i<n ;i ++){
			tempKeys[i]=keys[i];
		}
		BetterList<string> values = reader.ReadCSV();
		// ReadCSV returning null ends the table. An exception thrown by AddCSV stops the loop and
		// propagates, leaving the rows parsed before it in the dictionary.
		while (values != null) {
			AddCSV(values, tempKeys);
			values = reader.ReadCSV();
		}
		// Returns true on every path that finishes; a bad row surfaces only as an exception.
		return true;
	}
	
	protected static void AddCSV(BetterList<string> value, string[] attributes){
		BlueprintTankBaseInfo info = new BlueprintTankBaseInfo ();
		// int.Parse throws FormatException for an empty or non-numeric cell and OverflowException
		// outside the int range, so a single bad cell aborts the whole load.
		info.Type = (int.Parse(value[0] as string ));
		info.MaxHp = (value[1] as string );
		info.Damage = (value[2] as string );
		info.ReloadCd = (value[3] as string );
		info.SpeedMove = (value[4] as string );
		info.Coin = (int.Parse(value[5] as string ));
		info.RotationBody = (int.Parse(value[6] as string ));
		info.RotationTurret = (int.Parse(value[7] as string ));
		info.Range = (int.Parse(value[8] as string ));
		info.FightingValue = (int.Parse(value[9] as string ));
		info.FightingRate = (int.Parse(value[10] as string ));
		info.PriceType = (int.Parse(value[11] as string ));
		// float.Parse uses the invariant culture, so a decimal such as "1.5" reads the same on every
		// device.
		info.MoneyIncRate = (float.Parse(value[12] as string, System.Globalization.CultureInfo.InvariantCulture ));
		info.SpCoat = (value[13] as string );
		info.Unlock = (int.Parse(value[14] as string ));
		info.DefendRate = (value[15] as string );
		info.Name = (value[16] as string );
		info.TankSize = (int.Parse(value[17] as string ));
		info.PrefabName = (value[18] as string );
		info.ShowIcon = (value[19] as string );
		info.Display = (int.Parse(value[20] as string ));
		info.Order = (int.Parse(value[21] as string ));
		info.Description = (value[22] as string );
		// Column 0 is parsed a second time to form the key, so the key always equals info.Type; a
		// duplicate Type in the file throws ArgumentException here.
		mDictionary.Add (int.Parse(value[0] as string ), info);
	}
	
	/// <summary>
	/// Same steps as the TextAsset overload; only the byte source differs. ReadConfig(byte[])
	/// reaches this one, which is the path ConfigManager.OnInit uses.
	/// </summary>
	protected static bool LoadCSV(byte[] bytes){
		ByteReader reader = new ByteReader (bytes);
		BetterList<string> split= reader.ReadCSV();
		BetterList<string> keys = reader.ReadCSV();
		int n = keys.size;
		string[] tempKeys = new string[n];
		for(int i = 0;i<n ;i ++){
			tempKeys[i]=keys[i];
		}
		BetterList<string> values = reader.ReadCSV();
		while (values != null) {
			AddCSV(values, tempKeys);
			values = reader.ReadCSV();
		}
		return true;
	}
	
	/// <summary>
	/// Number of rows loaded so far; 0 until a ReadConfig call has added rows.
	/// </summary>
	public static int Size{
		get {return mDictionary.Count;}
	}
	
	/// <summary>
	/// Builds a fresh array on each call from the dictionary's enumeration order, which is not
	/// guaranteed to follow the ids, so sort it if order matters. The elements are the stored
	/// instances, so changing a field on one changes the loaded table.
	/// </summary>
	public static BlueprintTankBaseInfo[] ToArray(){
		if(mDictionary == null)return null;
		BetterList<BlueprintTankBaseInfo> infos = new BetterList<BlueprintTankBaseInfo> ();
		foreach(int index in mDictionary.Keys){
			infos.Add(mDictionary[index]);
		}
		return infos.ToArray();
	}
	
	/// <summary>
	/// Returns null both for an unknown id and when nothing has been loaded, so callers must check
	/// before using the result.
	/// </summary>
	public static BlueprintTankBaseInfo ReadConfigItem(int id){
		if(mDictionary == null)
			return null ;
		BlueprintTankBaseInfo value = null;
		if(!mDictionary.TryGetValue(id,out value))return null;
		return value;
	}
}
/// <summary>
/// Table with two int columns, Id and MaxAttr, keyed by Id; loading and lookup follow the same
/// steps as the tank table above.
/// </summary>
public class BlueprintTankMaxAttribute : BaseConfig {
	public int Id;
	public int MaxAttr;
	protected static Dictionary<int, BlueprintTankMaxAttribute> mDictionary = new Dictionary<int, BlueprintTankMaxAttribute> ();
	public static void ReadConfig(){
		TextAsset asset = Resources.Load ("XML/BlueprintTankMaxAttribute", typeof(TextAsset)) as TextAsset;
		LoadCSV (asset);
	}
	
	public static void ReadConfig(byte[] bytes){
		LoadCSV(bytes);
	}
	
	protected static bool LoadCSV(TextAsset asset){
		ByteReader reader = new ByteReader (asset);
		BetterList<string> split= reader.ReadCSV();
		BetterList<string> keys = reader.ReadCSV();
		int n = keys.size;
		string[] tempKeys = new string[n];
		for(int i = 0;i<n ;i ++){
			tempKeys[i]=keys[i];
		}
		BetterList<string> values = reader.ReadCSV();
		while (values != null) {
			AddCSV(values, tempKeys);
			values = reader.ReadCSV();
		}
		return true;
	}
	
	protected static void AddCSV(BetterList<string> value, string[] attributes){
		BlueprintTankMaxAttribute info = new BlueprintTankMaxAttribute ();
		// Both cells must be valid integers; Id is parsed again below as the dictionary key.
		info.Id = (int.Parse(value[0] as string ));
		info.MaxAttr = (int.Parse(value[1] as string ));
		mDictionary.Add (int.Parse(value[0] as string ), info);
	}
	
	protected static bool LoadCSV(byte[] bytes){
		ByteReader reader = new ByteReader (bytes);
		BetterList<string> split= reader.ReadCSV();
		BetterList<string> keys = reader.ReadCSV();
		int n = keys.size;
		string[] tempKeys = new string[n];
		for(int i = 0;i<n ;i ++){
			tempKeys[i]=keys[i];
		}
		BetterList<string> values = reader.ReadCSV();
		while (values != null) {
			AddCSV(values, tempKeys);
			values = reader.ReadCSV();
		}
		return true;
	}
	
	public static int Size{
		get {return mDictionary.Count;}
	}
	
	public static BlueprintTankMaxAttribute[] ToArray(){
		if(mDictionary == null)return null;
		BetterList<BlueprintTankMaxAttribute> infos = new BetterList<BlueprintTankMaxAttribute> ();
		foreach(int index in mDictionary.Keys){
			infos.Add(mDictionary[index]);
		}
		return infos.ToArray();
	}
	
	public static BlueprintTankMaxAttribute ReadConfigItem(int id){
		if(mDictionary == null)
			return null ;
		BlueprintTankMaxAttribute value = null;
		if(!mDictionary.TryGetValue(id,out value))return null;
		return value;
	}
}
/// <summary>
/// Table with five columns keyed by Id; ItemName is kept as text and the other four are parsed as
/// integers.
/// </summary>
public class BlueprintUnLockConfig : BaseConfig {
	public int Id;
	public string ItemName;
	public int ConType;
	public int ConNum;
	public int Gold;
	protected static Dictionary<int, BlueprintUnLockConfig> mDictionary = new Dictionary<int, BlueprintUnLockConfig> ();
	public static void ReadConfig(){
		TextAsset asset = Resources.Load ("XML/BlueprintUnLockConfig", typeof(TextAsset)) as TextAsset;
		LoadCSV (asset);
	}
	
	public static void ReadConfig(byte[] bytes){
		LoadCSV(bytes);
	}
	
	protected static bool LoadCSV(TextAsset asset){
		ByteReader reader = new ByteReader (asset);
		BetterList<string> split= reader.ReadCSV();
		BetterList<string> keys = reader.ReadCSV();
		int n = keys.size;
		string[] tempKeys = new string[n];
		for(int i = 0;i<n ;i ++){
			tempKeys[i]=keys[i];
		}
		BetterList<string> values = reader.ReadCSV();
		while (values != null) {
			AddCSV(values, tempKeys);
			values = reader.ReadCSV();
		}
		return true;
	}
	
	protected static void AddCSV(BetterList<string> value, string[] attributes){
		BlueprintUnLockConfig info = new BlueprintUnLockConfig ();
		info.Id = (int.Parse(value[0] as string ));
		info.ItemName = (value[1] as string );
		info.ConType = (int.Parse(value[2] as string ));
		info.ConNum = (int.Parse(value[3] as string ));
		info.Gold = (int.Parse(value[4] as string ));
		// A repeated Id in the file throws ArgumentException and stops loading at that row.
		mDictionary.Add (int.Parse(value[0] as string ), info);
	}
	
	protected static bool LoadCSV(byte[] bytes){
		ByteReader reader = new ByteReader (bytes);
		BetterList<string> split= reader.ReadCSV();
		BetterList<string> keys = reader.ReadCSV();
		int n = keys.size;
		string[] tempKeys = new string[n];
		for(int i = 0;i<n ;i ++){
			tempKeys[i]=keys[i];
		}
		BetterList<string> values = reader.ReadCSV();
		while (values != null) {
			AddCSV(values, tempKeys);
			values = reader.ReadCSV();
		}
		return true;
	}
	
	public static int Size{
		get {return mDictionary.Count;}
	}
	
	public static BlueprintUnLockConfig[] ToArray(){
		if(mDictionary == null)return null;
		BetterList<BlueprintUnLockConfig> infos = new BetterList<BlueprintUnLockConfig> ();
		foreach(int index in mDictionary.Keys){
			infos.Add(mDictionary[index]);
		}
		return infos.ToArray();
	}
	
	public static BlueprintUnLockConfig ReadConfigItem(int id){
		if(mDictionary == null)
			return null ;
		BlueprintUnLockConfig value = null;
		if(!mDictionary.TryGetValue(id,out value))return null;
		return value;
	}
}
/// <summary>
/// Table of Type, RequireNum and RequireItem keyed by Type. It has no ToArray, so callers can only
/// look rows up one at a time or read Size.
/// </summary>
public class BlueprintUpConfig : BaseConfig {
	public int Type;
	public int RequireNum;
	public int RequireItem;
	protected static Dictionary<int, BlueprintUpConfig> mDictionary = new Dictionary<int, BlueprintUpConfig> ();
	public static void ReadConfig(){
		TextAsset asset = Resources.Load ("XML/BlueprintUpConfig", typeof(TextAsset)) as TextAsset;
		LoadCSV (asset);
	}
	
	public static void ReadConfig(byte[] bytes){
		LoadCSV(bytes);
	}
	
	protected static bool LoadCSV(TextAsset asset){
		ByteReader reader = new ByteReader (asset);
		BetterList<string> split= reader.ReadCSV();
		BetterList<string> keys = reader.ReadCSV();
		int n = keys.size;
		string[] tempKeys = new string[n];
		for(int i = 0;i<n ;i ++){
			tempKeys[i]=keys[i];
		}
		BetterList<string> values = reader.ReadCSV();
		while (values != null) {
			AddCSV(values, tempKeys);
			values = reader.ReadCSV();
		}
		return true;
	}
	
	protected static void AddCSV(BetterList<string> value, string[] attributes){
		BlueprintUpConfig info = new BlueprintUpConfig ();
		info.Type = (int.Parse(value[0] as string ));
		info.RequireNum = (int.Parse(value[1] as string ));
		info.RequireItem = (int.Parse(value[2] as string ));
		// The key is Type, so the file can hold only one row per Type value.
		mDictionary.Add (int.Parse(value[0] as string ), info);
	}
	
	protected static bool LoadCSV(byte[] bytes){
		ByteReader reader = new ByteReader (bytes);
		BetterList<string> split= reader.ReadCSV();
		BetterList<string> keys = reader.ReadCSV();
		int n = keys.size;
		string[] tempKeys = new string[n];
		for(int i = 0;i<n ;i ++){
			tempKeys[i]=keys[i];
		}
		BetterList<string> values = reader.ReadCSV();
		while (values != null) {
			AddCSV(values, tempKeys);
			values = reader.ReadCSV();
		}
		return true;
	}
	
	public static int Size{
		get {return mDictionary.Count;}
	}
	
	/// <summary>
	/// Returns null when no row has this Type.
	/// </summary>
	public static BlueprintUpConfig ReadConfigItem(int id){
		if(mDictionary == null)
			return null ;
		BlueprintUpConfig value = null;
		if(!mDictionary.TryGetValue(id,out value))return null;
		return value;
	}
}
/// <summary>
/// Table of Index, Name and Description keyed by Index; Name and Description are stored as raw cell
/// text.
/// </summary>
public class CActivityInfo : BaseConfig {
	public int Index;
	public string Name;
	public string Description;
	protected static Dictionary<int, CActivityInfo> mDictionary = new Dictionary<int, CActivityInfo> ();
	public static void ReadConfig(){
		TextAsset asset = Resources.Load ("XML/CActivityInfo", typeof(TextAsset)) as TextAsset;
		LoadCSV (asset);
	}
	
	public static void ReadConfig(byte[] bytes){
		LoadCSV(bytes);
	}
	
	protected static bool LoadCSV(TextAsset asset){
		ByteReader reader = new ByteReader (asset);
		BetterList<string> split= reader.ReadCSV();
		BetterList<string> keys = reader.ReadCSV();
		int n = keys.size;
		string[] tempKeys = new string[n];
		for(int i = 0;i<n ;i ++){
			tempKeys[i]=keys[i];
		}
		BetterList<string> values = reader.ReadCSV();
		while (values != null) {
			AddCSV(values, tempKeys);
			values = reader.ReadCSV();
		}
		return true;
	}
	
	protected static void AddCSV(BetterList<string> value, string[] attributes){
		CActivityInfo info = new CActivityInfo ();
		info.Index = (int.Parse(value[0] as string ));
		info.Name = (value[1] as string );
		info.Description = (value[2] as string );
		// Index doubles as the key, so two rows with the same Index make the load throw.
		mDictionary.Add (int.Parse(value[0] as string ), info);
	}
	
	protected static bool LoadCSV(byte[] bytes){
		ByteReader reader = new ByteReader (bytes);
		BetterList<string> split= reader.ReadCSV();
		BetterList<string> keys = reader.ReadCSV();
		int n = keys.size;
		string[] tempKeys = new string[n];
		for(int i = 0;i<n ;i ++){
			tempKeys[i]=keys[i];
		}
		BetterList<string> values = reader.ReadCSV();
		while (values != null) {
			AddCSV(values, tempKeys);
			values = reader.ReadCSV();
		}
		return true;
	}
	
	public static int Size{
		get {return mDictionary.Count;}
	}
	
	public static CActivityInfo[] ToArray(){
		if(mDictionary == null)return null;
		BetterList<CActivityInfo> infos = new BetterList<CActivityInfo> ();
		foreach(int index in mDictionary.Keys){
			infos.Add(mDictionary[index]);
		}
		return infos.ToArray();
	}
	
	public static CActivityInfo ReadConfigItem(int id){
		if(mDictionary == null)
			return null ;
		CActivityInfo value = null;
		if(!mDictionary.TryGetValue(id,out value))return null;
		return value;
	}
}
/// <summary>
/// Table of seven integer columns keyed by Type; any non-numeric cell in any of them aborts the
/// load.
/// </summary>
public class Coats : BaseConfig {
	public int Type;
	public int EffectType;
	public int Rate;
	public int Level;
	public int Time;
	public int Price;
	public int CoatType;
	protected static Dictionary<int, Coats> mDictionary = new Dictionary<int, Coats> ();
	public static void ReadConfig(){
		TextAsset asset = Resources.Load ("XML/Coats", typeof(TextAsset)) as TextAsset;
		LoadCSV (asset);
	}
	
	public static void ReadConfig(byte[] bytes){
		LoadCSV(bytes);
	}
	
	protected static bool LoadCSV(TextAsset asset){
		ByteReader reader = new ByteReader (asset);
		BetterList<string> split= reader.ReadCSV();
		BetterList<string> keys = reader.ReadCSV();
		int n = keys.size;
		string[] tempKeys = new string[n];
		for(int i = 0;i<n ;i ++){
			tempKeys[i]=keys[i];
		}
		BetterList<string> values = reader.ReadCSV();
		while (values != null) {
			AddCSV(values, tempKeys);
			values = reader.ReadCSV();
		}
		return true;
	}
	
	protected static void AddCSV(BetterList<string> value, string[] attributes){
		Coats info = new Coats ();
		info.Type = (int.Parse(value[0] as string ));
		info.EffectType = (int.Parse(value[1] as string ));
		info.Rate = (int.Parse(value[2] as string ));
		info.Level = (int.Parse(value[3] as string ));
		info.Time = (int.Parse(value[4] as string ));
		info.Price = (int.Parse(value[5] as string ));
		info.CoatType = (int.Parse(value[6] as string ));
		// Only one row per Type fits in the dictionary, so a second row with the same Type throws.
		mDictionary.Add (int.Parse(value[0] as string ), info);
	}
	
	protected static bool LoadCSV(byte[] bytes){
		ByteReader reader = new ByteReader (bytes);
		BetterList<string> split= reader.ReadCSV();
		BetterList<string> keys = reader.ReadCSV();
		int n = keys.size;
		string[] tempKeys = new string[n];
		for(int i = 0;i<n ;i ++){
			tempKeys[i]=keys[i];
		}
		BetterList<string> values = reader.ReadCSV();
		while (values != null) {
			AddCSV(values, tempKeys);
			values = reader.ReadCSV();
		}
		return true;
	}
	
	public static int Size{
		get {return mDictionary.Count;}
	}
	
	public static Coats[] ToArray(){
		if(mDictionary == null)return null;
		BetterList<Coats> infos = new BetterList<Coats> ();
		foreach(int index in mDictionary.Keys){
			infos.Add(mDictionary[index]);
		}
		return infos.ToArray();
	}
	
	public static Coats ReadConfigItem(int id){
		if(mDictionary == null)
			return null ;
		Coats value = null;
		if(!mDictionary.TryGetValue(id,out value))return null;
		return value;
	}
}
/// <summary>
/// Singleton component that stays alive across scene loads and loads every config table from the
/// config asset bundle once.
/// </summary>
public class ConfigManager : MonoBehaviour {
	/// <summary>
	/// Claimed by whichever runs first: the instance getter, Awake or OnEnable.
	/// </summary>
	private static ConfigManager mInstance;
	public static bool isActive {
		get { return mInstance != null; }
	}
	
	/// <summary>
	/// Lazily finds a ConfigManager already in the scene or creates one. AddComponent runs Awake
	/// straight away, so the new component claims mInstance and calls DontDestroyOnLoad before the
	/// getter assigns the same object again.
	/// </summary>
	public static ConfigManager instance {
		get {
			if( mInstance == null ) {
				mInstance = (ConfigManager)FindObjectOfType(typeof(ConfigManager));
				if( mInstance == null ) {
					GameObject obj = new GameObject("ConfigManager");
					DontDestroyOnLoad( obj );
					mInstance = obj.AddComponent<ConfigManager>();
				}
			}
			return mInstance;
		}
	}
	
	/// <summary>
	/// Only the first instance claims the singleton and survives scene loads. A later copy is
	/// neither destroyed nor used by the static accessors.
	/// </summary>
	void Awake () {
		if( mInstance == null ) {
			mInstance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
	
	/// <summary>
	/// Becomes true only after every asset in the bundle has loaded without an exception.
	/// </summary>
	private bool bInit =false;
	
	/// <summary>
	/// Re-claims the singleton when the field is null, for example after the previous instance was
	/// destroyed, since a destroyed Unity object compares equal to null. Unlike Awake, it does not
	/// call DontDestroyOnLoad.
	/// </summary>
	void OnEnable(){
		if( mInstance == null ) {
			mInstance = this;
		}
	}
	public bool Init{
		get{
			return bInit;
		}
	}
	
	/// <summary>
	/// Idempotent once it succeeds: later calls return at once because bInit is set.
	/// </summary>
	public void OnInit () {

		if(bInit){
			return;
		}
		UnityEngine.Object[] objs = null;
		// Takes every object in the bundle that WWWManager returns for GameUtil.CONFIG_BUNDLE;
		// LoadAll is the older AssetBundle API that loads all assets in one call.
		objs=WWWManager.Instance.GetAssetBundle(GameUtil.CONFIG_BUNDLE).LoadAll();
		foreach(UnityEngine.Object obj in objs){
			// The explicit cast throws InvalidCastException if the bundle contains anything that
			// is not a TextAsset.
			TextAsset textAsset = (TextAsset)obj;
			// The asset name must equal a config class name, for example an asset named Coats
			// resolves to the Coats class. Type.GetType with a bare name looks only in the calling
			// assembly and mscorlib and returns null otherwise, so the InvokeMember call below
			// then throws NullReferenceException.
			System.Type type = System.Type.GetType(textAsset.name);
			byte[] bytes = textAsset.bytes;
			var parameters = new object[]{bytes};
			// Static call with no target object. Binding picks the ReadConfig overload whose
			// parameter matches the byte[] argument, so ReadConfig(byte[]) runs rather than the
			// Resources version.
			type.InvokeMember("ReadConfig",  System.Reflection.BindingFlags.InvokeMethod|System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.Static, null, null, parameters); 
		}
		// Set only after the loop finishes. If an exception escapes, the flag stays false, and a
		// retry re-reads tables that already loaded, whose ids are still in their dictionaries, so
		// the retry throws on the first repeated id.
		bInit = true;
	}
}
/// <summary>
/// Static helpers that turn cell text into int arrays; they are not tied to any one table.
/// </summary>
public class ConfigUtil{
	/// <summary>
	/// Splits on commas and parses each piece; a null or empty string gives an empty array.
	/// Example: "3,x,5" becomes [3, 0, 5].
	/// </summary>
	public static int[] strToIntArray(string val){
		if(val == null || val.Length ==0){
			return new int[0];
		}
		// Split keeps empty pieces, so "1,,2" gives ["1", "", "2"] and the middle entry becomes 0
		// below.
		string[] strs = val.Split(',');
		int[] ints = new int[strs.Length];
		for(int i=0,n=ints.Length;i<n;i++){
			try{
				// Convert.ToInt32 accepts surrounding whitespace, so " 4" becomes 4. An empty,
				// non-numeric or out-of-range piece throws, is caught, and leaves 0 in that slot
				// instead of failing the whole string.
				ints[i]=Convert.ToInt32(strs[i]);
			}catch(Exception e){
				ints[i]=0;
			}
		}
		return ints;
	}
	
	/// <summary>
	/// Splits on semicolons into rows, then each row on commas through strToIntArray. Example:
	/// "1,2;3" becomes [[1,2],[3]], and "1,2;" becomes [[1,2],[]] because the empty trailing row
	/// yields an empty array.
	/// </summary>
	public static int[][] strToIntArray2D(string val){
		if(val == null || val.Length ==0){
			return new int[0][];
		}
		string[] strs = val.Split(';');
		int[][] ints = new int[strs.Length][];
		for(int i=0,n=ints.Length;i<n;i++){
			ints[i] = strToIntArray(strs[i]);
		}
		return ints;
	}
}
/// <summary>
/// Table of five integer columns keyed by ItemId, so the file can define only one row per ItemId.
/// </summary>
public class ConstituteConfig : BaseConfig {
	public int ItemId;
	public int AimItem;
	public int ConsumNum;
	public int Coin;
	public int MixItem;
	protected static Dictionary<int, ConstituteConfig> mDictionary = new Dictionary<int, ConstituteConfig> ();
	public static void ReadConfig(){
		TextAsset asset = Resources.Load ("XML/ConstituteConfig", typeof(TextAsset)) as TextAsset;
		LoadCSV (asset);
	}
	
	public static void ReadConfig(byte[] bytes){
		LoadCSV(bytes);
	}
	
	protected static bool LoadCSV(TextAsset asset){
		ByteReader reader = new ByteReader (asset);
		BetterList<string> split= reader.ReadCSV();
		BetterList<string> keys = reader.ReadCSV();
		int n = keys.size;
		string[] tempKeys = new string[n];
		for(int i = 0;i<n ;i ++){
			tempKeys[i]=keys[i];
		}
		BetterList<string> values = reader.ReadCSV();
		while (values != null) {
			AddCSV(values, tempKeys);
			values = reader.ReadCSV();
		}
		return true;
	}
	
	protected static void AddCSV(BetterList<string> value, string[] attributes){
		ConstituteConfig info = new ConstituteConfig ();
		info.ItemId = (int.Parse(value[0] as string ));
		info.AimItem = (int.Parse(value[1] as string ));
		info.ConsumNum = (int.Parse(value[2] as string ));
		info.Coin = (int.Parse(value[3] as string ));
		info.MixItem = (int.Parse(value[4] as string ));
		// A repeated ItemId throws ArgumentException and ends the load at that row.
		mDictionary.Add (int.Parse(value[0] as string ), info);
	}
	
	protected static bool LoadCSV(byte[] bytes){
		ByteReader reader = new ByteReader (bytes);
		BetterList<string> split= reader.ReadCSV();
		BetterList<string> keys = reader.ReadCSV();
		int n = keys.size;
		string[] tempKeys = new string[n];
		for(int i = 0;i<n ;i ++){
			tempKeys[i]=keys[i];
		}
		BetterList<string> values = reader.ReadCSV();
		while (values != null) {
			AddCSV(values, tempKeys);
			values = reader.ReadCSV();
		}
		return true;
	}
	
	public static int Size{
		get {return mDictionary.Count;}
	}
	
	public static ConstituteConfig[] ToArray(){
		if(mDictionary == null)return null;
		BetterList<ConstituteConfig> infos = new BetterList<ConstituteConfig> ();
		foreach(int index in mDictionary.Keys){
			infos.Add(mDictionary[index]);
		}
		return infos.ToArray();
	}
	
	public static ConstituteConfig ReadConfigItem(int id){
		if(mDictionary == null)
			return null ;
		ConstituteConfig value = null;
		if(!mDictionary.TryGetValue(id,out value))return null;
		return value;
	}
}
/// <summary>
/// Table of nine columns keyed by ItemId; ItemName, Action, ItemIcon and ItemDesc are raw text and
/// the rest must parse as integers.
/// </summary>
public class ConsumeItemConfig : BaseConfig {
	public int ItemId;
	public int EffectNum;
	public string ItemName;
	public int ItemPriority;
	public int classes;
	public int Coin;
	public string Action;
	public string ItemIcon;
	public string ItemDesc;
	protected static Dictionary<int, ConsumeItemConfig> mDictionary = new Dictionary<int, ConsumeItemConfig> ();
	public static void ReadConfig(){
		TextAsset asset = Resources.Load ("XML/ConsumeItemConfig", typeof(TextAsset)) as TextAsset;
		LoadCSV (asset);
	}
	
	public static void ReadConfig(byte[] bytes){
		LoadCSV(bytes);
	}
	
	protected static bool LoadCSV(TextAsset asset){
		ByteReader reader = new ByteReader (asset);
		BetterList<string> split= reader.ReadCSV();
		BetterList<string> keys = reader.ReadCSV();
		int n = keys.size;
		string[] tempKeys = new string[n];
		for(int i = 0;i<n ;i ++){
			tempKeys[i]=keys[i];
		}
		BetterList<string> values = reader.ReadCSV();
		while (values != null) {
			AddCSV(values, tempKeys);
			values = reader.ReadCSV();
		}
		return true;
	}
	
	protected static void AddCSV(BetterList<string> value, string[] attributes){
		ConsumeItemConfig info = new ConsumeItemConfig ();
		info.ItemId = (int.Parse(value[0] as string ));
		info.EffectNum = (int.Parse(value[1] as string ));
		info.ItemName = (value[2] as string );
		info.ItemPriority = (int.Parse(value[3] as string ));
		info.classes = (int.Parse(value[4] as string ));
		info.Coin = (int.Parse(value[5] as string ));
		info.Action = (value[6] as string );
		info.ItemIcon = (value[7] as string );
		info.ItemDesc = (value[8] as string );
		// The key comes from column 0, the same cell as ItemId, so a lookup by ItemId finds this
		// row.
		mDictionary.Add (int.Parse(value[0] as string ), info);
	}
	
	protected static bool LoadCSV(byte[] bytes){
		ByteReader reader = new ByteReader (bytes);
		BetterList<string> split= reader.ReadCSV();
		BetterList<string> keys = reader.ReadCSV();
		int n = keys.size;
		string[] tempKeys = new string[n];
		for(int i = 0;i<n ;i ++){
			tempKeys[i]=keys[i];
		}
		BetterList<string> values = reader.ReadCSV();
		while (values != null) {
			AddCSV(values, tempKeys);
			values = reader.ReadCSV();
		}
		return true;
	}
	
	public static int Size{
		get {return mDictionary.Count;}
	}
	
	public static ConsumeItemConfig[] ToArray(){
		if(mDictionary == null)return null;
		BetterList<ConsumeItemConfig> infos = new BetterList<ConsumeItemConfig> ();
		foreach(int index in mDictionary.Keys){
			infos.Add(mDictionary[index]);
		}
		return infos.ToArray();
	}
	
	public static ConsumeItemConfig ReadConfigItem(int id){
		if(mDictionary == null)
			return null ;
		ConsumeItemConfig value = null;
		if(!mDictionary.TryGetValue(id,out value))return null;
		return value;
	}
}
/// <summary>
/// Table of Day, Type and Num keyed by Day, so each Day value can appear only once in the file.
/// </summary>
public class DailySignIn : BaseConfig {
	public int Day;
	public int Type;
	public int Num;
	protected static Dictionary<int, DailySignIn> mDictionary = new Dictionary<int, DailySignIn> ();
	public static void ReadConfig(){
		TextAsset asset = Resources.Load ("XML/DailySignIn", typeof(TextAsset)) as TextAsset;
		LoadCSV (asset);
	}
	
	public static void ReadConfig(byte[] bytes){
		LoadCSV(bytes);
	}
	
	protected static bool LoadCSV(TextAsset asset){
		ByteReader reader = new ByteReader (asset);
		BetterList<string> split= reader.ReadCSV();
		BetterList<string> keys = reader.ReadCSV();
		int n = keys.size;
		string[] tempKeys = new string[n];
		for(int i = 0;i<n ;i ++){
			tempKeys[i]=keys[i];
		}
		BetterList<string> values = reader.ReadCSV();
		while (values != null) {
			AddCSV(values, tempKeys);
			values = reader.ReadCSV();
		}
		return true;
	}
	
	protected static void AddCSV(BetterList<string> value, string[] attributes){
		DailySignIn info = new DailySignIn ();
		info.Day = (int.Parse(value[0] as string ));
		info.Type = (int.Parse(value[1] as string ));
		info.Num = (int.Parse(value[2] as string ));
		// A second row with the same Day throws ArgumentException instead of replacing the first.
		mDictionary.Add (int.Parse(value[0] as string ), info);
	}
	
	protected static bool LoadCSV(byte[] bytes){
		ByteReader reader = new ByteReader (bytes);
		BetterList<string> split= reader.ReadCSV();
		BetterList<string> keys = reader.ReadCSV();
		int n = keys.size;
		string[] tempKeys = new string[n];
		for(int i = 0;i<n ;i ++){
			tempKeys[i]=keys[i];
		}
		BetterList<string> values = reader.ReadCSV();
		while (values != null) {
			AddCSV(values, tempKeys);
			values = reader.ReadCSV();
		}
		return true;
	}
	
	public static int Size{
		get {return mDictionary.Count;}
	}
	
	/// <summary>
	/// The rows come back in dictionary order, not sorted by Day, so sort them before showing them
	/// in sequence.
	/// </summary>
	public static DailySignIn[] ToArray(){
		if(mDictionary == null)return null;
		BetterList<DailySignIn> infos = new BetterList<DailySignIn> ();
		foreach(int index in mDictionary.Keys){
			infos.Add(mDictionary[index]);
		}
		return infos.ToArray();
	}
	
	/// <summary>
	/// Takes a Day value and returns its row, or null when that day has no row.
	/// </summary>
	public static DailySignIn ReadConfigItem(int id){
		if(mDictionary == null)
			return null ;
		DailySignIn value = null;
		if(!mDictionary.TryGetValue(id,out value))return null;
		return value;
	}
}
