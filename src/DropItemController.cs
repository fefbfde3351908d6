/*
 * Creates and tracks the drop items of a battle. init collects landing points from the children of
 * a DropPlace object. AddItem spawns an item at one of those points or at a server position, and
 * the pickup callback removes it from the tracked list. The class also launches the pooled supply
 * plane relative to the camera.
 */
using game_common.net_msg;
using UnityEngine;
using System.Collections.Generic;

public class DropItemController : MonoBehaviour {

	private List<Vector3> mDropPosList = new List<Vector3>();
	
	private List<DropItem> mDropItems = new List<DropItem>();
	
	public List<DropItem> DropItems
	{
		get { return mDropItems; }
	}

	public void init()
	{
		// Positions are stored in child order, and AddItem reads them later by born_place.
		Transform place=transform.root.FindChild("/DropPlace");
		if(place!=null)
		{
			for (int i=0; i < place.childCount; i++)
			{
				Transform mPos=place.GetChild(i);
				mDropPosList.Add(mPos.position);
			}
		}

	}
	
	public void OnDropItemPickup(Transform trans)
	{
		DropItem item = trans.GetComponent<DropItem>();
		if(item != null)
		{
			mDropItems.Remove(item);
		}
	}

	public void AddAirPlane()
	{
		GameObject cameraGameObject = CameraSmoothFollow.GetMainCamera().gameObject;
		Quaternion rotation = Quaternion.Euler(0f, cameraGameObject.transform.eulerAngles.y, 0f);
		// The middle point is 10 units up and 50 units ahead along the camera's yaw, ignoring its
		// pitch.
		Vector3 middle = cameraGameObject.transform.position+Vector3.up*10f+rotation*Vector3.forward*50f;
		Vector3 startPos = middle+rotation*Vector3.left*150f;
		Vector3 targetPos = middle+rotation*Vector3.right*50f;
		// The right-hand point is passed as the start, so the plane flies 200 units, from 50 right
		// to 150 left of the middle, in 10 s.
		CreateAirPlane(targetPos, startPos, 10f);
	}
	
	public DropItem AddItem(PickItemInfo kInfo)
	{
		if(kInfo.born_place>0)
		{
			// born_place is 1-based, so 3 selects the third stored point.
			Vector3[] allDropPos = mDropPosList.ToArray();
			Vector3 downPos = allDropPos[kInfo.born_place-1];

			GameObject shield=PoolManager.Instance.CreateDropItem(kInfo.type);
			GameUtil.SetLayer(shield, 8);
			DropItem dropShieldItem=shield.GetComponent<DropItem>();
			dropShieldItem.StartDrop(kInfo, downPos, new DropItem.DropItemPickup(OnDropItemPickup));
			mDropItems.Add(dropShieldItem);
			return dropShieldItem;
		}else
		{
            Vector3 downPos = Vector3.zero;
			downPos.x = kInfo.pos_x;
			downPos.z = kInfo.pos_z;
			// pos_x and pos_z go through GameController.DecompressPos, with y starting at 0.
			downPos=GameController.instance.DecompressPos(downPos);
			
			GameObject shield=PoolManager.Instance.CreateDropItem(kInfo.type);
			GameUtil.SetLayer(shield, 8);
			DropItem dropShieldItem=shield.GetComponent<DropItem>();
			dropShieldItem.StartDrop(kInfo, downPos, new DropItem.DropItemPickup(OnDropItemPickup));
			mDropItems.Add(dropShieldItem);
			return dropShieldItem;
		}
	}
	
	public void SyncPickItem(uint itemId)
	{
		foreach(DropItem item in mDropItems)
		{
			if(item.data.id==itemId)
			{
				// PickupDropItem calls OnDropItemPickup, which removes the item from mDropItems;
				// the break leaves the loop before the enumerator moves on over the changed list.
				DungeonManager.instance.RemovePickItem(item.data);
				item.PickupDropItem();
				break;
			}
		}
	}
	
	private void CreateAirPlane(Vector3 startPos, Vector3 targetPos, float flyTime)
	{
        GameObject op = PoolManager.Instance.SpawnObject(PoolObjectType.AirPlane);
		AirPlane plane = op.GetComponent<AirPlane>();
		plane.StartFly(startPos, targetPos, flyTime);
	}
	
	private void PickupDropItem(Transform target)
	{
		mDropPosList.Add(target.position);
	}

	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.X))
		{
            BattleAlertIcon.Show(BattleAlertIcon.BattleAlertIconType.Energy, 15);
		}
	}
}
