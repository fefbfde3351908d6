/*
 * The first instance that wakes, or is enabled while the slot is empty, becomes a static kept
 * across scene loads, and its clicks go to the inherited onClick.
 */
using UnityEngine;

public class TemplateEventTriger : UIEventHandler
{
	private static UIEventHandler mInstance;

	private void OnClick() {
		if(onClick != null)
		{
			onClick(this.gameObject);
		}
	}

	public static UIEventHandler Get()
	{
		// The class is itself a UIEventHandler, so this can return mInstance, which must already
		// be set.
		UIEventHandler instance = mInstance.GetComponent<UIEventHandler>();
		if(instance == null)
			instance = mInstance.gameObject.AddComponent<UIEventHandler>();
		return instance;
	}

	void Awake()
	{
		if(mInstance == null){
			mInstance = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}
	
	void OnEnable()
	{
		if(mInstance == null){
			mInstance = this;
		}
	}

}
