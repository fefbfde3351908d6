/*
 * Message box that fills its title and content labels and lays out the OK and Cancel buttons
 * inherited from CustomWindow according to which labels are set.
 */
using UnityEngine;


public class MessageWindow : CustomWindow {

	[SerializeField]
	private UILabel mContent;
	[SerializeField]
	private UILabel mTitle;

	new public void Awake(){
		base.Awake ();
	}

	public string OKLabel {
		set {
			if(mButtonOk != null)
				mButtonOk.GetComponentInChildren<UILabel>().text =value;
			// With no Cancel button, the OK button moves to the local origin.
			if(mButtonCancel == null && mButtonOk!= null)
			{
				mButtonOk.transform.localPosition = Vector3.zero;
			}
		}
	}
	public string CancelLabel {
		set {
			// A null or empty label hides Cancel and centres OK horizontally while keeping its y.
			if(string.IsNullOrEmpty(value)){
				if(mButtonCancel != null)
					NGUITools.SetActive(mButtonCancel.gameObject,false);
				if(mButtonOk!= null)
					mButtonOk.transform.localPosition =  new Vector3(0,mButtonOk.transform.localPosition.y,0);
			}else{
				if(mButtonCancel != null){
					NGUITools.SetActive(mButtonCancel.gameObject,true);
					mButtonCancel.GetComponentInChildren<UILabel>().text =value;
				}
				// With both buttons, they sit symmetrically: OK at x = 120 and Cancel at x = -120,
				// each keeping its own y.
				if(mButtonOk!= null && mButtonCancel != null)
				{
				mButtonOk.transform.localPosition = new Vector3(120f,mButtonOk.transform.localPosition.y,0);
				mButtonCancel.transform.localPosition = new Vector3(- 120f,mButtonCancel.transform.localPosition.y,0);

				}else if(mButtonOk!= null)
				{
					mButtonOk.transform.localPosition =  new Vector3(0,mButtonOk.transform.localPosition.y,0);
				}
			}
		}
	}

	public string Content {
		get {
			return mContent.text;
		}
		set {
			if(mContent != null){
				mContent.text=value;
			}
		}
	}

	public string Title {
		set {
			if(mTitle != null){
				mTitle.text=value;
			}
		}
	}
}
