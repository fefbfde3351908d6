/*
 * Passes NGUI press and drag events on its object to delegate callbacks, recording the press,
 * release and drag points in world space. A press is reported only once confirmed: Update adds
 * frame time after a press and fires onPress(true) when the confirmation time is reached. Release
 * and drag callbacks are passed on only after that confirmation. A static instance is found or
 * created on demand.
 */
using System;
using UnityEngine;
public class TouchCenter : MonoBehaviour {
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	/// <summary>
	/// 0.001 s is below a normal frame time, so in practice a press is confirmed on the first
	/// Update after it.
	/// </summary>
	const float COMFIRM_TIME = 0.001f;

	//static
	static TouchCenter mInstance = null;
	/// <summary>
	/// 判断是否有可用的实例
	/// </summary>
	public static bool isActive
	{
		get { return mInstance != null; }
	}
	public static TouchCenter instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(TouchCenter)) as TouchCenter;
				if (mInstance == null)
				{
					GameObject go = new GameObject("_TouchCenter");
					DontDestroyOnLoad(go);
					mInstance = go.AddComponent<TouchCenter>();
				}
			}
			return mInstance;
		}
	}

	[HideInInspector]
	public Vector2 touchPointPress;
	[HideInInspector]
	public Vector2 touchPointUnpress;
	[HideInInspector]
	public Vector2 touchPointDrag;
	[HideInInspector]
	public float touchDragAngle;
	
	private bool bPressed;
	private float timestamp;

	//member
	public object parameter;

	//request
	/// <summary>
	/// 单击
	/// </summary>
	public VoidDelegate onClick;
	/// <summary>
	/// 按下
	/// </summary>
	public BoolDelegate onPress;
	/// <summary>
	/// 拖动
	/// </summary>
	public VectorDelegate onDrag;

	void Update()
	{
		// Stops counting at the first frame that reaches the threshold, so onPress(true) fires at
		// most once per press.
		if (bPressed && timestamp < COMFIRM_TIME)
		{
			timestamp += Time.deltaTime;
			ComfirmPress();
		}
	}

	void Awake()
	{
		if (mInstance == null)
		{
			mInstance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	void OnDestroy()
	{
		// Clears the static reference whichever instance is destroyed, so the next access to
		// instance finds or creates another.
		mInstance = null;
	}
	void OnEnable()
	{
		if (mInstance == null)
		{
			mInstance = this;
		}
	}

	void ComfirmPress()
	{
		if (timestamp >= COMFIRM_TIME && onPress != null)
		{
			onPress(gameObject, bPressed);
		}
	}

	void OnPress(bool isPressed)
	{
		// Repeated notifications in the same state are ignored.
		if (isPressed && !bPressed)
		{
			bPressed        = isPressed;
			// The last NGUI touch position is projected through the UI camera, keeping x and y;
			// the release and drag points use the same conversion.
			touchPointPress = new Vector2(UICamera.mainCamera.ScreenToWorldPoint(UICamera.lastTouchPosition).x, UICamera.mainCamera.ScreenToWorldPoint(UICamera.lastTouchPosition).y);
			timestamp       = 0f;
		}
		if (!isPressed && bPressed)
		{
			bPressed          = isPressed;
			touchPointUnpress = new Vector2(UICamera.mainCamera.ScreenToWorldPoint(UICamera.lastTouchPosition).x, UICamera.mainCamera.ScreenToWorldPoint(UICamera.lastTouchPosition).y);
			// A release before confirmation is dropped, so callers never see a release without the
			// matching press.
			if (timestamp >= COMFIRM_TIME && onPress != null)
			{
				onPress(gameObject, isPressed);
			}
		}
	}

	void OnDrag(Vector2 delta)
    {
		touchPointDrag = new Vector2(UICamera.mainCamera.ScreenToWorldPoint(UICamera.lastTouchPosition).x, UICamera.mainCamera.ScreenToWorldPoint(UICamera.lastTouchPosition).y);

		if (bPressed && timestamp >= COMFIRM_TIME)
		{
			// Angle in radians between the press and drag points taken as vectors from the world
			// origin: acos of their dot product over the product of their lengths.
			touchDragAngle = (float)Math.Acos(Vector2.Dot(touchPointPress, touchPointDrag) / (touchPointDrag.magnitude * touchPointPress.magnitude));

			if (onDrag != null)
			{
				onDrag(gameObject, delta);
			}
		}
    }
}
