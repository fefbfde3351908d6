/*
 * Switches objects on and off as TutorialManager reports state changes. TutorialVisible shows its
 * object either from a chosen state onward or only during that exact state. Each subclass picks
 * the state in Awake, and the aim targets also pick exact-match mode. TutorialUnvisible instead
 * hides its object whenever IsPlayTutorial is true.
 */
using UnityEngine;

public class TutorialVisible : TutorialMonoBehaviour
{
	//当游戏进入该状态之后，该物体显示
	protected bool mVisibleAfterState = true;
	protected TutorialManager.TutorialState mVisibleState = TutorialManager.TutorialState.Finish;

	protected override void OnTutorialStateChange (TutorialManager.TutorialState state)
	{
		base.OnTutorialStateChange (state);

		if (mVisibleAfterState)
		{
			// This compares enum integer values, so it depends on TutorialState's declaration
			// order. For example, TutorialMoveVisible shows in Move1 and every higher-valued
			// state.
			gameObject.SetActive((int)state >= (int)mVisibleState);
		}
		else
		{
			gameObject.SetActive(state == mVisibleState);
		}
	}
}

//瞄准目标0：消失区
public class TutorialAimTarget0Visible : TutorialVisible
{
	void Awake()
	{
		mVisibleAfterState = false;
		mVisibleState = TutorialManager.TutorialState.Aim0;
	}
}

//瞄准目标1：掉落物区
public class TutorialAimTarget1Visible : TutorialVisible
{
	void Awake()
	{
		mVisibleAfterState = false;
		mVisibleState = TutorialManager.TutorialState.Aim1;
	}
}

//瞄准目标2：自爆区
public class TutorialAimTarget2Visible : TutorialVisible
{
	void Awake()
	{
		mVisibleAfterState = false;
		mVisibleState = TutorialManager.TutorialState.Aim2;
	}
}

//瞄准目标3：攻击强化区
public class TutorialAimTarget3Visible : TutorialVisible
{
	void Awake()
	{
		mVisibleAfterState = false;
		mVisibleState = TutorialManager.TutorialState.Aim3;
	}
}

public class TutorialMoveVisible : TutorialVisible
{
	void Awake()
	{
		mVisibleState = TutorialManager.TutorialState.Move1;
	}
}

public class TutorialUnvisible : TutorialMonoBehaviour
{
	
	protected override void OnTutorialStateChange (TutorialManager.TutorialState state)
	{
		base.OnTutorialStateChange (state);
		
		if (TutorialManager.Instance.IsPlayTutorial)
		{
			gameObject.SetActive(false);
		}		else		{
			gameObject.SetActive(true);
		}
	}
}
