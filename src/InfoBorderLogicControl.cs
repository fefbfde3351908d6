/*
 * Forwards player-info updates to a logic component that is located by type name at run time and
 * called only through reflection. Awake instantiates the dynamic prefab under mOffset, attaches
 * the component, runs its InitEvent, and subscribes to name-change and head-change messages that
 * OnDestroy unsubscribes. Showing and hiding go through an OffsetFadeWindow when one exists among
 * the children. Hiding starts a fade-out, and the panel is only hidden for real once the fade
 * reports the Close phase.
 */
using UnityEngine;
using System;
using System.Reflection;
using SelvaVik.Client;
using ProtoBuf.Net;
using game_common.net_msg;

/// <summary>
/// 玩家信息数据逻辑
/// </summary>
public class InfoBorderLogicControl : BaseUIControl
{
	[SerializeField] private GameObject RootPanel;
	private OffsetFadeWindow mFadeWindow;
	private System.Object mInfoControl;
	private Type     mInfoLogic;
	/// <summary>
	/// 缓存GameObject
	/// </summary>
	private GameObject mCacheObje;
	/// <summary>
	///动态实例脚步 管理类   
	/// </summary>
	private AssemblyManager assemblyMrg;

	void Awake () 
	{
		// Starts as this object and is then replaced by the instantiated prefab in
		// InitInfoTypeLogic, because the dynamic component is built during Awake.
		mCacheObje = this.gameObject;
		base.Awake();
		assemblyMrg = AssemblyManager.Instance;
		mFadeWindow = GetComponentInChildren<OffsetFadeWindow>();
		// Subscribed here and removed in OnDestroy, so that fade completion can finish hiding the
		// panel.
		if(mFadeWindow != null) mFadeWindow.OnFadeFinishCallback += OnFadeFinish;
		AddOrRemoveListeners(true);
		InitInfoTypeLogic();
	}
	private void InitInfoTypeLogic()
	{
		//如果是第一次动态加载 为空 
		if(mInfoControl == null || mInfoLogic == null)
		{
			GameObject objectPrefab = PrefabPool.instance.GetPrefabByKeyName("CommonUI/InfoDynamic");
			mCacheObje = Instantiate(objectPrefab) as GameObject;
			Transform mTrans = mCacheObje.transform;
			mTrans.parent = mOffset.transform;
			mTrans.localPosition = Vector3.zero;
			mTrans.localRotation = Quaternion.identity;
			mTrans.localScale = Vector3.one;
			GameUtil.RefreshShader(mCacheObje);
			string dynamicTypeStr = "PlayerInfoDynamicControl";
			mInfoLogic = assemblyMrg.GetClassTypeByName(dynamicTypeStr);
			// Adds the component by Type when AssemblyManager resolves the name, and by the string
			// overload otherwise. If either the type or the component is still missing, the
			// component is fetched by name and its runtime type becomes mInfoLogic.
			if(mInfoLogic != null)
			{
				mInfoControl = mCacheObje.AddComponent(mInfoLogic);
			}else{
				mInfoControl = mCacheObje.AddComponent(dynamicTypeStr);
			}
			if(mInfoLogic == null || mInfoControl == null)
			{
				if(mInfoControl == null) 
				{
					mInfoControl = mCacheObje.GetComponent(dynamicTypeStr);
				}
				mInfoLogic = mInfoControl.GetType ();
			}
		}

		// InitEvent is invoked every time this method runs, not only when the component is first
		// created.
		if(mInfoLogic != null && mInfoControl != null)
		{
			mInfoLogic.InvokeMember("InitEvent",BindingFlags.Instance|BindingFlags.NonPublic|BindingFlags.InvokeMethod, null, mInfoControl, null);
		}
		
	}

	void OnDestroy()
	{
		AddOrRemoveListeners(false);
		if(mFadeWindow != null) mFadeWindow.OnFadeFinishCallback -= OnFadeFinish;
	}

	private void AddOrRemoveListeners(bool bVal)
	{
		ZalveLor.instance.AddOrRemoveListener<MsgChangeName>(OnResponseChangeName,bVal);
		ZalveLor.instance.AddOrRemoveListener<MsgChangeHeadType>(OnResponseChangeHeadType,bVal);
	}

	/// <summary>
	/// 玩家显示
	/// </summary>
	new public void Visiable()
	{
		base.Visiable();
		if(mFadeWindow != null) mFadeWindow.Fade(true,DialogFadeType.FromUp);
	}


	/// <summary>
	/// 玩家隐藏
	/// </summary>
	new public void UnVisiable()
	{
		// Only a window that is currently Showing is faded out; in any other phase, or with no
		// fade window, the panel hides at once.
		if(mFadeWindow != null && mFadeWindow.Phase == OffsetFadeWindow.DialogPhase.Showing)
		{
			mFadeWindow.Fade(false,DialogFadeType.FromUp);
		}else{
			base.UnVisiable();
		}
	}
	private void OnFadeFinish()
	{
		// Fade-ins also end here, so the phase check keeps a finished fade-in from hiding the
		// panel.
		if(mFadeWindow.Phase == OffsetFadeWindow.DialogPhase.Close)
		{
			base.UnVisiable();
		}
	}

	/// <summary>
	/// 根据响应的玩家信息 更新显示到玩家信息面板中
	/// </summary>
	/// <param name="playerInfo"></param>
	public void UpdateData(PlayerInfo playerInfo)
	{
		// Both UpdateData overloads invoke a method named UpdateData, and reflection picks the
		// target overload from the runtime type of the single argument.
		if(mInfoControl != null && mInfoLogic != null)
		{
			//反射刷新显示的 Item值
			object[] info = new object[] { playerInfo};
			mInfoLogic.InvokeMember("UpdateData",BindingFlags.Instance|BindingFlags.NonPublic|BindingFlags.InvokeMethod, null, mInfoControl, info);
		}else{
			GameUtil.LogError("PlayerInfo error");
		}
	}

	public void UpdateData(MsgResponCriticalEle responCriticalEle)
	{
		if(mInfoControl != null && mInfoLogic != null)
		{
			//反射刷新显示的 Item值
			object[] info = new object[] { responCriticalEle};
			mInfoLogic.InvokeMember("UpdateData",BindingFlags.Instance|BindingFlags.NonPublic|BindingFlags.InvokeMethod, null, mInfoControl, info);
		}else{
			GameUtil.LogError("PlayerInfo error");
		}
	}

	/// <summary>
	/// 当战场处于势力战战场模式的时候 关闭信息条显示
	/// when hegemonyMap the infoCtrl will be disappeared
	/// </summary>
	public override void UpdateView (int view)
	{
		// Any view other than LEGION_WAR_VIEW shows the panel, and showing includes the fade-in.
		if(view == ViewManager.LEGION_WAR_VIEW)
		{
			UnVisiable();
		}else{
			Visiable();
		}
	}

	/// <summary>
	/// 通知返回按钮所在的界面
	/// </summary>
	/// <param name="view"></param>
	public void UpdateReturnView(int view)
	{
		if(mInfoControl != null && mInfoLogic != null)
		{
			//反射刷新显示的 Item值
			object[] info = new object[] { view};
			mInfoLogic.InvokeMember("UpdateReturnView",BindingFlags.Instance|BindingFlags.NonPublic|BindingFlags.InvokeMethod, null, mInfoControl, info);
		}else{
			GameUtil.LogError("PlayerInfo error");
		}
	}

	/// <summary>
	/// 更新邮箱未读state
	/// </summary>
	public void UpdateMailState(int num)
	{
		if(mInfoControl != null && mInfoLogic != null)
		{
			//反射刷新显示的 Item值
			object[] info = new object[] { num};
			mInfoLogic.InvokeMember("UpdateMailState",BindingFlags.Instance|BindingFlags.NonPublic|BindingFlags.InvokeMethod, null, mInfoControl, info);
		}else{
			GameUtil.LogError("PlayerInfo error");
		}
	}

	/// <summary>
	/// 反射 响应改名
	/// </summary>
	/// <param name="msg"></param>
	/// <param name="target"></param>
	private void OnResponseChangeName(Msg msg, MsgRouter target)
	{
		// Unlike the public forwarders, this checks only mInfoLogic before invoking, and the cast
		// result is passed on as is.
		MsgChangeName response = msg as MsgChangeName;
		if(mInfoLogic != null)
		{
			object[] info = new object[] { response};
			mInfoLogic.InvokeMember("OnResponseChangeName",BindingFlags.Instance|BindingFlags.NonPublic|BindingFlags.InvokeMethod, null, mInfoControl, info);
		}
	}

	/// <summary>
	/// 反射 响应改变头像
	/// </summary>
	/// <param name="msg"></param>
	/// <param name="target"></param>
	private void OnResponseChangeHeadType(Msg msg, MsgRouter target)
	{
		MsgChangeHeadType response = msg as MsgChangeHeadType;
		if(mInfoLogic != null)
		{
			object[] info = new object[] { response};
			mInfoLogic.InvokeMember("OnResponseChangeHeadType",BindingFlags.Instance|BindingFlags.NonPublic|BindingFlags.InvokeMethod, null, mInfoControl, info);
		}
	}
}
