/*
 * Sets the circle and progress sprites to fixed sprite names, skipping either one left unassigned.
 */
using UnityEngine;

public class TutorialProgressItem : MonoBehaviour
{
	[SerializeField]
	private UISprite mCircle;
	[SerializeField]
	private UISprite mProgress;
	
	public void SetProgress()
	{
		if(mCircle != null)
		{
			mCircle.spriteName = "xinshouzhiyinjinduyuanquan";
		}
		if(mProgress != null)
		{
			mProgress.spriteName = "Parts/LockProgress2";
		}
	} 
}
