/*
 * Lazily attaches a pooled content item to this placeholder while the scroll panel shows its
 * widget, and returns the item to the pool once the widget leaves the clip region. It subscribes
 * to the parent scroll helper's clip-move event in Start, unsubscribes in OnDestroy, and does all
 * of its work in the handler.
 */
using UnityEngine;

public class UIScrollItemHelper : MonoBehaviour {

	public UIScrollviewHelper mScrollviewHelper;
	UIWidget 			mWidget;
	UICenterOnClick 	mCenter;
	Transform 			mTrans;

	UISrollItem 		mChildItem;
	/// <summary>
	/// Data index for this slot; it is passed to the attached item on every clip move while the
	/// slot is visible.
	/// </summary>
	int 				mIndex;

	public int Index{
		set{
			mIndex = value;
		}
	}

	public void OnCenter(){
		if(mCenter != null)
		{
			mCenter.OnCenter();
		}
	}

	void Awake()
	{
		mTrans = transform;
		mScrollviewHelper = NGUITools.FindInParents<UIScrollviewHelper>(mTrans);
		mWidget = GetComponent<UIWidget>();
		mCenter = GetComponent<UICenterOnClick>();
	}
		
	void Start(){
		if(mScrollviewHelper == null)
		{
			mScrollviewHelper = NGUITools.FindInParents<UIScrollviewHelper>(mTrans);
		}
			
		if(mScrollviewHelper != null)
		{
			mScrollviewHelper.onClipMove += OnPanelClipMove;
		}
	}

	void OnDestroy()
	{
		if(mScrollviewHelper != null)
		{
			mScrollviewHelper.onClipMove -= OnPanelClipMove;
		}
	}
		
	/// <summary>
	/// Each clip move either takes an item from the pool, parents it here with a reset local
	/// transform, and refreshes it with mIndex, or releases a held item when the slot is no longer
	/// visible.
	/// </summary>
	void OnPanelClipMove(UIPanel panel)
	{
		if(mScrollviewHelper == null)
		{
			mScrollviewHelper = NGUITools.FindInParents<UIScrollviewHelper>(mTrans);
			mScrollviewHelper.onClipMove += OnPanelClipMove;
		}
		  
		if(panel.IsVisible(mWidget))
		{
			if(mChildItem == null)
			{
				mChildItem = mScrollviewHelper.GetObjectItem();
				mChildItem.Trans.parent = mTrans;
				mChildItem.Trans.localPosition = Vector3.zero;
				mChildItem.Trans.localRotation = Quaternion.identity;
				mChildItem.Trans.localScale = Vector3.one;

				NGUITools.SetActive(mChildItem.ObjectData, true);
			}
			   
			mChildItem.UpdateData(mIndex);
		}
			
		// The item is returned to the pool before ClearData runs, so it is already inactive and
		// parented back under the helper when its clear callback fires.
		if(!panel.IsVisible(mWidget) && mChildItem != null)
		{
			mScrollviewHelper.RecycleObjectItem(mChildItem);
			mChildItem.ClearData();
			mChildItem = null;
		}
	}
}
