/*
 * Shows the title and text for each tutorial step, logs each step through GameUtil.SeverEventLog,
 * lights the matching progress item, and slides the labels in with a fade. SetTutorialState picks
 * the text per state and arms the animation, which Update then plays. SetFinish lights every
 * progress item and logs the end.
 */
using UnityEngine;

public class TutorialProgressPanel : MonoBehaviour
{
	[SerializeField]
	private Transform mLabelContainer;
	[SerializeField]
	private UILabel mTitle;
	[SerializeField]
	private UILabel mContent;
	
	[SerializeField]
	private GameObject mDropItem;
	[SerializeField]
	private GameObject mArrowAndHand;
	
	[SerializeField]
	private TutorialProgressItem[] mProgress;
	
	
	private bool mIsFadeAnim;
	private float mFadeTimer = 0f;
	private readonly float mFadeTime = 0.2f;
	
	private readonly Vector3 vMoveFrom = new Vector3(150f, -153f, 0);
	private readonly Vector3 vMoveTo = new Vector3(0, -153f, 0);
	
	private TutorialManager.TutorialState mCurrentState;
	
	void Update ()
	{
		FadeAnimation(Time.deltaTime);
	}
	
	public void SetTutorialState(TutorialManager.TutorialState state)
	{
		// mCurrentState starts at the enum's zero value, so a first call with that state is
		// ignored.
		if(mCurrentState == state) return;
		mCurrentState = state;
		
		// Every state except DropItem hides the drop-item view and shows the content label again.
		if(state != TutorialManager.TutorialState.DropItem)
		{
			if(mDropItem.activeSelf)
			{
				mDropItem.SetActive(false);
			}
			if(!mContent.gameObject.activeSelf)
			{
				mContent.gameObject.SetActive(true);
			}
		}
				
		switch(state)
		{
		//move
		case TutorialManager.TutorialState.Move:
		{
			mTitle.text = "移动到指定位置";
			mContent.text = "请按箭头指向移动坦克";
		}break;
		//move2
		case TutorialManager.TutorialState.Move2:
		{
			mTitle.text = "移动到指定位置";
			mContent.text = "请按箭头指向移动到指定位置";
		}break;
		//fire
		case TutorialManager.TutorialState.Fire:
		{
			GameUtil.SeverEventLog(LogEventStep.TutorialStep1);
			mTitle.text = "攻击敌人坦克";
			mContent.text = "你只需要瞄准敌方坦克，按下开炮键狠狠打击敌人";
		}break;
		//choise
		case TutorialManager.TutorialState.Choise:
		{
			GameUtil.SeverEventLog(LogEventStep.TutorialStep2);
			mTitle.text = "选择敌人坦克";
			mContent.text = "战斗中可以切换攻击目标，试试滑动屏幕攻击另一辆坦克";
			mArrowAndHand.SetActive(true);
		}break;
		//choise finish
		case TutorialManager.TutorialState.ChoiseFinish:
		{
			mArrowAndHand.SetActive(false);
			GameUtil.SeverEventLog(LogEventStep.TutorialStep3);
			//下一页表现放在对话框隐藏回调中实现
			return;
		}
		//drop item
		case TutorialManager.TutorialState.DropItem:
		{
			mTitle.text = "击毁敌方坦克会掉落以下物品";
			mContent.gameObject.SetActive(false);
			mDropItem.SetActive(true);
			GameUtil.SeverEventLog(LogEventStep.TutorialStep4);
		}break;
		//air plane
		case TutorialManager.TutorialState.AirPlane:
		{
			mTitle.text = "战斗中会有运输机运送战斗物资";
			mContent.text = "设法获得物资，对战斗帮助很大";
			GameUtil.SeverEventLog(LogEventStep.TutorialStep5);
		}break;
			
		}
		// The state's numeric value minus one picks the item: a value of 3 lights mProgress[2].
		SetProgress((int)state);
		StartFadeAnimation();
	}
	
	public void SetFinish()
	{
		for(int i = 0; i < mProgress.Length; ++i)
		{
			TutorialProgressItem item = mProgress[i];
			if(item != null)
			{
				item.SetProgress();
			}
		}
		GameUtil.SeverEventLog(LogEventStep.TutorialEnd);
	}
	
	private void SetProgress(int index)
	{
		index --;
		// A zero value or one past the array end lights nothing.
		if(index < 0 || index >= mProgress.Length)
			return;
		TutorialProgressItem item = mProgress[index];
		if(item != null)
		{
			item.SetProgress();
		}
	}
	
	private void StartFadeAnimation()
	{
		mIsFadeAnim = true;
		mFadeTimer = 0f;
	}
	
	private void FadeAnimation(float deltaTime)
	{
		if(mIsFadeAnim)
		{
			mFadeTimer += deltaTime;
			if (mFadeTimer <= mFadeTime)
			{
				// Labels slide from x 150 to 0 at y -153 while alpha rises; after 0.05 s t is
				// 0.25, x is 112.5 and alpha is 0.25.
				float t = mFadeTimer / mFadeTime;
				float alpah = Mathf.Lerp(0, 1f, t);
				SetAlpha(alpah);
				mLabelContainer.localPosition = Vector3.Lerp(vMoveFrom, vMoveTo, t);
			}
			else
			{
				mIsFadeAnim = false;
				SetAlpha(1f);
				mLabelContainer.localPosition = vMoveTo;
			}
		}
	}
	private void SetAlpha(float a)
	{
		if(mTitle!= null)
		{
			Color color = mTitle.color;
			color.a = a;
			mTitle.color = color;
			// The effect colour fades too, so the label's outline or shadow does not stay opaque
			// while its text fades.
			color = mTitle.effectColor;
			color.a = a;
			mTitle.effectColor = color;
		}
		if(mContent != null)
		{
			Color color = mContent.color;
			color.a = a;
			mContent.color = color;
			color = mContent.effectColor;
			color.a = a;
			mContent.effectColor = color;
		}
	}
}
