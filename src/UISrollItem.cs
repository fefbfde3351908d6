/*
 * A pooled scroll entry that caches its GameObject and Transform and forwards data refresh and
 * clear requests to optional callbacks.
 */
using UnityEngine;
using System;

public class UISrollItem : MonoBehaviour {

	public delegate void OnSrollItemUpdate(int index);
	public delegate void OnSrollItemClear();


	protected GameObject mObject;
	protected Transform 	mTrans;
	public int 				Index;

	public OnSrollItemUpdate onSrollItemUpdate;
	public OnSrollItemClear onSrollItemClear;

	public GameObject ObjectData{
		get{
			if(mObject == null)
			{
				mObject = gameObject;
			}
			
			return mObject;
		}
	}
	
	public Transform Trans{
		get{
			if(mTrans == null)
			{
				mTrans = transform;
			}
			
			return mTrans;
		}
	}

	public void Init(){
		mObject = gameObject;
		mTrans = transform;
	}

	/// <summary>
	/// Stores the index before invoking the callback, so a handler that reads Index sees the new
	/// value; subclasses may override this method.
	/// </summary>
	public virtual void UpdateData(int index){
		Index = index;
		if(onSrollItemUpdate != null)
			onSrollItemUpdate(index);
	}

	public virtual void ClearData(){
		if(onSrollItemClear != null)
			onSrollItemClear();
	}

}
