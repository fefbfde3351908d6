/*
 * Provides one persistent host for the level-up effect. The accessor reuses any object already in
 * the scene or creates a new object kept across scene loads. ShowLevelUpEffect instantiates the
 * effect prefab once, then shows that same object through Dialog on each call.
 */
using UnityEngine;

public class UpgradeEFController : MonoBehaviour {
	/// <summary>
	/// Reports whether an instance exists without creating one, unlike the instance property.
	/// </summary>
	public static bool isActive { get { return mInstance != null; } }

	static UpgradeEFController mInstance;

	[SerializeField]
	private GameObject EffectParent;
	GameObject EffectAnimation;

	public static UpgradeEFController instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(UpgradeEFController)) as UpgradeEFController;
				if (mInstance == null)
				{
					GameObject go = new GameObject("_UpgradeEFController");
					DontDestroyOnLoad(go);
					mInstance = go.AddComponent<UpgradeEFController>();
				}
			}
			return mInstance;
		}
	}

	void Awake()
	{
		// Only the first instance registers itself and is kept across scene loads.
		if (mInstance == null)
		{
			mInstance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	void OnDestroy()
	{
		// Clearing the reference makes the next access find or create an instance again.
		mInstance = null;
	}

	public void ShowLevelUpEffect()
	{
		// The effect object is created once and reused on every later call.
		if (EffectAnimation == null)
		{
			EffectAnimation = Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/LevelUPEffect")) as GameObject;
		}
		Dialog.ShowWindow(EffectAnimation, true, false, DialogFadeType.FromCenter, null, true, true);
		GameUtil.RefreshShader(EffectAnimation);
	}

}
