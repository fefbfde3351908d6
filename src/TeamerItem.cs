/*
 * Shows one team slot. Set fills it from a player summary with a tank icon and name, the player
 * name and a flag for self or others. Reset turns it back into an empty "system matching"
 * placeholder. While a player is set, clicking the slot lets the team leader send a kick request
 * for any player other than themselves.
 */
using UnityEngine;
using game_common.net_msg;
using SelvaVik.Client;

public class TeamerItem : MonoBehaviour
{
    [SerializeField]
    private UISprite TankIcon;

    [SerializeField]
    private UILabel TankName;

    [SerializeField]
    private UILabel UserName;

    private PlayerSummary mGuildMember;

	private UIButton mItemButton;

    public void Set(PlayerSummary member)
    {
        mGuildMember = member;
        if (member!=null)
        {
            TankSummary curTank = member.cur_tank;
            // Tank type 1 is used when the player has no current tank, both for the name lookup
            // and for the icon sprite.
            int type = 1;

            if (curTank != null)
            {
                type = curTank.type;
            }
            
            BlueprintTankBaseInfo blueprintInfo = BlueprintTankBaseInfo.ReadConfigItem(type);
            TimeTankBaseInfo timetankInfo = TimeTankBaseInfo.ReadConfigItem(type);

            string name = string.Empty;

            if (blueprintInfo != null)
            {
                name = blueprintInfo.Name;
            }
            // A time-tank name replaces a blueprint name when both configs have the type.
            if (timetankInfo!=null)
            {
                name = timetankInfo.Name;
            }
                        

            TankIcon.spriteName = "Icon/Tank_" + type;
            TankName.text = name;
            UserName.text = member.name;

            TankName.fontStyle = FontStyle.Normal;
            TankName.color = new Color(0.8f, 0.79607844f, 0.78039217f);

            // The local player gets flag name index 0 and sprite PLevel5, and everyone else gets
            // index 1 and PLevel3; Reset uses index 2.
            if (member.playerid == PlayerData.instance.playerId)
            {
                FlagName.text = StringUtil.TEAM_FLAG_NAME[0];
                FlagSprite.spriteName = "Parts/PLevel" + 5;
            }
            else
            {
                FlagName.text = StringUtil.TEAM_FLAG_NAME[1];
                FlagSprite.spriteName = "Parts/PLevel" + 3;
            }
        }

        if (mItemButton == null)
        {
            mItemButton = GetComponent<UIButton>();
        }
        
        // The click handler is added in Set and removed in Reset, so after Reset a click no longer
        // reaches OnClickTeamerItem until the next Set.
        if (mItemButton!=null)
        {
            EventDelegate.Add(mItemButton.onClick, OnClickTeamerItem);
        }
    }

    [SerializeField]
    private UISprite FlagSprite;

    [SerializeField]
    private UILabel FlagName;

    public void Reset()
    {
        TankIcon.spriteName = string.Empty;
        TankName.text = "系统匹配..";
        UserName.text = "--";
        TankName.fontStyle = FontStyle.Italic;
        TankName.color = new Color(0.37254903f, 0.84705883f, 0.8980392f);
        mGuildMember = null;

        FlagSprite.spriteName = "Parts/PLevel" + 3;
        FlagName.text = StringUtil.TEAM_FLAG_NAME[2];

        if (mItemButton != null)
        {
            EventDelegate.Remove(mItemButton.onClick, OnClickTeamerItem);
        }
    }

    private void OnClickTeamerItem()
    {
        // Kicking needs a set member who is not the local player, and the local player must be
        // FriendsManager's BattleTeamHeader.
        if (mGuildMember != null 
            && mGuildMember.playerid != PlayerData.instance.playerId
            && FriendsManager.instance.BattleTeamHeader == PlayerData.instance.playerId )
        {
            ZalveLor client = ZalveLor.instance;
            MsgRequestKickTeamMember request = new MsgRequestKickTeamMember();
            request.team_id = mGuildMember.playerid;
            client.SendMsg(request);
            Dialog.Alert(string.Format("将指挥官 [FFFF00]{0}[-]从战场队伍中剔出!",mGuildMember.name));
        }
    }
	
}
