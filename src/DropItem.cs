/*
 * Handles a pickup placed in the world. StartDrop either shows it at its landing point at once or
 * hands it to a pooled Parachute that calls back on landing. While data.time is positive, Update
 * counts down the item's lifetime and blinks it in the last ten seconds. At the end it removes the
 * item from DungeonManager and runs the same path as a pickup.
 */
using UnityEngine;
using game_common.net_msg;

public class DropItem : MonoBehaviour {

	public delegate void DropItemPickup(Transform item);
	
	public uint type;
	
	[HideInInspector]
	public Vector3 dropDownPosition;
	
	[HideInInspector]
	public PickItemInfo data;
	
	private Transform mTransform;

	[SerializeField]
	private MeshRenderer mRenderObj;
	
	[SerializeField]
	private Transform mRotateObj;
	
	/// <summary>
	/// Receives this transform in PickupDropItem, before the item is destroyed.
	/// </summary>
	private DropItemPickup pickupHandler;
	
	private Parachute mParachute;

	public void SetPickCallback(DropItemPickup handler)
	{
		pickupHandler = handler;
	}
	
	private bool mIsStartDrop = false;
	
	private float mDropTimer;
	
	void Awake()
	{
		mTransform = transform;
		
		if (mRenderObj == null) {
			mRenderObj= GetComponentInChildren<MeshRenderer>();
			mRotateObj = mRenderObj != null ? mRenderObj.transform : null;
		}
		
		BoxCollider mCollider = GetComponent <BoxCollider> ();
		if (mCollider == null) {
			mCollider = gameObject.AddComponent<BoxCollider> ();
		}
		mCollider.isTrigger = true;
	}
	
	void OnDestroy()
	{
		// Clearing the parachute's callback keeps a parachute that is still falling from calling
		// back into this destroyed item.
		if (mParachute != null) {
			mParachute.ClearDrop();
			mParachute = null;
		}
	}

	public void StartDrop(PickItemInfo data, Vector3 downPos, DropItemPickup pickupCallback)
	{
		this.data = data;
		
		GameUtil.SetLayer(gameObject, 13);
		pickupHandler = pickupCallback;
		
		dropDownPosition = downPos;
		// Height is fixed at 1, whatever position is given.
		dropDownPosition.y = 1f;
		mIsStartDrop = true;
		mDropTimer = 0f;
		
		mIsDisappearEffect = false;
		mDisappearTimer = 0;
		SetBrightness(1);
		
		// Types above 4 appear at once; types up to 4 stay hidden until the parachute lands.
		if (this.data.type > 4) {
			onDropDown();
		} else {
			gameObject.SetActive(false);
			GameObject op = PoolManager.Instance.SpawnObject(PoolObjectType.Parachute);
			mParachute = op.GetComponent<Parachute>();
			mParachute.StartDrop(dropDownPosition, onDropDown);
		}
	}
	
	private void onDropDown()
	{
		if (this.gameObject == null)
			return;
		
		// Dropping the link means OnDestroy no longer touches the landed parachute.
		mParachute = null;
		this.gameObject.SetActive (true);
		mTransform.position = dropDownPosition;
	}
	
	public void PickupDropItem()
	{
		if (pickupHandler != null)
			pickupHandler(transform);

        PoolManager.DestroyDropItem(this.gameObject);
		// With the handler nulled, a second call does not notify the owner again.
		pickupHandler = null;
	}
	
	void Update () {
		if (data == null)
			return;
		
		if(mIsStartDrop)
		{
			if(mRenderObj != null)
				mRotateObj.transform.Rotate(Vector3.forward, 0.5f);
			
			if(data.time>0)
			{
				float deltaTime = Time.deltaTime;
				DisappearEffect(deltaTime);
				
				mDropTimer+=deltaTime;
				if(mDropTimer >= data.time)
				{
					mIsStartDrop = false;
					
					DungeonManager.instance.RemovePickItem(data);
					PickupDropItem();
				}else if(mDropTimer >= data.time-10 && mIsDisappearEffect == false)
				{
					mIsDisappearEffect = true;
					mDisappearTimer = 0;
				}
			}
		}
	}

	private void DisappearEffect(float deltaTime)
	{
		if (mIsDisappearEffect == false)
			return;
		
		float n = Mathf.Cos(Time.time*Mathf.PI*2*1.5f);
		
		// Mathf.Lerp clamps its t, so during the negative half of the cosine brightness holds at
		// 0.3; the pulse repeats every 1/1.5 ≈ 0.67 s.
		float brightness = Mathf.Lerp(0.3f, 1, n);
		
		SetBrightness(brightness);
	}
	
	private bool mIsDisappearEffect = false;
	private float mDisappearTimer;
	
	private void SetBrightness(float a)
	{
		if (mRenderObj == null)
			return;
		mRenderObj.material.SetFloat ("_Brightness", a);
	}
}
