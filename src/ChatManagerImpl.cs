using System.Collections.Generic;
using SelvaVik.Client;
using ProtoBuf.Net;
using game_common.net_msg;

/// <summary>
/// The chat manager that ChatManager.instance adds by name: keeps the last MAX_SIZE messages of each
/// channel (world, legion, system, and private per player) and the server notices, and announces each
/// message with Notice.OnReciveChatMessage. OnInit (once the player is in the game) listens to the
/// chat messages and asks the server for the recent chat (MsgClientChatLog). A private chat is saved
/// in the persistent folder (LocalData) and read back when it is first opened.
/// </summary>
public class ChatManagerImpl : ChatManager
{
    /// <summary>MsgChat.chattype of each channel; a private message carries friend_id (the other player).</summary>
    public const int CHAT_WORLD = 0;
    public const int CHAT_SYSTEM = (int)ConstInt.PopupType.POPUP_REDBREAD;
    public const int CHAT_LEGION = 2;
    public const int CHAT_PRIVATE = 3;

    MsgChat mLastChat;

    public override void OnInit()
    {
        if (!bInit)
        {
            bInit = true;
            mCacheChat = new BetterList<MsgChat>();
            mCacheLegion = new BetterList<MsgChat>();
            mCacheSystem = new BetterList<MsgChat>();
            mCacheNotice = new BetterList<MsgNotice>();
            mPrivateChat = new Dictionary<uint, BetterList<MsgChat>>();
            mCachedChatList = mCacheChat;
            Listen(true);
        }
        ZalveLor.instance.SendMsg(new MsgClientChatLog());
    }

    void Listen(bool listen)
    {
        ZalveLor net = ZalveLor.instance;
        net.AddOrRemoveListener<MsgChat>(OnResponseChat, listen);
        net.AddOrRemoveListener<MsgNotice>(OnResponseNotice, listen);
        net.AddOrRemoveListener<MsgBecomeVipNotice>(OnResponseVIPNotice, listen);
        net.AddOrRemoveListener<MsgStrongPointAlert>(OnRecvMsgStrongPointAlert, listen);
    }

    void OnDestroy()
    {
        if (bInit)
        {
            Listen(false);
        }
    }

    /// <summary>The unread counts of the world and legion channels.</summary>
    public override void UpdateChatCount(int count1 = 0, int count2 = 0)
    {
        iChatCount1 = count1;
        iChatCount2 = count2;
    }

    protected override void OnResponseChat(Msg msg, MsgRouter target)
    {
        UpdateChatMsg((MsgChat)msg);
    }

    /// <summary>A strong point of the legion is attacked: a system message.</summary>
    public override void OnRecvMsgStrongPointAlert(Msg msg, MsgRouter target)
    {
        UpdateChatMsg(new MsgChat() { chattype = CHAT_SYSTEM, chatdata = "军团据点正在遭受攻击!", time = TimerTicker.instance.time });
    }

    /// <summary>Keeps the message in its channel (text cut to MAX_CHAR) and announces it.</summary>
    public override void UpdateChatMsg(MsgChat chat)
    {
        if (!bInit || chat == null)
        {
            return;
        }
        if (chat.chatdata.Length > MAX_CHAR)
        {
            chat.chatdata = chat.chatdata.Substring(0, MAX_CHAR);
        }
        uint self = PlayerData.instance.playerId;
        if (chat.chattype == CHAT_PRIVATE || chat.friend_id != 0)
        {
            uint other = chat.playerid == self ? (uint)chat.friend_id : chat.playerid;
            Keep(GetCachePrivateList(other), chat);
            SaveChatData(other);
            if (chat.playerid != self && FriendsManager.instance != null)
            {
                FriendsManager.instance.UpdateNotifyCount(other);
            }
        }
        else if (chat.chattype == CHAT_LEGION)
        {
            Keep(mCacheLegion, chat);
            UpdateChatCount(iChatCount1, iChatCount2 + 1);
        }
        else if (chat.chattype == CHAT_WORLD)
        {
            Keep(mCacheChat, chat);
            UpdateChatCount(iChatCount1 + 1, iChatCount2);
        }
        else
        {
            Keep(mCacheSystem, chat);
        }
        mLastChat = chat;
        Notice.OnReciveChatMessage.Fire(chat);
    }

    static void Keep<T>(BetterList<T> list, T item)
    {
        list.Add(item);
        while (list.size > MAX_SIZE)
        {
            list.RemoveAt(0);
        }
    }

    /// <summary>A server notice is kept and shown in the system channel.</summary>
    protected override void OnResponseNotice(Msg msg, MsgRouter target)
    {
        MsgNotice notice = (MsgNotice)msg;
        Keep(mCacheNotice, notice);
        UpdateChatMsg(new MsgChat() { chattype = CHAT_SYSTEM, chatdata = notice.notice, time = TimerTicker.instance.time });
    }

    protected override void OnResponseVIPNotice(Msg msg, MsgRouter target)
    {
        MsgBecomeVipNotice notice = (MsgBecomeVipNotice)msg;
        UpdateChatMsg(new MsgChat()
        {
            chattype = CHAT_SYSTEM,
            playername = notice.playername,
            viplevel = notice.viplevel,
            chatdata = string.Format("恭喜{0}成为VIP{1}", notice.playername, notice.viplevel),
            time = TimerTicker.instance.time
        });
    }

    public override BetterList<MsgChat> GetCacheChatList()
    {
        return mCacheChat;
    }

    public override BetterList<MsgChat> GetCacheLegionList()
    {
        return mCacheLegion;
    }

    public override BetterList<MsgChat> GetCacheSystemList()
    {
        return mCacheSystem;
    }

    /// <summary>The private chat with the player, read from the saved one the first time.</summary>
    public override BetterList<MsgChat> GetCachePrivateList(uint playerid)
    {
        if (!bInit)
        {
            return null;
        }
        if (!mPrivateChat.ContainsKey(playerid))
        {
            InitLocalChatData(playerid);
        }
        return mPrivateChat[playerid];
    }

    public override MsgChat GetCacheChatContent()
    {
        return mLastChat;
    }

    public override MsgNotice GetCacheNoticeContent()
    {
        return mCacheNotice != null && mCacheNotice.size > 0 ? mCacheNotice[mCacheNotice.size - 1] : null;
    }

    /// <summary>Saves the private chat with the player, one file a message ("&lt;player&gt;_&lt;index&gt;").</summary>
    public override void SaveChatData(uint playerid = 0)
    {
        BetterList<MsgChat> list;
        if (!bInit || !mPrivateChat.TryGetValue(playerid, out list))
        {
            return;
        }
        for (int i = 0; i < list.size; i++)
        {
            LocalData.Set(list[i], playerid + "_" + i);
        }
    }

    public override void InitLocalChatData(uint playerid)
    {
        BetterList<MsgChat> list = new BetterList<MsgChat>();
        for (int i = 0; i < MAX_SIZE; i++)
        {
            MsgChat chat = LocalData.Get<MsgChat>(playerid + "_" + i);
            if (chat == null)
            {
                break;
            }
            list.Add(chat);
        }
        mPrivateChat[playerid] = list;
    }
}
