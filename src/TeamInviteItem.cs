/*
 * Fills one row of the team-invite list from a TeamInviteMember and handles inviting that player.
 * SetData links the member and the row both ways, greys out players who do not match the team, and
 * shows level, name, tank and combat value. The toggle reports selection changes through
 * onSelectChanged. InviteMember sends the invite request and starts a 60-second cooldown, whose
 * state is written into the member and FriendsManager. An iTween value tween animates the
 * cooldown, and its completion clears that state again.
 */
using UnityEngine;
using SelvaVik.Client;
using game_common.net_msg;

public class TeamInviteItem : GridItem
{
    #region member


    public delegate void OnSelectChanged(TeamInviteMember member, bool value);

    [SerializeField]
    private UISprite PlayerLevel;

    [SerializeField]
    private UILabel PlayerName;

    [SerializeField]
    private UILabel PlayerCombat;

    [SerializeField]
    private UILabel PlayerTank;

    [SerializeField]
    private UIToggle ToggleSelect;

    /// <summary>
    /// 冷却时间条
    /// </summary>
    [SerializeField]
    private UISlider CoolDown;

    [SerializeField]
    private UILabel PlayerState;

    private TeamInviteMember mGuildMember;
	
	/// <summary>
    /// 当前Item选中状态变化事件
    /// </summary>
    public OnSelectChanged onSelectChanged;

    #endregion

    #region ovrride method

    public override void SetData(object data)
    {
        TeamInviteMember member = data as TeamInviteMember;
        mGuildMember = member;

        if (mGuildMember != null)
        {
            // The back-reference lets code holding the member reach the row it is shown in.
            mGuildMember.AttachItem = this;
        }
        if (member!=null && member.Member!=null)
        {
            // Plain format by default. Non-matching players get grey and the local player green,
            // and green wins because it is applied last.
            string sFormat = "{0}";
            UIButton button = ToggleSelect.GetComponent<UIButton>();
            if (member.MatchTeam)
            {
                PlayerState.text = "在线";
                if (button!=null)
                {
                    button.isEnabled = true;
                } 
            }
            else
            {
                sFormat = "[808080]{0}[-]";
				PlayerState.text = string.Format(sFormat,"条件不足");
                // A non-matching player is unselected and its toggle button disabled.
                ToggleSelect.value = false;
                if (button != null)
                {
                    button.isEnabled = false;
                } 
            }

            if (PlayerData.instance.playerId == mGuildMember.Member.playerid)
            {
                sFormat="[00DD00]{0}[-]";
            }

            this.PlayerLevel.spriteName = string.Format("Level/dj{0:000}", member.Member.level);
            PlayerName.text = string.Format(sFormat, member.Member.name);
            ToggleSelect.value = member.Invited;

            if (!member.CoolDown)
            {
                NGUITools.SetActive(CoolDown.gameObject, false);
            } 
            else
            {
                NGUITools.SetActive(CoolDown.gameObject, true);
            }

            // Falls back to the first entry of tanks when no current tank is set.
            TankSummary tankSummay = member.Member.cur_tank;
            if (tankSummay==null)
            {
                tankSummay = member.Member.tanks[0];
            }
            
            BlueprintTankBaseInfo blueprintInfo = BlueprintTankBaseInfo.ReadConfigItem(tankSummay.type);
            TimeTankBaseInfo timetankInfo = TimeTankBaseInfo.ReadConfigItem(tankSummay.type);

            if (blueprintInfo != null)
            {
                PlayerTank.text = string.Format("{0}阶{1}", GameUtil.TANK_LEVEL_S[tankSummay.quality], blueprintInfo.Name);
            }
            // When both configs have an entry, the time-tank name is shown because it is written
            // second.
            if (timetankInfo != null)
            {
                PlayerTank.text = string.Format("{0}阶{1}", GameUtil.TANK_LEVEL_S[tankSummay.quality], timetankInfo.Name);
            }

            if (member.MatchTeam)
            {
                PlayerTank.color = GameUtil.TANK_LEVEL[tankSummay.quality];
            }
            else
            {
                PlayerTank.color = Color.gray;
            }

            PlayerCombat.text = string.Format(sFormat, tankSummay.realfighting_value);
            

			// The toggle is shown only for members marked UnCheckable, and never for a
			// non-matching player.
			NGUITools.SetActive(ToggleSelect.gameObject, member.UnCheckable);
            if (!member.MatchTeam)
            {
                NGUITools.SetActive(ToggleSelect.gameObject, false);
            }
        }
    }

    /// <summary>
    /// Init must run before selection changes can be reported, since it is what registers
    /// OnCheckInvite on the toggle.
    /// </summary>
    public override void Init()
    {
        EventDelegate.Add(ToggleSelect.onChange, OnCheckInvite);
    }
    #endregion

    private void OnCheckInvite()
    {
        if (onSelectChanged != null)
        {
            onSelectChanged(mGuildMember,ToggleSelect.value);
        }

        AudioManager.instance.Play("select",false);
    }

	public void InviteMember(){
		// Nothing is sent while the member is still cooling down.
		if(mGuildMember!=null && !mGuildMember.CoolDown)
        {
            ZalveLor client = ZalveLor.instance;

            MsgRequestInviteTeamMember request = new MsgRequestInviteTeamMember();

            request.guest_id = mGuildMember.Member.playerid;
            client.SendMsg(request);

            GameUtil.Log("MsgRequestInviteTeamMember:" + mGuildMember.Member.playerid);

            Dialog.Alert("邀请已发送");

            RunCoolDown(60);
		}
	}

    private void RunCoolDown(float cdtime)
    {
        if (mGuildMember != null)
        {
            mGuildMember.CoolDown = true;
            // Stored in FriendsManager keyed by player id, so the cooldown is recorded outside
            // this row as well.
            FriendsManager.instance.SetInviteCoolTime(mGuildMember.Member.playerid, cdtime);
        }

        NGUITools.SetActive(CoolDown.gameObject, true);
        RunInviteCool(cdtime, 100);
    }

    /// <summary>
    /// 冷却条
    /// </summary>
    private void RunInviteCool(float dTime, float value)
    {
        CoolDown.value = 1;
        iTween.Stop(this.gameObject);
        // Any earlier tween on this object is stopped first. The new tween runs from value down to
        // 0 over dTime seconds with linear easing, calling OnCoolUpdate each step and
        // OnValueComplete at the end.
        iTween.ValueTo(this.gameObject, iTween.Hash("from",value,"time", dTime, "to", 0, "onupdate", "OnCoolUpdate", "onupdatetarget", gameObject, "easetype", iTween.EaseType.linear, "oncomplete", "OnValueComplete", "oncompletetarget", gameObject ));
    }

    private void OnCoolUpdate(float value)
    {
        // Converts the 100-to-0 tween value to the slider's 1-to-0 range; halfway through a
        // 60-second cooldown, the value 50 gives 0.5.
        CoolDown.value = value / 100;
    }

    private void OnValueComplete()
    {
        // Hides the bar and clears both cooldown records, which lets InviteMember send again.
        NGUITools.SetActive(CoolDown.gameObject, false);
        CoolDown.value = 0;
        if (mGuildMember != null)
        {
            FriendsManager.instance.SetInviteCoolTime(mGuildMember.Member.playerid, 0);
            mGuildMember.CoolDown = false;
        }
    }
}
