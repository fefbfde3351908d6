/*
 * Bobs the object up and down around its start position on a one-second sine cycle with a height
 * of 0.2 units.
 */
using UnityEngine;

public class TutorialTargetPoint : MonoBehaviour
{
	Vector3 mDefaultPos;
	Transform mTrans;
	float mTimer;
	
	void Start()
	{
		mTimer = 0;
		mTrans = transform;
		mDefaultPos = mTrans.position;
	}
	
	void Update()
	{
		mTimer += Time.deltaTime;
		if (mTimer > 1.0f)
		{
			mTimer = 0.0f;
		}
		
		float offy = Mathf.Sin(360.0f * mTimer / 1.0f * Mathf.Deg2Rad) * 0.2f;
		mTrans.position = mDefaultPos + new Vector3(0.0f, offy, 0.0f);
	}
}
