// @Description:		缓存数据集中管理

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A static two-level store mapping namespace to key to boxed value, shared by every caller in the
/// process.
/// </summary>
public class DataCache
{
	static Dictionary<string, Dictionary<string, object>> sData = new Dictionary<string, Dictionary<string, object>> ();
	/// <summary>
	/// Returns default(T) for a null argument or a missing namespace or key. The (T) cast throws if
	/// the stored value is of another type.
	/// </summary>
	public static T GetData<T>(string nameSpace, string dataKey) 
	{
		if (nameSpace == null || dataKey == null) {
			return default(T);
		}
		if (!sData.ContainsKey (nameSpace)) {
			return default(T);
		}
		Dictionary<string, object> dataTable;
		object dataVal;
		if (sData.TryGetValue (nameSpace, out dataTable) && dataTable.TryGetValue (dataKey, out dataVal)) {
			return (T)dataVal;
		}
		return default(T);
	}
	/// <summary>
	/// Creates the namespace on first use. An existing key is removed and re-added, so the last
	/// write wins. Null arguments are ignored.
	/// </summary>
	public static void SetData<T>(string nameSpace, string dataKey, T dataVal) 
	{
		if (nameSpace == null || dataKey == null) {
			return;
		}
		if (!sData.ContainsKey (nameSpace)) {
			sData.Add (nameSpace, new Dictionary<string, object>());
		}
		Dictionary<string, object> dataTable;
		if (sData.TryGetValue (nameSpace, out dataTable)) {
			if (dataTable.ContainsKey (dataKey)) {
				dataTable.Remove (dataKey);
			}
			dataTable.Add (dataKey, dataVal);
		}
	}

	public static void DelData<T> (string nameSpace, string dataKey)
	{
		
	}

	public static T GetDataThenDel<T>(string nameSpace, string dataKey) 
	{
		return default(T);
	}
}
