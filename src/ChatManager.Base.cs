/*
 * Holds the chat caches shared by all chat channels and declares the chat operations as virtual
 * members, which in this type are empty or return null. The static accessor attaches a component
 * named "ChatManagerImpl" to the shared singleton object and casts it to this type, so callers
 * reach that component's overrides. The cache lists and the private-chat dictionary are protected
 * so that subclass can fill and trim them. Callers must expect null results from the getters
 * whenever no override supplies a list.
 */
using System.Collections.Generic;
using UnityEngine;
using SelvaVik.Client;
using ProtoBuf;
using ProtoBuf.Net;
using game_common.net_msg;

public class ChatManager : MonoBehaviour
{
    private static ChatManager _instance;
    /// <summary>
    /// Public, static and not readonly, so any code can change this limit at run time.
    /// </summary>
    public static int MAX_SIZE = 30; //缓存保存科
    public static int MAX_CHAR = 50; //缓存保存科Char数

    public static ChatManager instance
    {
        get
        {
            if (_instance == null)
            {
                // The "as" cast yields null if the added component is not a ChatManager, so
                // _instance stays null and the next access tries to add the component again.
                _instance = AssemblyManager.AddDynamicComponent(OzSingleton.SingletonGameObject, "ChatManagerImpl") as ChatManager;
            }
            return _instance;
        }
    }

    protected BetterList<MsgChat> mCacheChat;
    protected BetterList<MsgChat> mCacheLegion;
    protected BetterList<MsgChat> mCacheSystem;
    protected BetterList<MsgNotice> mCacheNotice;
    /// <summary>
    /// Private chat caches are keyed by the other player's uint id, the same id GetCachePrivateList
    /// takes.
    /// </summary>
    protected Dictionary<uint, BetterList<MsgChat>> mPrivateChat;

    protected BetterList<MsgChat> mCachedChatList; //当前缓冲区
    public int iChatCount1;
    public int iChatCount2;

    public bool IsSocialClamp;

    protected bool bInit;

    public virtual void OnInit()
    {
    }

    public virtual void UpdateChatCount(int count1 = 0, int count2 = 0)
    {
    }

    protected virtual void OnResponseChat(Msg msg, MsgRouter target)
    {
    }

    public virtual void OnRecvMsgStrongPointAlert(Msg msg, MsgRouter target)
    {
    }

    public virtual void UpdateChatMsg(MsgChat chat)
    {
    }

    protected virtual void OnResponseNotice(Msg msg, MsgRouter target)
    {
    }

    protected virtual void OnResponseVIPNotice(Msg msg, MsgRouter target)
    {
    }

    /// <summary>
    /// Returns null in this type, so callers must handle null unless an override returns a list.
    /// </summary>
    public virtual BetterList<MsgChat> GetCacheChatList()
    {
        return null;
    }

    public virtual BetterList<MsgChat> GetCacheLegionList()
    {
        return null;
    }

    public virtual BetterList<MsgChat> GetCacheSystemList()
    {
        return null;
    }

    public virtual BetterList<MsgChat> GetCachePrivateList(uint playerid)
    {
        return null;
    }

    public virtual MsgChat GetCacheChatContent()
    {
        return null;
    }

    public virtual MsgNotice GetCacheNoticeContent()
    {
        return null;
    }

    /// <summary>
    /// A playerid of 0 is the default when the caller gives no id.
    /// </summary>
    public virtual void SaveChatData(uint playerid = 0)
    {
    }

    public virtual void InitLocalChatData(uint playerid)
    {
    }
}
