/*
 * Lowers a pooled parachute from 10 units above a landing point at dropSpeed, then despawns it and
 * invokes the landing callback; ClearDrop removes that callback.
 */
using UnityEngine;

public class Parachute : MonoBehaviour 
{
	public delegate void DropDownHandler();
	
	private event DropDownHandler onDropDown;
	
	public Vector3 dropDownPosition;
	
	public float dropSpeed = 5f;
	
	private Transform mTransform;
	
	private bool isDrop = false;
	
	void Awake()
	{
		mTransform = transform;
	}
	
	void OnDestroy()
	{
		onDropDown = null;
	}
	
	public void ClearDrop()
	{
		onDropDown = null;
	}
	
	public void StartDrop(Vector3 downPos, DropDownHandler callback)
	{
		gameObject.SetActive(true);
        onDropDown = callback;
		
		this.dropDownPosition = downPos;
		
		// At the default speed of 5 units per second, the 10-unit fall takes 2 s.
		mTransform.position = this.dropDownPosition+Vector3.up*10f;
		
		isDrop = true;
		
		GameObject cameraGameObject = CameraSmoothFollow.GetMainCamera().gameObject;
		// Follows only the camera's yaw.
		mTransform.rotation = Quaternion.Euler(0f, cameraGameObject.transform.eulerAngles.y, 0f);
	}
	
	private void dropDown()
	{
		isDrop = false;
        // The callback runs after the despawn.
        PoolManager.DespawnObject(gameObject, false);
		
		if(onDropDown!=null)
		{
			onDropDown();
		}
	}
	
	void Update () 
	{
		if(isDrop)
		{
			Vector3 position = mTransform.position;
			position.y-=Time.deltaTime*dropSpeed;
			if(position.y<dropDownPosition.y)
			{
				dropDown();
			}else
			{
				mTransform.position=position;
			}
		}
	}
}
