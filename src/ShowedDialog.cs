/*
 * A single alert popup sized to the screen and placed at an edge or corner by AlertType. Show can
 * close it after a delay, and DialogManager.RefreshPosition can nudge it. Close unregisters it
 * from DialogManager and then either destroys it or returns it to ProtypePool as an AlertItem.
 */
using UnityEngine;

public class ShowedDialog : MonoBehaviour {
	private const int MaxTime = 3;
	private Transform mTrans;
	private GameObject cacheObject;
	private UIWidget mWidget;
	private bool bShowing = false;    // 是否正在显示
	private int updateTime = 0;       // 刷新次数
	private float dEndTime = 0;       // 持续时间
	private bool updatePostion = false; // 是否刷新位置
	public  AlertType Type;       // 消息类型
	private DialogFadeType fadeType; //淡入淡出方式
	private UILabel mLabel;
	public int UpdateTime{
		get{return updateTime;}
	}

	private bool bNeedDestroy = true;

	void Awake(){
		mTrans  = transform;
		cacheObject = gameObject;
		mWidget = NGUITools.FindInParents<UIWidget>(cacheObject);
		mLabel = GetComponentInChildren<UILabel>();
		// The parent widget gets a width of 1136 and a height that keeps the screen's aspect,
		// computed in integer math: 1920x1080 gives 1080*1136/1920 = 639.
		mWidget.width = 1136;
		mWidget.height = Screen.height * 1136 / Screen.width;
		bShowing = false;
	}

	public void SetType(AlertType type){
		Type = type;
	}

	public void Show(float dtime, DialogFadeType type = DialogFadeType.ToUp,bool autoDesdroy=true){
		// A zero time starts no tween, so the dialog stays until Close is called; otherwise the
		// tween's completion after dtime seconds closes it.
		if(dtime!=0){
			dEndTime = dtime;
			fadeType = type;
			iTween.ValueTo(cacheObject,iTween.Hash("from", 0,"time", dtime,"to", dtime,"onupdate", "OnFadeUpdate","easetype", iTween.EaseType.linear,"oncomplete", "OnFadeComplete","oncompletetarget",cacheObject));
		}
		bNeedDestroy=autoDesdroy;
	}
	
	private void OnFadeUpdate(float value){
	}
	
	protected void OnFadeComplete(){
		Close();
	}

	protected void ResetAll(){
		bShowing = false;
		bNeedDestroy = true;
		updateTime = 0;
		dEndTime = 0;
		updatePostion = false;
		fadeType = DialogFadeType.FromCenter;
	}

	public void Close(){
		// Read before ResetAll, which sets bNeedDestroy back to true.
		bool needDestroy = bNeedDestroy;
		ResetAll();
		DialogManager.instance.RemoveAlert((int)Type,this);
		if(cacheObject!=null){
			iTween.Stop(cacheObject);
			if(needDestroy){
				Destroy(cacheObject);
			}else{
				ProtypePool.instance.DespawnObject(cacheObject,ProtypePool.ProtypeType.AlertItem);
			}
		}

	}

	public void Positon(AlertType type)
	{
		if(mWidget == null)
			return;
		Vector3 pos = Vector3.zero;

		Bounds localBounds = NGUIMath.CalculateRelativeWidgetBounds(mLabel.cachedTransform);

		// Top placements sit 210 below the top edge and bottom ones 30 above the bottom edge. Side
		// placements keep half the label width plus 30 from the edge, e.g. width 1136 and a
		// 200-wide label give x = 568 - 100 - 30 = 438. Other types leave the dialog at the
		// centre.
		switch(type)
		{
		case AlertType.TOP:
			pos = new Vector3(0,(mWidget.height*0.5f-210f));
			break;
		case AlertType.BUTTOM:
			pos = new Vector3(0,-mWidget.height*0.5f+30f);
			break;
		case AlertType.TOPRIGHT:
			pos = new Vector3(mWidget.width*0.5f-localBounds.size.x*0.5f-30f,(mWidget.height*0.5f-210f));
			break;
		case AlertType.BUTTOMRIGHT:
			pos = new Vector3(mWidget.width*0.5f-localBounds.size.x*0.5f-30f,-mWidget.height*0.5f+30f);
			break;
		case AlertType.TOPLEFT:
			pos = new Vector3(-mWidget.width*0.5f+localBounds.size.x*0.5f+30f,(mWidget.height*0.5f-210f));
			break;
		case AlertType.BUTTOMLEFT:
			pos = new Vector3(-mWidget.width*0.5f+localBounds.size.x*0.5f+30f,-mWidget.height*0.5f+30f);
			break;
		}

		mTrans.localPosition = pos;
		Type = type;
	}

	public void PositionAdd(Vector3 postion){
		// Ignored once updateTime reaches MaxTime (3); DialogManager treats updateTime 0 as a
		// dialog never moved.
		if(mTrans==null || updateTime>=MaxTime)
			return;
		Vector3 pos  = mTrans.localPosition;
		pos +=postion;
		TweenPosition.Begin(cacheObject,0.1f ,pos );

		mLabel.MarkAsChanged();
		updateTime++;
		updatePostion = false;
	}

}
