/*
 * Sends RedBread requests through the ZalveLor instance and turns each reply into RedBreadManager
 * updates plus a Notice event that RedBreadView listens to. Requests that show the waiting dialog
 * rely on the matching handler to close it, and every handler closes it before checking the cast.
 * Send requests are first filtered locally by gold and by the send cooldown. The full-data reply
 * replaces the manager's state, while later send, receive and gold messages change parts of it.
 */
using UnityEngine;

public class RedBreadUpdater
{
    private static RedBreadUpdater m_kInstance;
    public static RedBreadUpdater instance
    {
        get
        {
            if(m_kInstance == null)
            {
                // Assigned before Initialize runs. Initialize reaches RedBreadManager.instance,
                // whose first access calls back into RedBreadUpdater.instance and must find this
                // object.
                m_kInstance = NSingleton.GetScriptSingleton<RedBreadUpdater>(true);
                m_kInstance.Initialize();
            }
            return m_kInstance;
        }
    }

    private RedBreadManager m_kRBMgr;
    private SelvaVik.Client.ZalveLor m_kTcpClient;

    public void Initialize()
    {
        // The client is stored before the manager is fetched, because the manager's first access
        // calls GetRedBreadData, which sends through m_kTcpClient.
        m_kTcpClient = SelvaVik.Client.ZalveLor.instance;
        AddOrRemoveMessageListener(true);
        m_kRBMgr = RedBreadManager.instance;
    }

    void AddOrRemoveMessageListener(bool bVal)
    {
        m_kTcpClient.AddOrRemoveListener<game_common.net_msg.MsgGetRedBreadData>(OnMsgGetRedBreadData, bVal);
        m_kTcpClient.AddOrRemoveListener<game_common.net_msg.MsgSendRedBread>(OnMsgSendRedBread, bVal);
        m_kTcpClient.AddOrRemoveListener<game_common.net_msg.MsgSendRedBreadRecved>(OnMsgSendRedBreadRecved, bVal);
        m_kTcpClient.AddOrRemoveListener<game_common.net_msg.MsgRecvRedBread>(OnMsgRecvRedBread, bVal);
        m_kTcpClient.AddOrRemoveListener<game_common.net_msg.MsgRedBreadGoldChanged>(OnMsgRedBreadGoldChanged, bVal);
        m_kTcpClient.AddOrRemoveListener<game_common.net_msg.MsgSetAutoSendState>(OnMsgSetAutoSendState, bVal);

    }
    public void GetRedBreadData()
    {
        Dialog.ShowWaiting(string.Empty);
        game_common.net_msg.MsgGetRedBreadData kMsg = new game_common.net_msg.MsgGetRedBreadData();
        m_kTcpClient.SendMsg(kMsg);
    }
    public void SetAutoSendState(bool bAutoSend)
    {
        game_common.net_msg.MsgSetAutoSendState kMsg = new game_common.net_msg.MsgSetAutoSendState();
        kMsg.autosend = bAutoSend;
        m_kTcpClient.SendMsg(kMsg);
    }
    public void SendRedBread()
    {
        // GoldNum is unsigned, so this is true only at zero. Both checks reject the request
        // locally with a server error code, and nothing is sent.
        if(m_kRBMgr.GoldNum <= 0)
        {
            Dialog.AlertServerErrorCode((int)game_common.ServerResponseCode.RedBreadNoGold);
            return;
        }
        if(!m_kRBMgr.IsSendCoolDown())
        {
            Dialog.AlertServerErrorCode((int)game_common.ServerResponseCode.RedBreadSendCoolDown);
            return;
        }
        Dialog.ShowWaiting(string.Empty);        
        game_common.net_msg.MsgSendRedBread kMsg = new game_common.net_msg.MsgSendRedBread();
        m_kTcpClient.SendMsg(kMsg);
        // The cooldown starts when the request goes out, before any reply arrives, so a rejected
        // send still blocks the next one until IsSendCoolDown is true again.
        m_kRBMgr.UpdateSendTime();
    }
    public void AutoSend()
    {
        // Does nothing while the homeland view is shown. Elsewhere it sends only when auto-send is
        // on, gold is left and the cooldown has passed, and SendRedBread repeats the last two
        // checks.
        if(ViewManager.instance.ViewState == (int)ConstInt.ViewType.VT_HOMELAND)
        {
            return;
        }
        if(m_kRBMgr.AutoSend && m_kRBMgr.GoldNum > 0 && m_kRBMgr.IsSendCoolDown())
        {
            RedBreadUpdater.instance.SendRedBread();
        }
    }
    public void RecvRedBread(int iPlayerId)
    {
        Dialog.ShowWaiting(string.Empty);
        game_common.net_msg.MsgRecvRedBread kMsg = new game_common.net_msg.MsgRecvRedBread();
        kMsg.data = new game_common.net_msg.RedBreadData();
        // Only the player id is filled in the request data.
        kMsg.data.playerid = (uint)iPlayerId;
        m_kTcpClient.SendMsg(kMsg);
    }

	void OnMsgGetRedBreadData(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target)
	{
        Dialog.CloseWaiting();
        game_common.net_msg.MsgGetRedBreadData kRsp = msg as game_common.net_msg.MsgGetRedBreadData;
        if(kRsp == null)
        {
            return;
        }
        // Reset runs first, so the reply replaces the lists rather than adding to what an earlier
        // reply left.
        m_kRBMgr.Reset();
        m_kRBMgr.GoldNum = kRsp.gold;
        m_kRBMgr.AutoSend = kRsp.autosend;
        for(int i = 0; i < kRsp.senddata.Count; ++i)
        {
            m_kRBMgr.AddSendRecord(kRsp.senddata[i]);
        }
        for(int i = 0; i < kRsp.recvdata.Count; ++i)
        {
            m_kRBMgr.AddRecvRecord(kRsp.recvdata[i]);
        }
        Notice.OnMsgGetRedBreadData.Fire();
	}
	void OnMsgSendRedBread(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target)
	{
        Dialog.CloseWaiting();
        game_common.net_msg.MsgSendRedBread kRsp = msg as game_common.net_msg.MsgSendRedBread;
        if(kRsp == null)
        {
            return;
        }
        // Success only fires the notice; the send record is added later, when
        // MsgSendRedBreadRecved arrives.
        if(kRsp.result == (int)game_common.ServerResponseCode.Succeed)
        {
            Notice.OnMsgSendRedBread.Fire();
        }
        else
        {
            Dialog.AlertServerErrorCode(kRsp.result);
        }
	}
	
	void OnMsgSendRedBreadRecved(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target)
	{
        Dialog.CloseWaiting();
        game_common.net_msg.MsgSendRedBreadRecved kRsp = msg as game_common.net_msg.MsgSendRedBreadRecved;
        if(kRsp == null)
        {
            return;
        }
        // Builds a local chat entry of popup type POPUP_REDBREAD from the record, with player and
        // friend ids of 0, and hands it to ChatManager. The formatted text takes the player name
        // and the gold.
        game_common.net_msg.MsgChat kAssistMsg = new game_common.net_msg.MsgChat();
        kAssistMsg.playerid = 0;
        kAssistMsg.friend_id = 0;
        kAssistMsg.chattype = (int)ConstInt.PopupType.POPUP_REDBREAD;
        kAssistMsg.playername = kRsp.data.playername;
        kAssistMsg.viplevel = kRsp.data.viplevel;
        kAssistMsg.level = kRsp.data.playerlevel;
        kAssistMsg.headtype = kRsp.data.headtype;
        kAssistMsg.time = TimerTicker.instance.time;
        kAssistMsg.chatdata = string.Format(StringUtil.RED_BREAD_SEND_RECVED, kRsp.data.playername, kRsp.data.gold);
        ChatManager.instance.UpdateChatMsg(kAssistMsg);
        // Each such message appends one send record, which RedBreadView shows through the Notice
        // fired next.
        m_kRBMgr.AddSendRecord(kRsp.data);
        Notice.OnMsgSendRedBreadRecved.Fire();
	}
	void OnMsgRecvRedBread(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target)
	{
        Dialog.CloseWaiting();
        game_common.net_msg.MsgRecvRedBread kRsp = msg as game_common.net_msg.MsgRecvRedBread;
        if(kRsp == null)
        {
            return;
        }
        if(kRsp.result == (int)game_common.ServerResponseCode.Succeed)
        {
            Dialog.Alert(string.Format(StringUtil.RED_BREAD_RECVED, kRsp.data.playername, kRsp.data.gold));
            // A successful receive adds the record and raises RecvTimes by one; a failure leaves
            // the lists as they were.
            m_kRBMgr.AddRecvRecord(kRsp.data);
            Notice.OnMsgRecvRedBread.Fire();
        }
        else
        {
            Dialog.AlertServerErrorCode(kRsp.result);
        }

	}
    void OnMsgRedBreadGoldChanged(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target)
    {
        Dialog.CloseWaiting();
        game_common.net_msg.MsgRedBreadGoldChanged kRsp = msg as game_common.net_msg.MsgRedBreadGoldChanged;
        if(kRsp == null)
        {
            return;
        }
        m_kRBMgr.GoldNum = kRsp.gold;
        Notice.OnMsgRedBreadGoldChanged.Fire();
    }
    void OnMsgSetAutoSendState(ProtoBuf.Net.Msg msg, ProtoBuf.Net.MsgRouter target)
    {
        Dialog.CloseWaiting();
        // The reply only closes the waiting dialog. The caller already set the local flag before
        // sending the request.
        game_common.net_msg.MsgSetAutoSendState kRsp = msg as game_common.net_msg.MsgSetAutoSendState;
        if(kRsp == null)
        {
            return;
        }
    }
}
