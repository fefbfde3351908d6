/*
 * Shows or hides the joystick according to the tutorial state and blinks it as a hint during the
 * Move step. Start applies the current state at once and subscribes to state changes and joystick
 * moves; OnDestroy unsubscribes from both.
 */
using UnityEngine;

public class TutorialJoystickController : MonoBehaviour
{
	private bool mIsTutorialAnim;
	private float mTutorialAnimTimer;
	private BlinkController mBlink;
	private readonly float mTutorialAnimIntervalTime = 1f;
	
	void Start ()
	{
		mBlink = GetComponentInChildren<BlinkController>();
		OnTutorialStateChange(TutorialManager.TutorialState.Begin);
		// The handler is static-event driven, so it still runs while this object is inactive and
		// can reactivate it.
		TutorialManager.OnTutorialStateChange += OnTutorialStateChange;
		OzJoystick.On_JoystickMove += OnJoystickMove;
	}
	
	void OnDestroy()
	{
		TutorialManager.OnTutorialStateChange -= OnTutorialStateChange;
		OzJoystick.On_JoystickMove -= OnJoystickMove;
	}
	
	void Update ()
	{
		float deltaTime = Time.deltaTime;
		TutorialAnimation(deltaTime);
	}
	
	private void OnJoystickMove(OzJoystick move)
	{
		if(TutorialManager.Instance.IsPlayTutorial)
		{
			StopTutorialAnim();
		}
	}
	
	private void OnTutorialStateChange(TutorialManager.TutorialState state)
	{
		if (TutorialManager.Instance.IsPlayTutorial)
		{
			// The state argument is ignored; the manager's current state is read instead, and only
			// a state above zero shows the joystick.
			bool isActive = TutorialManager.Instance.tutorialState > 0;
			gameObject.SetActive(isActive);
			if(TutorialManager.Instance.tutorialState == TutorialManager.TutorialState.Move)
			{
				StartTutorialAnim();
			}
		}
		else
		{
			// Outside the tutorial the joystick is always shown.
			gameObject.SetActive(true);
		}
	}
	
	private void StartTutorialAnim()
	{
		mIsTutorialAnim = true;
		mTutorialAnimTimer = 0f;
		mBlink.OnBlink();
	}
	
	private void StopTutorialAnim()
	{
		mIsTutorialAnim = false;
	}
	
	private void TutorialAnimation(float deltaTime)
	{
		if(!mIsTutorialAnim)
		{
			return;
		}
		mTutorialAnimTimer += deltaTime;
		// Blinks again each second until any joystick move stops the hint.
		if(mTutorialAnimTimer > mTutorialAnimIntervalTime)
		{
			mTutorialAnimTimer = 0f;
			mBlink.OnBlink();
		}
	}
}
