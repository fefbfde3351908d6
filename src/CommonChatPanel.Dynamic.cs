using UnityEngine;
using SelvaVik.Client;
using game_common.net_msg;

/// <summary>
/// The lobby's chat panel logic (dynamicComponentName of its ChatBindingParams, in the social border
/// CommonUI/SocialBorderDynamic): the world, legion and system tabs list ChatManager's cached lines
/// of that channel, one ChatItemBinding copy of PreChatItem a line (name, time, text), and a line
/// received on the shown channel is added (Notice.OnReciveChatMessage). The typed line is sent to
/// the shown channel as MsgChat; the legion tab of a player without a legion shows the join prompt
/// (LegionJion). A red packet line of another player (chattype POPUP_REDBREAD, playerid the sender)
/// shows its ExtendFunc button, which takes a share of the packet (RedBreadUpdater.RecvRedBread).
/// </summary>
public class CommonChatPanel : DynamicComponent
{
    UIToggle dynamic_ToggleGlobal;
    UIToggle dynamic_ToggleLegion;
    UIToggle dynamic_ToggleSystem;
    GameObject dynamic_LegionJion;
    UITable dynamic_TableUpdate;
    UIInput dynamic_ChatInput;
    UIButton dynamic_ChatSend;
    GameObject dynamic_PreChatItem;

    BetterList<GameObject> mItems = new BetterList<GameObject>();

    protected override void Init()
    {
        base.Init();
        NGUITools.SetActive(dynamic_PreChatItem, false);
        EventDelegate.Add(dynamic_ChatSend.onClick, OnClickSend);
        EventDelegate.Add(dynamic_ToggleGlobal.onChange, Redraw);
        EventDelegate.Add(dynamic_ToggleLegion.onChange, Redraw);
        EventDelegate.Add(dynamic_ToggleSystem.onChange, Redraw);
        Notice.OnReciveChatMessage.Listen(OnReciveChatMessage);
        Notice.OnRefreshGuildData.Listen(Redraw);
    }

    void Start()
    {
        Redraw();
    }

    void OnDestroy()
    {
        Notice.OnReciveChatMessage.Release(OnReciveChatMessage);
        Notice.OnRefreshGuildData.Release(Redraw);
    }

    int Channel
    {
        get
        {
            if (dynamic_ToggleLegion.value)
            {
                return ChatManagerImpl.CHAT_LEGION;
            }
            return dynamic_ToggleSystem.value ? ChatManagerImpl.CHAT_SYSTEM : ChatManagerImpl.CHAT_WORLD;
        }
    }

    void OnClickSend()
    {
        MsgChat chat = new MsgChat();
        chat.chatdata = dynamic_ChatInput.value;
        chat.chattype = Channel;
        chat.playerid = PlayerData.instance.playerId;
        ZalveLor.instance.SendMsg(chat);
        dynamic_ChatInput.value = string.Empty;
    }

    void OnReciveChatMessage(MsgChat chat)
    {
        int channel = chat.chattype == ChatManagerImpl.CHAT_WORLD || chat.chattype == ChatManagerImpl.CHAT_LEGION ? chat.chattype : ChatManagerImpl.CHAT_SYSTEM;
        if (chat.friend_id == 0 && chat.chattype != ChatManagerImpl.CHAT_PRIVATE && channel == Channel)
        {
            AddItem(chat);
        }
    }

    void Redraw()
    {
        while (mItems.size > 0)
        {
            Destroy(mItems.Pop());
        }
        int channel = Channel;
        NGUITools.SetActive(dynamic_LegionJion, channel == ChatManagerImpl.CHAT_LEGION && LocalGuildInfo.instance.LocalGuildData == null);
        ChatManager manager = ChatManager.instance;
        BetterList<MsgChat> list = manager == null ? null
            : channel == ChatManagerImpl.CHAT_LEGION ? manager.GetCacheLegionList()
            : channel == ChatManagerImpl.CHAT_SYSTEM ? manager.GetCacheSystemList() : manager.GetCacheChatList();
        if (list != null)
        {
            foreach (MsgChat chat in list)
            {
                AddItem(chat);
            }
        }
    }

    void AddItem(MsgChat chat)
    {
        GameObject item = NGUITools.AddChild(dynamic_TableUpdate.gameObject, dynamic_PreChatItem);
        item.name = "ChatItem" + mItems.size;
        item.SetActive(true);
        ChatItemBinding binding = item.GetComponent<ChatItemBinding>();
        ((UILabel)binding.GetFieldByName("Name")).text = chat.playername;
        ((UILabel)binding.GetFieldByName("Times")).text = new System.DateTime(1970, 1, 1).AddSeconds(chat.time).ToString("HH:mm");
        ((UILabel)binding.GetFieldByName("Content")).text = chat.chatdata;
        GameObject take = binding.GetFieldByName("ExtendFunc") as GameObject;
        bool packet = chat.chattype == (int)ConstInt.PopupType.POPUP_REDBREAD && chat.playerid != 0 && chat.playerid != PlayerData.instance.playerId;
        NGUITools.SetActive(take, packet);
        if (packet)
        {
            UIEventListener.Get(take).onClick = go =>
            {
                NGUITools.SetActive(take, false);
                RedBreadUpdater.instance.RecvRedBread((int)chat.playerid);
            };
        }
        mItems.Add(item);
        dynamic_TableUpdate.repositionNow = true;
    }
}
