/*
 * Shows a target marker and runs the stored callback once when any collider enters its trigger,
 * then destroys itself.
 */
using UnityEngine;
using System;

public class TutorialMoveTarget : MonoBehaviour
{
	
	private Action onMainRoleArrive;
	
	public void Show(Action callback)
	{
		gameObject.SetActive(true);
		onMainRoleArrive = callback;
	}
	void OnTriggerEnter(Collider collision)
	{
		if(onMainRoleArrive != null)
		{
			onMainRoleArrive();
			onMainRoleArrive = null;
		}
		Destroy(gameObject);
	}

}
