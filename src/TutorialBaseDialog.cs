/*
 * A tutorial dialog window that either hands its entrance to an AlertEffectController or runs its
 * own 0.2 s slide-and-fade, and closes itself with DialogState.Ok after 5 s. WindowFadeIn and
 * WindowFadeOut set the start and end positions and alphas, StartFadeAnimation arms the timer, and
 * Update drives FadeAnimationEx each frame until it calls OnFadeFinish.
 */
using UnityEngine;

public class TutorialBaseDialog : CustomWindow
{
	private float mShowTime = 5f;
	private bool mIsTimer;
	private float mShowTimer = 0f;
	
	
	[SerializeField]
	private BlinkController mBlink;
	[SerializeField]
	private AlertEffectController mEffect;
	
	
	private readonly float mIntervalTime = 1f;
	private bool mIsCloseTips;
	private float mIntervalTimer = 0f;
	
	
	private bool mIsFadeAnim;
	private float mFadeTimer = 0f;
	private readonly float mFadeTime = 0.2f;
	private float mAlphaFrom;
	private float mAlphaTo;
	
	/// <summary>
	/// Caches the UIWidget on mTrans once mTrans exists; while it is null SetAlpha does nothing.
	/// </summary>
	private UIWidget mContainer
	{
		get
		{
			if (_widget == null && mTrans != null)
			{
				_widget = mTrans.GetComponent<UIWidget>();
			}
			return _widget;
		}
	}
	private UIWidget _widget;
	
	public override void WindowFadeIn()
	{
		// OnFadeIn runs before the effect check, so an assigned effect starts playing and the
		// slide is skipped.
		if(mIsFadeAnim) return;
		OnFadeIn();
		if(mEffect != null) return;
		mFadeType = mDialogInfo.mFadeType;
		mWindwoSize = mDialogInfo.mWindwoSize;
		
		//动画
		Vector2 relativeSize = Vector2.zero;
		
		UIWidget uiWidget = mTrans.parent.GetComponent<UIWidget>();
		if (uiWidget == null)
		{
			Bounds bs = NGUIMath.CalculateRelativeWidgetBounds(mTrans.parent);
			relativeSize = bs.size;
		}
		else
		{
			relativeSize = new Vector3(uiWidget.width, uiWidget.height);
		}
		
		// Example: parent height 640 and window height 200 move y from 220 to 120, so the window
		// slides down by half its own height.
		vMoveFrom = new Vector3(vOffsetFrom.x, relativeSize.y * 0.5f - mWindwoSize.y * 0.5f , 0);
		vMoveTo = new Vector3(vOffsetTo.x, relativeSize.y * 0.5f - mWindwoSize.y, 0);
		vScaleFrom = Vector3.one;
		vScaleTo = Vector3.one;
		
		mAlphaFrom = 0f;
		mAlphaTo = 1f;
		
		StartFadeAnimation();
	}
	
	public override void WindowFadeOut()
	{
		if(mIsFadeAnim) return;
		if(mEffect != null) return;
		mFadeType = mDialogInfo.mFadeType;
		mWindwoSize = mDialogInfo.mWindwoSize;
		
		// With no transform there is nothing to animate, so the phase drops to None.
		if (mTrans == null)
		{
			mPhase = DialogPhase.None;
			return;
		}
		mPhase = DialogPhase.FadeOut;
		//动画
		Vector2 relativeSize = Vector2.zero;
		
		UIWidget uiWidget = mTrans.parent.GetComponent<UIWidget>();
		if (uiWidget == null)
		{
			Bounds bs = NGUIMath.CalculateRelativeWidgetBounds(mTrans.parent);
			relativeSize = bs.size;
		}
		else
		{
			relativeSize = new Vector3(uiWidget.width, uiWidget.height);
		}
		// The fade-in points with from and to swapped, so the window retraces its entrance while
		// alpha goes from 1 to 0.
		vMoveTo = new Vector3(vOffsetFrom.x, relativeSize.y * 0.5f - mWindwoSize.y * 0.5f , 0f);
		vMoveFrom = new Vector3(vOffsetTo.x, relativeSize.y * 0.5f - mWindwoSize.y, 0);
		vScaleFrom = Vector3.one;
		vScaleTo = Vector3.one;
		
		mAlphaFrom = 1f;
		mAlphaTo = 0f;
		StartFadeAnimation();
	}
	
	protected override void OnFadeIn()
	{
		base.OnFadeIn();
		OffsetFrom = new Vector3(0, 0);
		OffsetTo = new Vector3(0, 150f);
		if(mEffect != null)
		{
			mEffect.PlayAnim(EffectEndHandler);
		}
	}
	
	private void StartFadeAnimation()
	{
		mIsFadeAnim = true;
		mFadeTimer = 0f;
		mTrans.localPosition = vMoveFrom;
	}
	private void FadeAnimationEx(float deltaTime)
	{
		if(mIsFadeAnim)
		{
			mFadeTimer += deltaTime;
			// t runs from 0 to 1 over mFadeTime; after 0.1 s of fade-in, t and alpha are both 0.5.
			// Past 0.2 s the end values are applied exactly and OnFadeFinish runs once, because
			// mIsFadeAnim is cleared.
			if (mFadeTimer <= mFadeTime)
			{
				float t = mFadeTimer / mFadeTime;
				float alpah = Mathf.Lerp(mAlphaFrom, mAlphaTo, t);
				SetAlpha(alpah);
				mTrans.localPosition = Vector3.Lerp(vMoveFrom, vMoveTo, t);
			}
			else
			{
				mIsFadeAnim = false;
				
				SetAlpha(mAlphaTo);
				mTrans.localPosition = vMoveTo;
				OnFadeFinish();
			}
		}
	}
	private void SetAlpha(float a)
	{
		if(mContainer != null)
		{
			Color color = mContainer.color;
			color.a = a;
			mContainer.color = color;
		} 
	}
	protected override void Start()
	{
		base.Start();
		mIsTimer = true;
		mShowTimer = 0f;
		mIntervalTimer = 0f;
		// An assigned blink is hidden and shown 2 s later; Invoke finds ShowBlink by its name
		// string, so renaming the method breaks it.
		if(mBlink == null)
		{
			if(mButtonOk != null)
			{
				mBlink = mButtonOk.AddComponent<BlinkController>();
			}
		}
		else
		{
			mBlink.gameObject.SetActive(false);
			Invoke("ShowBlink", 2f);
		}
	}
	
	private void ShowBlink()
	{
		if(mBlink != null)
		{
			mBlink.gameObject.SetActive(true);
			mBlink.OnBlink();
		}
	}
	
	/// <summary>
	/// Runs when the effect ends and finishes the dialog with an Ok result, as a completed slide
	/// would.
	/// </summary>
	private void EffectEndHandler()
	{
		mPhase = DialogPhase.FadeOut;
		mState = DialogState.Ok;
		OnFadeFinish();
	}
	private void Update()
	{
		FadeAnimationEx(Time.deltaTime);
		if(mIsTimer)
		{
			mShowTimer += Time.deltaTime;
			// mIsTimer is cleared so CloseWindow is called only once.
			if(mShowTimer > mShowTime)
			{
				mIsTimer = false;
				CloseWindow(DialogState.Ok);
			}
			if(mIsCloseTips)
			{
				mIntervalTimer += Time.deltaTime;
				if(mIntervalTimer > mIntervalTime)
				{
					mIntervalTimer = 0f;
				}
			}
		}
	}
}
