/*
 * Controls the player information view. It requests a player's summary from the server, keeps the
 * latest PlayerSummary, and hands it to a view logic component that is resolved at run time and
 * called only through reflection. Start registers network and notice listeners, and OnDestroy
 * removes them. Visiable builds the dynamic prefab and its component on first show; later server
 * responses reach that component through public methods of the same name. A rank item click sends
 * the request and marks the player info view as pending, which the response handlers check before
 * refreshing.
 */
using System;
using System.Reflection;
using UnityEngine;
using game_common.net_msg;
using SelvaVik.Client;
using ProtoBuf.Net;
using MsgHandler = ProtoBuf.Net.MsgRouter.MsgHandler;

public class PlayerInfoLogicController : BaseUIControl
{
	/// <summary>
	/// The delegate is static so any code can raise a player click; each controller subscribes in
	/// Start and unsubscribes in OnDestroy.
	/// </summary>
	public static PlayerInfoLogicController.ClickPlayerRankItem onClickPlayerRankItem;

	/// <summary>
	/// Holds the latest summary from a friend, top or notice response; VisiableChange passes it to
	/// the dynamic component.
	/// </summary>
	private PlayerSummary ShowPlayerData;

	private object mInfoControl;

	private Type mInfoLogic;

	private GameObject mCacheObje;

	private AssemblyManager assemblyMrg;

	/// <summary>
	/// mCacheObje first points at this object and is replaced by the instantiated prefab in
	/// Visiable.
	/// </summary>
	private void Awake()
	{
		this.mCacheObje = base.gameObject;
		base.Awake();
		this.assemblyMrg = AssemblyManager.Instance;
		this.UnVisiable();
	}

	private void Start()
	{
		ZalveLor.instance.AddMessageListener<MsgResponseTopSummary>(new MsgHandler(this.OnResponseTopSummary));
		ZalveLor.instance.AddMessageListener<MsgChangeNameNeedMoney>(new MsgHandler(this.OnResponseChangeNameNeedMoney));
		ZalveLor.instance.AddMessageListener<MsgChangeName>(new MsgHandler(this.OnResponseChangeName));
		ZalveLor.instance.AddMessageListener<MsgChangeHeadType>(new MsgHandler(this.OnResponseChangeHeadType));
		ZalveLor.instance.AddMessageListener<MsgResponseFriendSummary>(new MsgHandler(this.OnResponseFriendSummary));
        ZalveLor.instance.AddMessageListener<MsgChangeSignInfo>(new MsgHandler(OnResponseChangeSignInfo));

        // OnDestroy removes this with a new delegate for the same method and target, which C#
        // delegate subtraction treats as equal.
        PlayerInfoLogicController.onClickPlayerRankItem += new PlayerInfoLogicController.ClickPlayerRankItem(this.OnClickPlayerRankItem);
        Notice.OnResponsePlayerSummary.Listen(new Notice.NoticeFun<PlayerSummary>(this.OnResponsePlayerSummary));
    }

    /// <summary>
    /// A response that arrives before Visiable has resolved the component is dropped, since
    /// mInfoLogic is still null; the two name-change handlers behave the same way.
    /// </summary>
    private void OnResponseChangeHeadType(Msg msg, MsgRouter target)
    {
        MsgChangeHeadType msgChangeHeadType = msg as MsgChangeHeadType;
        if (this.mInfoLogic != null)
        {
            object[] parameters = new object[]
            {
                msgChangeHeadType
            };
            this.mInfoLogic.InvokeMember("OnResponseChangeHeadType", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, this.mInfoControl, parameters);
        }
    }

    private void OnResponseChangeSignInfo(Msg msg,MsgRouter target)
    {
        MsgChangeSignInfo info = msg as MsgChangeSignInfo;
        // A ret of 1 re-requests the player's own summary, which also marks the player info view
        // as pending.
        if (info.ret == 1)
        {
            //设置成功，请求个人数据
            this.OnClickPlayerRankItem(PlayerData.instance.playerId);
        }
    }
    private void OnResponseFriendSummary(Msg msg, MsgRouter target)
    {
        Dialog.CloseWaiting();
        MsgResponseFriendSummary msgResponseFriendSummary = msg as MsgResponseFriendSummary;
        // The response is used only while the player info view is current or pending; otherwise it
        // is discarded after the waiting dialog closes.
        if (ViewManager.instance.ViewNextState != ViewManager.PLAYER_INFO_VIEW && ViewManager.instance.ViewState != ViewManager.PLAYER_INFO_VIEW)
        {
            return;
        }

        this.ShowPlayerData = msgResponseFriendSummary.summary;
        Notice.OnShowDeltailInfoView.Fire(true);
        this.VisiableChange(true);
    }

    /// <summary>
    /// Stores the summary and raises the detail view notice, but does not push the data to the
    /// dynamic component here.
    /// </summary>
    private void OnResponsePlayerSummary(PlayerSummary response)
    {
        this.ShowPlayerData = response;
        Notice.OnShowDeltailInfoView.Fire(true);
    }

    /// <summary>
    /// The waiting dialog gets a 10-second timeout. Setting ViewNextState records the pending view
    /// that the friend and top summary handlers check.
    /// </summary>
    private void OnClickPlayerRankItem(uint playerID)
    {
        Dialog.ShowWaiting(string.Empty, 10f);
        MsgRequestFriendSummary msgRequestFriendSummary = new MsgRequestFriendSummary();
        msgRequestFriendSummary.playerid = playerID;
        ZalveLor.instance.SendMsg(msgRequestFriendSummary);
        ViewManager.instance.ViewNextState = ViewManager.PLAYER_INFO_VIEW;
    }

    /// <summary>
    /// The null check covers teardown after the network singleton is gone; the static delegate and
    /// the notice listener are released in every case.
    /// </summary>
    private void OnDestroy()
    {
        if (ZalveLor.instance != null)
        {
            ZalveLor.instance.RemoveMessageListener<MsgResponseTopSummary>(new MsgHandler(this.OnResponseTopSummary));
            ZalveLor.instance.RemoveMessageListener<MsgChangeNameNeedMoney>(new MsgHandler(this.OnResponseChangeNameNeedMoney));
            ZalveLor.instance.RemoveMessageListener<MsgChangeName>(new MsgHandler(this.OnResponseChangeName));
            ZalveLor.instance.RemoveMessageListener<MsgChangeHeadType>(new MsgHandler(this.OnResponseChangeHeadType));
            ZalveLor.instance.RemoveMessageListener<MsgResponseFriendSummary>(new MsgHandler(this.OnResponseFriendSummary));

            ZalveLor.instance.RemoveMessageListener<MsgChangeSignInfo>(new MsgHandler(this.OnResponseChangeSignInfo));
        }
        this.ShowPlayerData = null;
        PlayerInfoLogicController.onClickPlayerRankItem -= new PlayerInfoLogicController.ClickPlayerRankItem(this.OnClickPlayerRankItem);
        Notice.OnResponsePlayerSummary.Release(new Notice.NoticeFun<PlayerSummary>(this.OnResponsePlayerSummary));
    }

    /// <summary>
    /// Shows this view only for PLAYER_INFO_VIEW and hides it for every other view id.
    /// </summary>
    public override void UpdateView(int view)
    {
        base.UpdateView(view);
        if (view == ViewManager.PLAYER_INFO_VIEW)
        {
            this.Visiable();
        }
        else
        {
            this.UnVisiable();
        }
    }

    public void Visiable()
    {
        base.Visiable();

        // The prefab and component are created once; later calls reuse them and only rerun
        // OnInitialize.
        if (this.mInfoControl == null || this.mInfoLogic == null)
        {
            GameObject original = PrefabPool.instance.GetPrefabByKeyName("CommonUI/PlayerInfoDynamic");
            this.mCacheObje = (UnityEngine.Object.Instantiate(original) as GameObject);
            Transform cacheTransform = this.mCacheObje.transform;
            // Parents the instance under mOffset with a reset local position, rotation and scale,
            // then moves it and its children to layer 19.
            cacheTransform.parent = base.mOffset.transform;
            cacheTransform.localPosition = Vector3.zero;
            cacheTransform.localRotation = Quaternion.identity;
            cacheTransform.localScale = Vector3.one;
            NGUITools.SetLayer(this.mCacheObje, 19);
            GameUtil.RefreshShader(this.mCacheObje);

            string text = "PlayerDetailInfoDynamicControl";
            this.mInfoLogic = this.assemblyMrg.GetClassTypeByName(text);

            if (this.mInfoLogic != null)
            {
                this.mInfoControl = this.mCacheObje.AddComponent(this.mInfoLogic);
            }
            else
            {
                this.mInfoControl = this.mCacheObje.AddComponent(text);
            }

            // When the type lookup failed, the type is taken from the component added or found by
            // name, so later reflective calls have a type to use.
            if (this.mInfoLogic == null || this.mInfoControl == null)
            {
                if (this.mInfoControl == null)
                {
                    this.mInfoControl = this.mCacheObje.GetComponent(text);
                }
                this.mInfoLogic = this.mInfoControl.GetType();
            }
        }

        if (this.mInfoControl != null && this.mInfoControl != null)
        {
            // Runs on every show, with no arguments.
            this.mInfoLogic.InvokeMember("OnInitialize", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, this.mInfoControl, null);
        }
    }

    private void OnResponseChangeNameNeedMoney(Msg msg, MsgRouter target)
    {
        MsgChangeNameNeedMoney msgChangeNameNeedMoney = msg as MsgChangeNameNeedMoney;
        if (this.mInfoLogic != null)
        {
            object[] parameters = new object[]
            {
                msgChangeNameNeedMoney
            };
            this.mInfoLogic.InvokeMember("OnResponseChangeNameNeedMoney", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, this.mInfoControl, parameters);
        }
        Dialog.CloseWaiting();
    }

    private void OnResponseChangeName(Msg msg, MsgRouter target)
    {
        MsgChangeName msgChangeName = msg as MsgChangeName;
        if (this.mInfoLogic != null)
        {
            object[] parameters = new object[]
            {
                msgChangeName
            };
            this.mInfoLogic.InvokeMember("OnResponseChangeName", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, this.mInfoControl, parameters);
        }
    }

    private void OnResponseTopSummary(Msg msg, MsgRouter target)
    {
        Dialog.CloseWaiting();
        MsgResponseTopSummary msgResponseTopSummary = msg as MsgResponseTopSummary;
        // A non-empty fail_reason shows a message dialog and leaves ShowPlayerData unchanged.
        if (!string.IsNullOrEmpty(msgResponseTopSummary.fail_reason))
        {
            Dialog.ShowMessage(msgResponseTopSummary.fail_reason, "提示", null,
                "确定",
                "取消");
            return;
        }
        this.ShowPlayerData = msgResponseTopSummary.data;

        // Only the local player's own summary is copied into FriendsManager.
        if (this.ShowPlayerData.playerid == PlayerData.instance.playerId)
        {
            FriendsManager.instance.UpdateFriendSummary(msgResponseTopSummary.data);
        }
        // A pending player info view is switched to here, but the refresh below runs only if
        // ViewState already equals the player info view.
        if (ViewManager.instance.ViewNextState == ViewManager.PLAYER_INFO_VIEW)
        {
            Notice.OnSwitchToView.Fire(ViewManager.PLAYER_INFO_VIEW);
        }

        if (ViewManager.instance.ViewState != ViewManager.PLAYER_INFO_VIEW)
        {
            return;
        }
        this.VisiableChange(true);

    }

    protected override void VisiableChange(bool value)
    {
        // Only a true value does anything, and only after Visiable has resolved the component
        // type.
        if (value && this.mInfoLogic != null && this.mInfoLogic != null)
        {
            object[] parameters = new object[]
            {
                this.ShowPlayerData
            };
            this.mInfoLogic.InvokeMember("UpdatePlayerData", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, this.mInfoControl, parameters);
            
            // The name tip guide step completes once, because iTempStep is reset to 0 and later
            // refreshes skip this block. OnRequestEditorName is then invoked with one null
            // argument.
            if (GuideCommon.iTempStep == GuideCommon.PLAYER_NAME_TIP)
            {
                Notice.OnResponseGuildStepComplete.Fire(GuideCommon.iTempStep);
                GuideCommon.iTempStep = 0;
                NewPlayerGuideManager.instance.ClearGuide(false);
                parameters = new object[1];
                this.mInfoLogic.InvokeMember("OnRequestEditorName", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, this.mInfoControl, parameters);
            }
        }
    }

    public delegate void ClickPlayerRankItem(uint playerID);
}
