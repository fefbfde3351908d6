/*
 * Implements an on-screen joystick on top of OzTouchInput touch events. A touch-down inside the
 * configured screen area starts a drag. Each move converts the touch into UI-camera space, clamps
 * its offset from the chosen center to the scaled radius, moves the thumb sprite and stores a
 * normalized axis. The static start, move and end events let other code read joystickAxis.
 */
using UnityEngine;
using game_common.DataHelper;

/// <summary>
/// 虚拟手柄
/// </summary>
[ExecuteInEditMode]
public class OzJoystick : OzTouchInput {
	[SerializeField]
	bool isRunInEditor = false;

	[SerializeField]
	string mJoystickName = "MoveJoystick";
	public string joystickName {
		get { return mJoystickName; }
	}
	[SerializeField]
	UISprite bg;
	[SerializeField]
	UISprite thumb;

	int radius = 56;
	public int Radius{
		get{
			return radius;
		}
	}

	Vector2 mJoystickAxis = Vector2.zero;
	public Vector2 joystickAxis {
		get { return mJoystickAxis; }
	}
	Vector2 mLastJoystickAxis = Vector2.zero;
	public Vector2 LastJoystickAxis {
		get { return mLastJoystickAxis; }
	}

	public delegate void JoystickEventHandler(OzJoystick joystick);
	public static event JoystickEventHandler On_JoystickMoveStart;  //开始拖动的时候被调用
	public static event JoystickEventHandler On_JoystickMove;       //拖动的时候被调用
	public static event JoystickEventHandler On_JoystickMoveEnd;    //拖动结束的时候被调用

	[SerializeField] 
	ScreenArea retrictArea = ScreenArea.Left;

	Vector3 mCenter;	
	Transform mCacheTransform;

	bool mIsVirtualJoystick = false;

	/// <summary>
	/// This is the radius in UI units after the object's horizontal scale; for example, 56 at scale
	/// 1.5 gives 84. All clamping and normalizing use this value.
	/// </summary>
	float realRadius {
		get{
			Vector3 v = mCacheTransform.localScale;
			return radius * v.x;
		}
	}

	protected override void Awake() {
		base.Awake ();

		name = joystickName;
		
		mCacheTransform = transform;

		// mCacheTransform is set first because realRadius and the position helpers used by the
		// touch handlers read it.
		Init();
	}

	protected override void Update() {
		base.Update ();
		// Because of ExecuteInEditMode, this lets the sprite sizes follow an edited radius inside
		// the editor.
		if (isRunInEditor && Application.isEditor) {
			SetJoystickSize (radius);
		}
	}

	/// <summary>
	/// Boundaries are exclusive, so a touch exactly on the midline belongs to neither half. For
	/// example, on a 1136-wide screen, x = 568 fails both Left and Right.
	/// </summary>
	public override bool CheckPosition(Vector2 pos) {
		switch (retrictArea) {
		case ScreenArea.FullScreen:
			return true;
		case ScreenArea.Left:
			if (pos.x < Screen.width * 0.5f) {
				return true;
			}				
			break;
		case ScreenArea.Right:
			if (pos.x > Screen.width * 0.5f) {
				return true;
			}				
			break;
		case ScreenArea.Top:
			if (pos.y > Screen.height * 0.5f) {
				return true;
			}				
			break;
		case ScreenArea.Bottom:
			if (pos.y < Screen.height * 0.5f) {
				return true;
			}				
			break;
		case ScreenArea.TopLeft:
			if(pos.x < Screen.width * 0.5f && pos.y > Screen.height * 0.5f) {
				return true;
			}			
			break;
		case ScreenArea.TopRight:
			if (pos.x > Screen.width * 0.5f && pos.y > Screen.height * 0.5f) {
				return true;
			}	
			break;
		case ScreenArea.BottomLeft:
			if(pos.x < Screen.width * 0.5f && pos.y < Screen.height * 0.5f) {
				return true;
			}			
			break;
		case ScreenArea.BottomRight:
			if (pos.x > Screen.width * 0.5f && pos.y < Screen.height * 0.5f) {
				return true;
			}	
			break;
		}	
		return false;
	}

	void Init() {
		// 设置大小
		bg.transform.localPosition = Vector3.zero;
		thumb.transform.localPosition = Vector3.zero;

		SetJoystickSize (radius);

		// 添加代理
		touchInputDownEventHandler += OnTouchDown;
		touchInputMoveEventHandler += OnTouchMove;
		touchInputUpEventHandler += OnTouchUp;
		touchInputCancelEventHandler += OnTouchUp;
		Dialog.On_DialogShow	   += OnDialogShow;
	}	

	void SetJoystickSize(int radius) {
		int thumbR = 50;
		// The background diameter is the radius plus a 40-unit margin from the thumb, doubled:
		// radius 56 gives 2 x (56 + 50 - 10) = 192, with a 100-unit thumb.
		int width = 2 * (radius + thumbR - 10);
		bg.width = width;
		bg.height = width;
		thumb.width = 2 * thumbR;
		thumb.height = 2 * thumbR;
	}

	protected override void OnDestroy() {
		touchInputDownEventHandler 		-= OnTouchDown;
		touchInputMoveEventHandler 		-= OnTouchMove;
		touchInputUpEventHandler 		-= OnTouchUp;
		touchInputCancelEventHandler	-= OnTouchUp;
		Dialog.On_DialogShow -= OnDialogShow;
		
		base.OnDestroy ();
	}

	void OnDialogShow() {
		// A dialog clears the current touches only while a tutorial is playing.
		if (TutorialManager.Instance.IsPlayTutorial) {
			ResetAllTouchInfo(true);
		}
	}

	void OnTouchDown(Vector2 pos) {
		mIsVirtualJoystick = CheckPosition (pos);		
		if (mIsVirtualJoystick) {			
			bool isCenterPos = SetJoystickCenter(pos, out mCenter);
			
			CalculateJoystickAxis (pos);
			
			if(On_JoystickMoveStart != null) {
				On_JoystickMoveStart ( this );
			}
		}
	}

	void OnTouchMove(Vector2 pos) {
		if (!mIsVirtualJoystick) return;
		
		CalculateJoystickAxis (pos);
		if ( On_JoystickMove != null )
			On_JoystickMove( this );
	}
	
	void OnTouchUp(Vector2 pos) {
		// The axis is recomputed from the release point, and the previous value moves to
		// LastJoystickAxis before the thumb snaps back.
		CalculateJoystickAxis (pos);		
		thumb.transform.localPosition = Vector3.zero;
		mIsVirtualJoystick = false;
		if ( On_JoystickMoveEnd != null )
			On_JoystickMoveEnd( this );
	}
	
	void CalculateJoystickAxis(Vector2 pos) {		
		Vector3 diff = ScreenToNGUIPos (pos);
		diff -= mCenter;
		// Offsets beyond the radius keep their direction but are cut to its length, so each axis
		// component stays within -1 to 1. For example, offset (112, 0) with radius 56 becomes (56,
		// 0) and axis (1, 0).
		if (diff.magnitude > realRadius) {			
			diff = diff.normalized * realRadius;
		}
		
		// The thumb is placed relative to the joystick's own position, not mCenter, so it is
		// always drawn around the base.
		thumb.transform.position = NGUIToWorldPos (WorldToNGUIPos(mCacheTransform.position) + diff);

		mLastJoystickAxis = mJoystickAxis;
		mJoystickAxis = new Vector2 (diff.x / realRadius, diff.y / realRadius);
	}

	bool SetJoystickCenter(Vector2 pos, out Vector3 centerPos) {
		Vector3 toPos = ScreenToNGUIPos(pos);
		Vector3 center = WorldToNGUIPos(mCacheTransform.position);

		//计算半径 到达不会跟着动
		if(Vector3.Distance(toPos, center) > realRadius) {
			centerPos = toPos;
			return false;
		}
		
		centerPos = center;
		return true;
	}	

	// 方向转角度
	public float Axis2Angle(bool inDegree = true) {
		// Atan2(x, y) measures from the +y axis toward +x: axis (0, 1) gives 0 and (1, 0) gives 90
		// degrees.
		float rad = Mathf.Atan2 (mJoystickAxis.x, mJoystickAxis.y);
		if(inDegree) {
			return rad * (180 / Mathf.PI);
		}
		return rad;
	}

	public float Axis2Angle(Vector2 axis, bool inDegree = true) {
		float rad = Mathf.Atan2 (axis.x, axis.y);
		if(inDegree) {
			return rad * (180 / Mathf.PI);
		}
		return rad;
	}

	Vector3 WorldToNGUIPos(Vector3 pos) {
		return UICamera.currentCamera.transform.InverseTransformPoint (pos);
	}

	Vector3 NGUIToWorldPos(Vector3 pos) {
		return UICamera.currentCamera.transform.TransformPoint (pos);
	}

	Vector3 ScreenToNGUIPos(Vector2 screenPos) {
		return ScreenToNGUIPos(new Vector3(screenPos.x, screenPos.y, 0.0f));
	}

	Vector3 ScreenToNGUIPos(Vector3 screenPos) {
		if (UICamera.currentCamera == null)
			return screenPos;

		// Converts the screen point to world space, then into the UI camera's local space, which
		// is the space WorldToNGUIPos uses.
		Vector3 worldPt = UICamera.currentCamera.ScreenToWorldPoint (screenPos);	
		worldPt = UICamera.currentCamera.transform.InverseTransformPoint (worldPt);
		return worldPt;
	}
}
