/*
 * On click, finds the URL under the last UICamera hit point on this label and passes it to
 * OnClickUrl if it is non-empty.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class UIURLTriger : MonoBehaviour 
{
	public EventDelegate.CallbackArg OnClickUrl;
	
	private UILabel mLabel;

	void Awake()
	{
		mLabel = GetComponent<UILabel>();
	}

	void OnClick()
	{
		if (mLabel != null)
		{
			string word = mLabel.GetUrlAtPosition(UICamera.lastHit.point);
			if (!string.IsNullOrEmpty(word) && OnClickUrl != null)
			{
				OnClickUrl(word);
			}
		}
	}
}
