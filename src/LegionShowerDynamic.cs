using UnityEngine;
using SelvaVik.Client;
using ProtoBuf.Net;
using game_common.net_msg;

/// <summary>
/// Logic of the player's own legion (prefab CommonUI/LegionShower, shown by LegionBorderLogicControl
/// when LocalGuildInfo holds a legion): its name, level and members online, its notice
/// (LegionNotice), a button to the legion war screen, and one row a member with the post; a click on another member's row opens
/// the member actions (CommonUI/LegionMemberOperate: profile, friend, put out, appoint), whose
/// refusals it tells. Shown, it
/// asks the server for the legion again (MsgRequestGuildData with no name) and redraws on each
/// change (Notice.OnRefreshGuildData).
/// </summary>
public class LegionShowerDynamic : MonoBehaviour
{
    static readonly string[] Posts = { "团员", "精英", "副团长", "团长" };

    UILabel mName;
    UILabel mLevel;
    UILabel mMembers;
    LegionNotice mNotice;
    GameObject mMemberItem;
    BetterList<GameObject> mRows = new BetterList<GameObject>();

    void Awake()
    {
        BindingParams binding = GetComponent<BindingParams>();
        mName = binding.Get<UILabel>("GuildName");
        mLevel = binding.Get<UILabel>("GuildLevel");
        mMembers = binding.Get<UILabel>("MemberCount");
        mNotice = binding.Get<LegionNotice>("Notice");
        mMemberItem = binding.GetGameObject("MemberItem");
        NGUITools.SetActive(mMemberItem, false);
        EventDelegate.Add(binding.Get<UIButton>("ButtonWar").onClick, OnClickWar);
        Notice.OnRefreshGuildData.Listen(Refresh);
        ZalveLor.instance.AddMessageListener<MsgResponseSetGuildMember>(OnResponseSetGuildMember);
    }

    void OnDestroy()
    {
        Notice.OnRefreshGuildData.Release(Refresh);
        ZalveLor.instance.RemoveMessageListener<MsgResponseSetGuildMember>(OnResponseSetGuildMember);
    }

    /// <summary>The answer to a member action (put out, appoint): a refusal is told.</summary>
    void OnResponseSetGuildMember(Msg msg, MsgRouter target)
    {
        Dialog.CloseWaiting();
        string fail = ((MsgResponseSetGuildMember)msg).fail_reason;
        if (!string.IsNullOrEmpty(fail))
        {
            Dialog.Alert(fail);
        }
    }

    public void Visiable()
    {
        Refresh();
        ZalveLor.instance.SendMsg(new MsgRequestGuildData());
    }

    public void UnVisiable()
    {
    }

    /// <summary>The legion war screen (view 22, LegionWarBorderCtrl).</summary>
    void OnClickWar()
    {
        Notice.OnSwitchToView.Fire(ViewManager.LEGION_WAR_VIEW);
    }

    public void OnRequestBackView()
    {
        Notice.OnSwitchToView.Fire(ViewManager.MAIN_VIEW);
    }

    static string PostName(int guildLevel)
    {
        switch ((LegionPosts)guildLevel)
        {
            case LegionPosts.Head: return Posts[3];
            case LegionPosts.Deputy: return Posts[2];
            case LegionPosts.Elite: return Posts[1];
            default: return Posts[0];
        }
    }

    void Refresh()
    {
        GuildData guild = LocalGuildInfo.instance.LocalGuildData;
        if (guild == null)
        {
            // put out of the legion: the legion screen goes back to create/search
            if (NGUITools.GetActive(gameObject))
            {
                Notice.OnSwitchToView.Fire(ViewManager.LEGION_VIEW);
            }
            return;
        }
        mName.text = guild.name;
        mLevel.text = string.Format("Lv{0}", guild.rank);
        int online = guild.member.FindAll(m => m.offline_time == 0).Count;
        mMembers.text = string.Format("{0}/{1}", online, guild.member.Count);
        mNotice.Set(guild);
        while (mRows.size > guild.member.Count)
        {
            Destroy(mRows.Pop());
        }
        for (int i = 0; i < guild.member.Count; i++)
        {
            if (i == mRows.size)
            {
                GameObject row = NGUITools.AddChild(mMemberItem.transform.parent.gameObject, mMemberItem);
                row.name = "Member" + i;
                row.SetActive(true);
                int index = i;
                UIEventListener.Get(row).onClick = go => OnClickMember(index);
                mRows.Add(row);
            }
            GuildMember member = guild.member[i];
            UILabel[] labels = mRows[i].GetComponentsInChildren<UILabel>(true);
            labels[0].text = member.name;
            labels[1].text = PostName(member.guild_level);
        }
    }

    void OnClickMember(int index)
    {
        GuildData guild = LocalGuildInfo.instance.LocalGuildData;
        if (guild == null || index >= guild.member.Count || guild.member[index].playerid == PlayerData.instance.playerId)
        {
            return;
        }
        GameObject popup = Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/LegionMemberOperate")) as GameObject;
        Dialog.ShowWindow(popup, true, true, DialogFadeType.FromCenter);
        popup.GetComponent<LegionMemberOperateDynamic>().SetData(guild.member[index]);
    }
}
