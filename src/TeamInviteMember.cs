using game_common.net_msg;
/// <summary>
/// 邀请行为
/// </summary>
public class TeamInviteMember
{
    /// <summary>
    /// Plain data for one invite candidate, shared between the list logic and its row.
    /// </summary>
    public PlayerSummary Member;//邀请目标玩家信息

    public bool Invited;//是否已经被邀请

    public bool UnCheckable;//是否可选

    public bool CoolDown;//是否已经冷却

    public TeamInviteItem AttachItem; //当前被管理的ITEM
    public bool MatchTeam;
}
