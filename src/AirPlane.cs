/*
 * Flies a pooled plane in a straight horizontal line from a start point to a target point over a
 * fixed time, playing its sound at launch, then hides it and returns it to the pool.
 */
using UnityEngine;
using System;

public class AirPlane : MonoBehaviour 
{
	private bool isFly = false;
	
	private float mFlyTime;
	
	private float mFlyTimer;
	
	private float mFlySpeed;
	
	private Vector3 mFlyDir = Vector3.zero;
	
	public void StartFly(Vector3 startPos, Vector3 targetPos, float flyTime)
	{
		gameObject.SetActive(true);
		
		transform.position = startPos;
		
		mFlyTime = flyTime;
		// Speed is distance over time, e.g. 200 units in 10 s gives 20 units per second.
		mFlySpeed = Vector3.Distance(targetPos, startPos) / flyTime;
		
		mFlyDir = targetPos - startPos;
        mFlyDir.y = 0f;
		mFlyDir.Normalize();
		
		transform.forward = mFlyDir;

		mFlyTimer = 0f;
		isFly = true;
        SoundManager.Instance.PlayAirPlane();
	}
	
	private void Update()
	{
		if(isFly)
		{
			float deltaTime = Time.deltaTime;
			mFlyTimer+=deltaTime;
			if(mFlyTimer<mFlyTime)
			{
				transform.position+=(mFlySpeed*mFlyDir)*deltaTime;
			}else
			{
				isFly=false;
				gameObject.SetActive(false);
                PoolManager.DespawnObject(gameObject, false);
			}
		}
	}
}
