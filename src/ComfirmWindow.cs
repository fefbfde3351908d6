using System.Collections;
using UnityEngine;

/// <summary>
/// Confirm box with a countdown: the confirm button shows the seconds left ("重连(9)"), and when
/// they run out the window closes by itself with the data's timeoutState. The countdown starts
/// once the window has both its data and been shown, whichever comes last.
/// </summary>
public class ComfirmWindow : CustomWindow
{
	[SerializeField]
	private UILabel mTitle;
	[SerializeField]
	private UILabel mContent;

	private ComfirmWindowData mData;
	private bool mShowing = false;

	/// <summary>
	/// Shows msg under title for time seconds; no answer by then counts as Cancel.
	/// </summary>
	public void ShowMessage(string msg, string title, float time)
	{
		ComfirmWindowData data = new ComfirmWindowData();
		data.msg = msg;
		data.title = title;
		data.comfirmTime = time;
		data.timeoutState = DialogState.Cancel;
		setData(data);
	}

	public void setData(ComfirmWindowData data)
	{
		mData = data;
		if (mTitle != null)
		{
			mTitle.text = data.title;
		}
		if (mContent != null)
		{
			mContent.text = data.msg;
		}
		SetButtonText(mButtonCancel, data.cancelText);
		SetButtonText(mButtonOk, data.confirmText);
		StartCountDown();
	}

	protected override void OnFadeIn()
	{
		base.OnFadeIn();
		mShowing = true;
		StartCountDown();
	}

	public override void OnFadeFinish()
	{
		if (mPhase == DialogPhase.FadeOut)
		{
			mShowing = false;
			StopAllCoroutines();
		}
		base.OnFadeFinish();
	}

	private void StartCountDown()
	{
		if (mData == null || !mShowing || !gameObject.activeInHierarchy)
		{
			return;
		}
		StopAllCoroutines();
		StartCoroutine(CountDown(mData));
	}

	private IEnumerator CountDown(ComfirmWindowData data)
	{
		int seconds = Mathf.CeilToInt(data.comfirmTime);
		while (seconds > 0)
		{
			SetButtonText(mButtonOk, string.Format("{0}({1})", data.confirmText, seconds));
			yield return new WaitForSeconds(1f);
			seconds--;
		}
		SetButtonText(mButtonOk, data.confirmText);
		CloseWindow(data.timeoutState);
	}

	private static void SetButtonText(GameObject button, string text)
	{
		if (button == null)
		{
			return;
		}
		UILabel label = button.GetComponentInChildren<UILabel>();
		if (label != null)
		{
			label.text = text;
		}
	}
}
