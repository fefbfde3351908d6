/*
 * Pools content items for a clipped NGUI scroll panel and relays the panel's clip-move event to
 * every placeholder that subscribes. InitScrollItem pre-creates enough inactive items to cover the
 * visible area. Placeholders then pop items with GetObjectItem and push them back with
 * RecycleObjectItem. mObjectList holds idle items, and mUsedItemList holds every item created so
 * far.
 */
using UnityEngine;

public class UIScrollviewHelper : MonoBehaviour {

	UIPanel mDragPanel;
	/// <summary>
	/// Re-raised from OnDragPanelClipMove so that each placeholder can check its own visibility
	/// whenever the panel scrolls.
	/// </summary>
	public UIPanel.OnClippingMoved onClipMove;

	public delegate void OnUpdateScrollItemType(ref BetterList<UISrollItem> list);
	/// <summary>
	/// Receives the full created-item list by ref each time that list grows, in InitScrollItem and
	/// in GetObjectItem.
	/// </summary>
	public OnUpdateScrollItemType onUpdateItems;

	protected UIScrollView.Movement movement;
	BetterList<UISrollItem> mObjectList;
	/// <summary>
	/// Items are never removed from this list, so it also includes items currently sitting idle in
	/// mObjectList.
	/// </summary>
	BetterList<UISrollItem> mUsedItemList;
	[SerializeField]
	GameObject prefabItem;
	[SerializeField]
	int 		ChildWidth;

	Transform	mTrans;
 
	void Awake()
	{
		mDragPanel 		= GetComponent<UIPanel>(); 
		mObjectList 	= new BetterList<UISrollItem>();
		mUsedItemList 	= new BetterList<UISrollItem>();
		mTrans 			= transform;
	}

	void Start(){
		if(mDragPanel == null)
			mDragPanel = GetComponent<UIPanel>();

		mDragPanel.onClipMove += OnDragPanelClipMove;
	}

	public void DragPanelClipMove(){
		OnDragPanelClipMove(mDragPanel);
	}

	void OnDestroy(){
		mDragPanel.onClipMove -= OnDragPanelClipMove;
	}

	void OnDragPanelClipMove(UIPanel panel)
	{
		if(onClipMove != null)
			onClipMove(panel);
	}


	public void InitScrollItem(){

		Vector4 mClipRegion = mDragPanel.finalClipRegion;
		int mPanelWidth = (int)mClipRegion.z;
		int mPanelHeight = (int)mClipRegion.w;
		int mMaxCount = 0;

		if(movement == UIScrollView.Movement.Horizontal)
		{
			// One item per child slot that fits, plus two for partly visible edges; for example, a
			// 400-wide clip with ChildWidth 100 gives 400/100 + 2 = 6 items.
			mMaxCount = mPanelWidth/ChildWidth +2;
		}else if(movement == UIScrollView.Movement.Vertical){
			mMaxCount = mPanelHeight/ChildWidth +2;
		}else{
			Debug.LogError("must be Horizontal or Vertical");
		}

		for (int i = 0; i < mMaxCount; i ++ ) {
			GameObject go = Instantiate(prefabItem) as GameObject;
			go.transform.parent = mTrans;

			UISrollItem item = go.GetComponent<UISrollItem>();
			if(item == null)
				item = go.AddComponent<UISrollItem>();
			item.Init();
			NGUITools.SetActive(go,false);
			mObjectList.Add(item);

			mUsedItemList.Add(item);
		}

		if(onUpdateItems != null){
			onUpdateItems(ref mUsedItemList);
		}

		NGUITools.SetActive(prefabItem,false);
	}
		
	/// <summary>
	/// Reuses an idle item when one exists; only a newly instantiated item is added to the used
	/// list and reported through onUpdateItems.
	/// </summary>
	public UISrollItem GetObjectItem(){
		
		UISrollItem obj = null;
		
		if(mObjectList != null && mObjectList.size > 0)
		{
			obj = mObjectList.Pop();
			return obj;
		}
		
		// The clone is made before the prefab is deactivated, so it starts with the prefab's
		// active state and is then deactivated explicitly below.
		GameObject go = Instantiate(prefabItem) as GameObject;
		
		obj = go.GetComponent<UISrollItem>();
		go.transform.parent = mTrans;
		NGUITools.SetActive(prefabItem,false);
		
		if(obj == null)
			obj = go.AddComponent<UISrollItem>();

		obj.Init();
		NGUITools.SetActive(go,false);
		
		if(!mUsedItemList.Contains(obj))
		{
			mUsedItemList.Add(obj);
		}
		
		if(onUpdateItems != null){
			onUpdateItems(ref mUsedItemList);
		}
		
		return obj;
	}
	
	/// <summary>
	/// Returns the item to the idle pool, parents it back under this helper and deactivates it; the
	/// caller clears its data afterwards.
	/// </summary>
	public void RecycleObjectItem(UISrollItem item){
		
		if(mObjectList == null)
			mObjectList = new BetterList<UISrollItem>();

		mObjectList.Add(item);
		item.Trans.parent = mTrans;
		
		NGUITools.SetActive(item.ObjectData,false);
	}
	
	public BetterList<UISrollItem> GetUsedScrollItems{
		get{
			return mUsedItemList;
		}
	}


}
