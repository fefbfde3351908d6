/*
 * Instance returns a StopLiveCompile found in the scene, or creates one on a DontDestroyOnLoad
 * "__StopLiveCompile__" GameObject. Init, Update and HandleOnPlayModeChanged have empty bodies, so
 * the component only exists.
 */
using UnityEngine;

public class StopLiveCompile : MonoBehaviour
{

	private static StopLiveCompile sInstance;
	public static StopLiveCompile Instance
	{
		get 
		{
			if (sInstance == null) 
			{
				sInstance = FindObjectOfType(typeof(StopLiveCompile)) as StopLiveCompile;
				if(sInstance != null)
				{
					return sInstance;
				}
				GameObject obj = new GameObject("__StopLiveCompile__");
				DontDestroyOnLoad(obj);
				sInstance = obj.AddComponent<StopLiveCompile>();
			}
			return sInstance;
		}
	}

	public void Init ()
	{
	}
	public void Update ()
	{
	}

	#region Private Interface
	void HandleOnPlayModeChanged ()
	{
	}
	#endregion
}
