/*
 * Runs the player and guild rank screen through a logic component that it creates at run time and
 * calls only by reflection. Visiable instantiates the rank info prefab under mOffset on first
 * show, attaches the logic type found by name, and calls its Initilize. Network rank replies and
 * the public Response methods then pass their data to its UpdateRankPlayerInfo or
 * UpdateRankGuildInfo. Until the first Visiable, mRankInfoControl is null and each forwarding call
 * is skipped. It also keeps three shared rank timers running while enabled.
 */
using UnityEngine;
using System.Reflection;

public class RankLogicController : BaseUIControl 
{
	/// <summary>
	/// The logic component instance; stays null until the first Visiable and is reused after that.
	/// </summary>
	private object mRankInfoControl = null;
	/// <summary>
	/// Runtime type of that component, used as the target type of each InvokeMember call.
	/// </summary>
	private System.Type mRankInfoLogic = null; 
    /// <summary>
    /// Holds this GameObject from Awake on, then the instantiated prefab once Visiable has run.
    /// </summary>
    private GameObject mCacheObje = null;
    private AssemblyManager assemblyMrg;
	
	void Awake()
	{
        mCacheObje = gameObject;
		base.Awake();
        
        assemblyMrg = AssemblyManager.Instance;
		
		// Five response listeners are added here and the same five are removed in OnDestroy, so
		// the two lists must stay matched.
		SelvaVik.Client.ZalveLor.instance.AddMessageListener<game_common.net_msg.MsgResponseTopList>(OnResponseTopList);
		SelvaVik.Client.ZalveLor.instance.AddMessageListener<game_common.net_msg.MsgResponseRank>(OnResponseRank);
        SelvaVik.Client.ZalveLor.instance.AddMessageListener<game_common.net_msg.MsgResponseGuildTopList>(OnResponseGuildTopList);
        SelvaVik.Client.ZalveLor.instance.AddMessageListener<game_common.net_msg.MsgResponseGuildSummary>(OnResponseGuildSummary);
        SelvaVik.Client.ZalveLor.instance.AddMessageListener<game_common.net_msg.MsgResponseGuildData>(OnResponseGuildData);
    }
    
    public override void UpdateView(int view)
    {
        base.UpdateView(view);
        // Shown only for the player rank and guild rank views, and hidden for any other view.
        if ((int)ConstInt.ViewType.VT_RANK_PLAYER == view || (int)ConstInt.ViewType.VT_RANK_GUID == view)
            Visiable();
        else
            UnVisiable();
    }
	
	void OnEnable()
	{
		// Each enable restarts the three rank timers at 60, and Update adds frame time to them;
		// for example, 2 seconds after enabling each one reads about 62.
		ActivityCommon.PlayerRankTimer[(int)Const.RankType.RT_GOLD] = 60f;
		ActivityCommon.PlayerRankTimer[(int)Const.RankType.RT_ARENAPOINT] = 60f;
		ActivityCommon.PlayerRankTimer[(int)Const.RankType.RT_STRENGTH] = 60f;
	}

	void Update()
	{
		ActivityCommon.PlayerRankTimer[(int)Const.RankType.RT_GOLD] += Time.deltaTime;
		ActivityCommon.PlayerRankTimer[(int)Const.RankType.RT_ARENAPOINT] += Time.deltaTime;
		ActivityCommon.PlayerRankTimer[(int)Const.RankType.RT_STRENGTH] += Time.deltaTime;
	}
	
	void OnDestroy()
	{
		SelvaVik.Client.ZalveLor.instance.RemoveMessageListener<game_common.net_msg.MsgResponseTopList>(OnResponseTopList);
		SelvaVik.Client.ZalveLor.instance.RemoveMessageListener<game_common.net_msg.MsgResponseRank>(OnResponseRank);
        SelvaVik.Client.ZalveLor.instance.RemoveMessageListener<game_common.net_msg.MsgResponseGuildTopList>(OnResponseGuildTopList);
        SelvaVik.Client.ZalveLor.instance.RemoveMessageListener<game_common.net_msg.MsgResponseGuildSummary>(OnResponseGuildSummary);
        SelvaVik.Client.ZalveLor.instance.RemoveMessageListener<game_common.net_msg.MsgResponseGuildData>(OnResponseGuildData);
    }
	
	// 个人排行
	void OnResponseTopList(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target)
	{
        // Forwards the list with a null second argument; OnResponseRank passes the mirror shape, a
        // null list and the whole reply.
        Dialog.CloseWaiting();
		game_common.net_msg.MsgResponseTopList rsp = msg as game_common.net_msg.MsgResponseTopList;
		
		if(mRankInfoControl != null)
		{
			object[] args =new object[2]{rsp.list.ToArray(),null};
			// With these flags only a non-public instance method of this name is found; renaming
			// it or making it public makes InvokeMember throw MissingMethodException at run time.
			mRankInfoLogic.InvokeMember("UpdateRankPlayerInfo",
				                            BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance,
				                            null , mRankInfoControl , args);
		}
	}

	// 个人排行
	void OnResponseRank(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target)
	{
        Dialog.CloseWaiting();

        game_common.net_msg.MsgResponseRank rsp = msg as game_common.net_msg.MsgResponseRank;

		if (mRankInfoControl != null)
		{
			game_common.net_msg.TopListData[] arr = new game_common.net_msg.TopListData[0];
			object[] args = new object[2] { null, rsp };
			mRankInfoLogic.InvokeMember("UpdateRankPlayerInfo",
				                            BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance,
				                             null , mRankInfoControl , args);
		}
	}
	
    public void ResponseCommonList(game_common.net_msg.CommonListSummary[] list, game_common.net_msg.CommonListSummary summary)
    {
        // Unlike the network handlers, this also requires the screen to be visible. It passes
        // CommonListSummary arguments to the same method name that the handlers call with
        // TopListData, and InvokeMember matches against the runtime argument types.
        if(mRankInfoControl != null && IsVisiable)
        {
            game_common.net_msg.TopListData[] listAll = new game_common.net_msg.TopListData[0];
            object[] args = new object[2] { list,summary };
            mRankInfoLogic.InvokeMember("UpdateRankPlayerInfo",
                                         BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance,
                                         null, mRankInfoControl, args);
        }

    }

    public void ResponseRankReward()
    {
        if (mRankInfoControl != null && IsVisiable)
        {
            // Invoked with no arguments, so the target must be a parameterless non-public method.
            mRankInfoLogic.InvokeMember("ResponseRankReward",
                                         BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance,
                                         null, mRankInfoControl, null);
        }       
    }


    void OnResponseGuildTopList(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target)
    {
        Dialog.CloseWaiting();

        game_common.net_msg.MsgResponseGuildTopList rsp = msg as game_common.net_msg.MsgResponseGuildTopList;

        if(mRankInfoControl != null)
        {
			// Guild list replies go to UpdateRankGuildInfo as (list, null); OnResponseGuildSummary
			// passes (null, summary).
			object[] args =new object[2]{rsp.list.ToArray(),null};
			mRankInfoLogic.InvokeMember("UpdateRankGuildInfo",
				                            BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance,
				                            null , mRankInfoControl , args);
        }
    }

	void OnResponseGuildSummary(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target)
	{
        Dialog.CloseWaiting();
        game_common.net_msg.MsgResponseGuildSummary rsp = msg as game_common.net_msg.MsgResponseGuildSummary;

        // Summaries are forwarded only while the guild rank view is the current view state.
        if (mRankInfoControl != null && ViewManager.instance.ViewState == (int)ConstInt.ViewType.VT_RANK_GUID)
        {
            object[] args = new object[2]{null,rsp};
            mRankInfoLogic.InvokeMember("UpdateRankGuildInfo",
                                        BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance,
                                        null , mRankInfoControl , args);
        } 
	}
	
	void OnResponseGuildData(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target)
	{
        Dialog.CloseWaiting();

        game_common.net_msg.MsgResponseGuildData rsp = msg as game_common.net_msg.MsgResponseGuildData;

        if (mRankInfoControl != null)
        { 

        }
	}

    public void Visiable()
    {
        base.Visiable();
        // The prefab and the logic component are built only on the first show; later calls reuse
        // them and run Initilize again.
        if (mRankInfoControl == null)
        {
            GameObject prefabinfo = PrefabPool.instance.GetPrefabByKeyName("CommonUI/RankInfoDynamic");
            mCacheObje = Instantiate(prefabinfo) as GameObject;
            Transform tr = mCacheObje.transform;
            // Parented under mOffset with identity local position, rotation and scale, so it sits
            // at that object's origin.
            tr.parent = mOffset.transform;
            tr.localPosition = Vector3.zero;
            tr.localRotation = Quaternion.identity;
            tr.localScale = Vector3.one;
            GameUtil.RefreshShader(mCacheObje);

            string logicName = "RankInfoDynamicLogic";
            // The logic type is looked up by name through AssemblyManager; if that lookup fails,
            // the component is added by its class name string instead.
            mRankInfoLogic = assemblyMrg.GetClassTypeByName(logicName);
            if ( mRankInfoLogic != null )
            {
                mRankInfoControl = mCacheObje.AddComponent(mRankInfoLogic);
            }
            else
            {
                mRankInfoControl = mCacheObje.AddComponent(logicName);
            }
            // If the type or the component is still missing, the component is fetched by name and
            // mRankInfoLogic is taken from its actual type.
            if ( mRankInfoLogic == null || mRankInfoControl == null )
            {
                if ( mRankInfoControl == null )
                {
                    mRankInfoControl = mCacheObje.GetComponent(logicName);
                }
                mRankInfoLogic = mRankInfoControl.GetType();
            }
        }

        // Runs on every Visiable call, not only the first one.
        mRankInfoLogic.InvokeMember("Initilize",
            BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic,
            null, mRankInfoControl, null);
    }
    public void ShowPlayerRank()
    {
        // Before the first Visiable these requests do nothing.
        if(mRankInfoControl != null)
        {
            mRankInfoLogic.InvokeMember("RequestRankPlayerInfo",
                                        BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance,
                                        null, mRankInfoControl, null);
        }
    }
    public void ShowGuildRank()
    {
        if(mRankInfoControl != null)
        {
            mRankInfoLogic.InvokeMember("RequestRankGuildInfo",
                                        BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance,
                                        null, mRankInfoControl, null);
        }
    }
}
