using UnityEngine;
using SelvaVik.Client;
using ProtoBuf.Net;
using game_common.net_msg;

/// <summary>
/// Logic of the legion creator (prefab CommonUI/LegionCreator, shown by LegionBorderLogicControl
/// to a player of level 10 or more without a legion): the typed name and notice, and whether anyone
/// may join freely, are sent as the new legion (MsgRequestSetGuild). The server answers a refusal
/// with MsgResponseJoinGuild's fail_reason (told by the scene manager), or the legion's data, which
/// LocalGuildInfo keeps; the legion screen then shows the legion.
/// </summary>
public class LegionCreatorDynamic : MonoBehaviour
{
    UIInput mName;
    UIInput mNotice;
    UIToggle mFreeJoin;
    bool mWaiting;

    void Awake()
    {
        BindingParams binding = GetComponent<BindingParams>();
        mName = binding.Get<UIInput>("InputName");
        mNotice = binding.Get<UIInput>("InputNotice");
        mFreeJoin = binding.Get<UIToggle>("ToggleFreeJoin");
        EventDelegate.Add(binding.Get<UIButton>("ButtonCreate").onClick, OnClickCreate);
        ZalveLor.instance.AddMessageListener<MsgResponseJoinGuild>(OnResponseJoinGuild);
        Notice.OnRefreshGuildData.Listen(OnRefreshGuildData);
    }

    void OnDestroy()
    {
        ZalveLor.instance.RemoveMessageListener<MsgResponseJoinGuild>(OnResponseJoinGuild);
        Notice.OnRefreshGuildData.Release(OnRefreshGuildData);
    }

    public void Reset()
    {
        mName.value = string.Empty;
        mNotice.value = string.Empty;
        mWaiting = false;
    }

    void OnClickCreate()
    {
        GuildData guild = new GuildData();
        guild.name = mName.value;
        guild.info = mNotice.value;
        guild.free_join = mFreeJoin.value ? 1 : 0;
        MsgRequestSetGuild msg = new MsgRequestSetGuild();
        msg.guild = guild;
        ZalveLor.instance.SendMsg(msg);
        mWaiting = true;
        Dialog.ShowWaiting(string.Empty, 10f);
    }

    void OnResponseJoinGuild(Msg msg, MsgRouter target)
    {
        MsgResponseJoinGuild response = (MsgResponseJoinGuild)msg;
        if (!string.IsNullOrEmpty(response.fail_reason))
        {
            mWaiting = false;
        }
    }

    void OnRefreshGuildData()
    {
        if (mWaiting && LocalGuildInfo.instance.LocalGuildData != null)
        {
            mWaiting = false;
            Dialog.CloseWaiting();
            Notice.OnSwitchToView.Fire(ViewManager.LEGION_VIEW);
        }
    }
}
