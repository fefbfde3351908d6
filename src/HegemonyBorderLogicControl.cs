/*
 * Passes server responses for the hegemony panel to a logic component that is found by type name
 * at run time and driven only through reflection. On the first Visiable call it instantiates the
 * dynamic prefab under mOffset, attaches the logic component and keeps its runtime type in
 * mTypeLogic. Every later forwarding call then invokes a non-public instance method of that
 * component by name. The shared EnrollCommon.mAction value holds the matching state, and each
 * response handler writes it and then calls UpdateEnrollState to push it to the view.
 */
using UnityEngine;
using System;
using System.Reflection;
using SelvaVik.Client;
using ProtoBuf;

/// <summary>
/// 霸主界面数据处理类
/// </summary>
public class HegemonyBorderLogicControl: BaseUIControl
{

	#region 预设脚本绑定
	/// <summary>
	/// 根节点
	/// </summary>
	[SerializeField] private GameObject RootPanel;
	#endregion

	#region 成员变量
	/// <summary>
	/// 霸主界面控制类
	/// </summary>
	private System.Object mHegemonyControl;
	/// <summary>
	/// 动态逻辑脚本类型
	/// </summary>
	private Type  mTypeLogic;
	/// <summary>
	/// 缓存GameObject
	/// </summary>
	private GameObject mCacheObje;
	/// <summary>
	///动态实例脚步 管理类   
	/// </summary>
	private AssemblyManager assemblyMrg;

	/// <summary>
	/// 排行榜数据
	/// </summary>
	private game_common.net_msg.CommonListSummary[] mCommonListSummarys;

	/// <summary>
	/// 确认窗口
	/// </summary>
	private ComfirmWindow mComfirmWindow;
	#endregion

	#region 生命周期
	/// <summary>
	/// Hides the panel right after base setup so it stays hidden until Visiable is called. The
	/// dynamic logic component is not created here but on first display.
	/// </summary>
	void Awake () 
	{
		base.Awake();
		UnVisiable();
		assemblyMrg = AssemblyManager.Instance;
	}

	/// <summary>
	/// bUpdateView befor visiable 
	/// 将动态加载逻辑脚步从AWake 函数移动到Visiable
	/// </summary>
	new public void Visiable()
	{
		base.Visiable();
		// Runs once: after the first call mHegemonyControl is set, and later calls reuse the same
		// component and type.
		if(mHegemonyControl == null)
		{
			GameObject objectPrefab = PrefabPool.instance.GetPrefabByKeyName("CommonUI/HegemonyDynamic");
			mCacheObje = Instantiate(objectPrefab) as GameObject;
			Transform mTrans = mCacheObje.transform;
			mTrans.parent = mOffset.transform;
			mTrans.localPosition = Vector3.zero;
			mTrans.localRotation = Quaternion.identity;
			mTrans.localScale = Vector3.one;
			string dynamicTypeStr = "HegemonyDynamicLogic";
			mTypeLogic = assemblyMrg.GetClassTypeByName(dynamicTypeStr);
			// When AssemblyManager resolves the type name, the component is added by Type;
			// otherwise Unity's string overload is tried, and if that yields null the component is
			// looked up by name. mTypeLogic is then read from whatever instance was obtained, so
			// it matches the object that the reflection calls target.
			if(mTypeLogic != null)
			{
				mHegemonyControl = mCacheObje.AddComponent(mTypeLogic);
			}else{
				mHegemonyControl = mCacheObje.AddComponent(dynamicTypeStr);
			}
			
			if(mHegemonyControl == null)
			{
				mHegemonyControl = mCacheObje.GetComponent(dynamicTypeStr);
			}
			mTypeLogic = mHegemonyControl.GetType ();
		}

		// IsFrom1945View is set by UpdateHegemonyRank(PlayerSummary). When it is set, the flag is
		// cleared and OnClickRankBorderAction is invoked with a single null argument instead of
		// Init.
		if(!ViewManager.instance.IsFrom1945View)
		{
		    mTypeLogic.InvokeMember("Init",BindingFlags.Instance|BindingFlags.NonPublic|BindingFlags.InvokeMethod, null, mHegemonyControl, null);
		}else{
			ViewManager.instance.IsFrom1945View = false;
			object[] info = new object[1];
			mTypeLogic.InvokeMember("OnClickRankBorderAction",BindingFlags.Instance|BindingFlags.NonPublic|BindingFlags.InvokeMethod, null, mHegemonyControl, info);
		}
		GameUtil.Log((int)EnrollCommon.mAction);
		UpdateEnrollState();
	}

	void OnDestroy()
	{
		ClearMatchState();
	}
	#endregion
	
	#region 公有函数
	public void ClearMatchState()
	{
		EnrollCommon.mAction = EnrollState.UnMatching;
		UpdateEnrollState();
	}

	/// <summary>
	/// 响应 response 服务器发送的信息请求是否进入战斗。客户端接收到此信息后弹出是否进行活动匹配的弹窗
	/// </summary>
	/// <param name="response"></param>
	public void OnResponseEnterOrNotToMatch(game_common.net_msg.MsgEnterOrNotToMatch response)
	{
		// A window is created only while mComfirmWindow is null, so a request that arrives while
		// the field holds a window shows nothing new.
		if(mComfirmWindow == null) 
		{
			GameObject obj = Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/ComfirmInTime")) as GameObject;
			mComfirmWindow = obj.GetComponent<ComfirmWindow>();

			Dialog.ShowWindow(obj,true,true,DialogFadeType.FromCenter,(state) => 
			{
				// Ok sends answer 1 and sets MatchedSuccess; any other dialog state sends answer 2
				// and resets to UnMatching. Both replies echo the request's enrollid along with
				// the local player's id.
				if(state == DialogState.Ok)
				{
					AudioManager.instance.Play("checkboxf");
					ZalveLor client = ZalveLor.instance;
					game_common.net_msg.MsgEnterOrNotToMatch msg = new game_common.net_msg.MsgEnterOrNotToMatch();
					msg.enrollid = response.enrollid;
					msg.playerid = PlayerData.instance.playerInfo.playerid;
					msg.answer = 1;
					client.SendMsg(msg);
					EnrollCommon.mAction = EnrollState.MatchedSuccess;
					UpdateEnrollState();
				}else{
					ZalveLor client = ZalveLor.instance;
					game_common.net_msg.MsgEnterOrNotToMatch msg = new game_common.net_msg.MsgEnterOrNotToMatch();
					msg.enrollid = response.enrollid;
					msg.playerid = PlayerData.instance.playerInfo.playerid;
					msg.answer = 2;
					client.SendMsg(msg);
					EnrollCommon.mAction = EnrollState.UnMatching;
					UpdateEnrollState();
				}
			}
			,false);
			// The second placeholder of the message is filled with the fixed value 3.
			mComfirmWindow.ShowMessage(string.Format("活动[FFFF00]{0}[-]匹配成功,确认是否进入战场?([00DDDD]成功匹配进入战场将扣除燃油[-][FF5500]-{1}[-])",EnrollCommon.ActivityName1,3),EnrollCommon.ActivityName1,10f);
		}
	}

	public void OnResponseEnrollToMatch(game_common.net_msg.MsgEnrollToMatch response)
	{
		// State 0 is success, and action then picks the result: action 1 gives InMatching and any
		// other action gives UnMatching. A nonzero state gives UnMatching plus a centred error
		// alert.
		if(response.state == 0)
		{
			if(response.action == 1)
			{
				EnrollCommon.mAction = EnrollState.InMatching;
			}else{
				EnrollCommon.mAction = EnrollState.UnMatching;
			}
		}else
		{
			EnrollCommon.mAction = EnrollState.UnMatching;
			Dialog.Alert(StringUtil.MATCH_ERROR,Color.yellow,AlertType.CENTER,DialogFadeType.ToUp,3);
		}
		UpdateEnrollState();
	}

	/// <summary>
	/// 更新匹配状态
	/// </summary>
	private void UpdateEnrollState()
	{
		// Does nothing while hidden, since mTypeLogic is only set after the first Visiable. While
		// matching, the request-info button is made unclickable through Notice; otherwise it is
		// re-enabled. The current state is then passed to the logic component.
		if(IsVisiable)
		{
			if(EnrollCommon.mAction == EnrollState.InMatching)
			{
				Notice.OnRequestInfoClickable.Fire(false);
			}else{
				Notice.OnRequestInfoClickable.Fire(true);
			}
			//反射更新匹配状态
			object[] info = new object[] {EnrollCommon.mAction};
			mTypeLogic.InvokeMember("UpdateEnrollState",BindingFlags.Instance|BindingFlags.NonPublic|BindingFlags.InvokeMethod, null, mHegemonyControl, info);
		}
	}

	/// <summary>
	/// 根据响应的玩家信息 更新显示到排行版列表中
	/// </summary>
	/// <param name="response"></param>
	public void UpdateHegemonyRank(game_common.net_msg.CommonListSummary response)
	{
		if(mHegemonyControl != null && IsVisiable)
		{
			//反射刷新显示的 Item值
			object[] info = new object[] { response};
			mTypeLogic.InvokeMember("UpdateHegemonyRank",BindingFlags.Instance|BindingFlags.NonPublic|BindingFlags.InvokeMethod, null, mHegemonyControl, info);
		}
	}

	/// <summary>
	/// 根据响应的玩家信息 通知显示玩家详情
	/// </summary>
	/// <param name="response"></param>
	public void UpdateHegemonyRank(game_common.net_msg.PlayerSummary response)
	{
		if(mHegemonyControl != null && IsVisiable)
		{
			Notice.OnResponsePlayerSummary.Fire(response);
			ViewManager.instance.IsFrom1945View = true;
		}
	}

	/// <summary>
	/// 更新排行榜列表
	/// </summary> 
	/// <param name="response"></param>
	public void UpdateHegemonyRankList(game_common.net_msg.MsgResponseCommonList response)
	{
		// The array is stored before the visibility check, so the latest list is kept even when
		// the panel is hidden and nothing is forwarded.
		mCommonListSummarys = response.list.ToArray();
		//反射刷新显示的 ItemList值
		object[] info = new object[] { mCommonListSummarys};
		if(mHegemonyControl != null && IsVisiable)
		{
			mTypeLogic.InvokeMember("UpdateHegemonyRankList",BindingFlags.Instance|BindingFlags.NonPublic|BindingFlags.InvokeMethod, null, mHegemonyControl, info);
		}
	}
	#endregion
}
