/*
 * Types out a stored text with NGUI's TypewriterEffect and restarts the effect at the end of the
 * frame after each finish, so the text types out again and again.
 */
using UnityEngine;
using System.Collections;

public class UILabelWriteEffect : MonoBehaviour {
	TypewriterEffect mTypeWriter;
	UILabel mLabel;
	string mText = string.Empty;
	
	void Awake(){
		mTypeWriter = GetComponentInChildren<TypewriterEffect>();
		mLabel = mTypeWriter.GetComponent<UILabel>();
	}
	
	void Start(){
		mLabel.text = mText;
		mTypeWriter.onFinished.Add(new EventDelegate(OnTypewriteFinish));
	}

	void OnDestroy(){
		StopAllCoroutines();
	}

	public string Content{
		// Only stored here; it reaches the label in Start or after the next finished pass.
		set{mText = value;}
	}

	void OnTypewriteFinish(){
		mLabel.text = mText;
		StartCoroutine(StartReset());
	}

	IEnumerator StartReset(){
		yield return new WaitForEndOfFrame();
		mTypeWriter.ResetToBeginning();
	}
}
