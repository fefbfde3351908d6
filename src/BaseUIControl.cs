/*
 * Base class for panels that show and hide a child named Offset and report visibility from that
 * child's active state. Subclasses override UpdateView to react to view changes and VisiableChange
 * to hear about each show or hide request.
 */
using UnityEngine;

public class BaseUIControl : MonoBehaviour 
{
    protected GameObject mOffset;
    protected Transform mTrans;

    bool bCanVisiable = true;

	protected void Awake()
	{
        mTrans = transform;

        // Without an Offset child, bCanVisiable is false and mOffset stays null, so Visiable and
        // UnVisiable only call VisiableChange.
        Transform tempTrans = mTrans.FindChild("Offset");
        if (tempTrans == null)
        {
            bCanVisiable = false;
            return;
        }
        mOffset = tempTrans.gameObject;
	}

	public void Visiable()
	{
        if (bCanVisiable && !IsVisiable)
        {
            NGUITools.SetActive(mOffset, true);
        }

        // VisiableChange is called on every request, even when the active state did not change.
        VisiableChange(true);
	}

	public void UnVisiable()
	{
        if (bCanVisiable && IsVisiable)
        {
            NGUITools.SetActive(mOffset, false);
        }

        VisiableChange(false);
	}

    protected virtual void VisiableChange(bool value)
    {

    }

	public bool IsVisiable
	{
		get
		{
			return NGUITools.GetActive(mOffset);
		}
	}

	public virtual void UpdateView(int view)
	{
	}
}
