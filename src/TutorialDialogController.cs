/*
 * Slides moveObj sideways into place over 0.3 s once it starts, and after Hide slides it back and
 * destroys the GameObject. Show only stores the fade type, so it must be called before Start runs,
 * because Start reads that type to pick both positions.
 */
using UnityEngine;

public class TutorialDialogController : MonoBehaviour
{
	public DialogFadeType fadeType;
	public Transform moveObj;
	private Vector3 mStartPos;
	private Vector3 mTargetPos;
	private readonly float mAnimTime = 0.3f;
	private float mAnimTimer;
	private bool mIsShowAnim;
	private bool mIsHideAnim;
	
	private DialogFadeType mType;
	
	private void Start()
	{
		UIWidget uiWidget = moveObj.GetComponent<UIWidget>();
		Vector3 size = uiWidget != null ? new Vector3(uiWidget.width, uiWidget.height, 0) : NGUIMath.CalculateRelativeWidgetBounds(moveObj).size;
		
		if(mType == DialogFadeType.FromLeft)
		{
			// Example: a 400 by 200 widget gets target (200, -160) and start (-200, -160).
			mTargetPos = new Vector3(size.x * 0.5f, -size.y * 0.5f - 60f , 0);
			mStartPos = new Vector3(-size.x * 0.5f, mTargetPos.y, 0);
		}
		else if(mType == DialogFadeType.FromRight)
		{
			mTargetPos = new Vector3(-size.x * 0.5f, -size.y * 0.5f - 60f , 0);
			mStartPos = new Vector3(size.x * 0.5f, mTargetPos.y, 0);
		}
		else
		{
			// Any other fade type leaves start and target both at the origin, so moveObj does not
			// move.
			mTargetPos = Vector3.zero;
			mStartPos = mTargetPos;
		}
		mAnimTimer = 0f;
		mIsShowAnim = true;
		mIsHideAnim = false;
	}
	
	public void Show(DialogFadeType type)
	{
		mType = type;
	}
	
	public void Hide()
	{
		// The timer is shared, so Hide can interrupt a running show; the hide still starts from
		// the target position.
		mAnimTimer = 0f;
		mIsHideAnim = true;
		mIsShowAnim = false;
	}
	
	
	private void Update()
	{
		if(mIsShowAnim)
		{
			mAnimTimer += Time.deltaTime;
			if(mAnimTimer < mAnimTime)
			{
				moveObj.localPosition = Vector3.Lerp(mStartPos, mTargetPos, mAnimTimer / mAnimTime); 
			}
			else
			{
				mIsShowAnim = false;
				moveObj.localPosition = mTargetPos;
			}
		}
		if(mIsHideAnim)
		{
			mAnimTimer += Time.deltaTime;
			if(mAnimTimer < mAnimTime)
			{
				moveObj.localPosition = Vector3.Lerp(mTargetPos, mStartPos, mAnimTimer / mAnimTime);
			}
			else
			{
				mIsHideAnim = false;
				moveObj.localPosition = mStartPos;
				Destroy(gameObject);
			}
		}
	}
}
