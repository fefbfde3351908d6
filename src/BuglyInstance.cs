/*
 * Keeps one BuglyInit-derived component alive across scene loads. instance returns the registered
 * component, or else one found in the scene, or else one on a new "Bugly" GameObject. isActive
 * reports registration without creating anything.
 */
using UnityEngine;


public class BuglyInstance : BuglyInit
{
	private static BuglyInstance mInstance;

	public static bool isActive
	{
		get 
		{
			// Unity's overloaded == makes a destroyed instance compare as null, so it counts as
			// inactive.
			return mInstance != null;
		}
	}
	public static BuglyInstance instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(BuglyInstance)) as BuglyInstance;
				if(mInstance == null)
				{
					GameObject obj = new GameObject("Bugly");
					DontDestroyOnLoad(obj);
					mInstance = obj.AddComponent<BuglyInstance>();
				}
			}
			return mInstance;
		}
	}
	protected new void Awake()
	{
		if (mInstance == null)
		{
			mInstance = this;
			DontDestroyOnLoad (gameObject);
		}
		else
		{
			Destroy(this);
		}
		base.Awake ();
	}

	private void OnEnable() {
		if (mInstance == null) {
			mInstance = this;
		}
	}

}
