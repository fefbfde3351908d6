using System;
using System.Collections.Generic;
using System.Linq;
using game_common.net_msg;
using UnityEngine;
using Xunit;

/// <summary>
/// Friends, chat and the GM panel, the legion and the debug key's strong point alert, through the real managers (FriendsManagerImpl and
/// ChatManagerImpl, started by ManagerBootstrap once the game state is GAME) against the stand-in
/// server on loopback; the second player is a plain client logged in to the scene server.
/// </summary>
[Collection("PlayerLoop")]
public class SocialTests : GameTest
{
    /// <summary>Logs in as the program does it, with ManagerBootstrap starting friends and chat at GAME.</summary>
    void LogInWithManagers(string account)
    {
        // Made before the login, so it already exists when LogInToLobby drives the state to GAME.
        new ManagerBootstrap();
        LogInToLobby(account);
    }

    [Fact]
    public void ChatIsRelayedByChannelAndTheGmPanelSendsTypedCommands()
    {
        // The rival is created and logged in before the tester, and disposing it closes its scene
        // connection even when an assertion throws.
        using (OtherClient rival = new OtherClient(m_server, "rival"))
        {
            LogInWithManagers("tester");
            List<MsgChat> received = new List<MsgChat>();
            // Kept in a variable so that the very same delegate can be released in the finally
            // block; Notice outlives the test.
            Notice.NoticeFun<MsgChat> listen = chat => received.Add(chat);
            Notice.OnReciveChatMessage.Listen(listen);
            try
            {
                rival.Send(new MsgChat() { chatdata = "hello world", chattype = ChatManagerImpl.CHAT_WORLD });
                Assert.True(PlayerLoop.RunUntil(() => received.Count > 0, 10f), "world line not relayed");
                Assert.Equal("rival", received[0].playername);
                // Assert.Same shows the chat cache holds the notified message object itself, not a
                // copy.
                Assert.Same(received[0], ChatManager.instance.GetCacheChatList()[0]);

                // No chattype is set here: the line is addressed only by friend_id, the tester's
                // player id.
                rival.Send(new MsgChat() { chatdata = "psst", friend_id = (int)PlayerData.instance.playerId });
                Assert.True(PlayerLoop.RunUntil(() => received.Count > 1, 10f), "private line not relayed");
                Assert.Equal("psst", ChatManager.instance.GetCachePrivateList(rival.Id)[0].chatdata);
                Assert.Equal(1u, FriendsManager.instance.RecentlyNotifyCount(rival.Id));

                // the GM panel: the Delete key opens it; an empty line is refused, a typed one sent
                PlayerLoop.PressKey(KeyCode.Delete);
                PlayerLoop.Run(0.2f);
                Assert.NotNull(UnityEngine.Object.FindObjectOfType<GMPanel>());
                // With nothing typed, the count stays at the two lines already received, the world
                // one and the private one.
                PlayerLoop.PressGuiButton("执行");
                PlayerLoop.Run(0.5f);
                Assert.Equal(2, received.Count);
                PlayerLoop.TypeGuiField("", "@GanDie 1");
                PlayerLoop.Run(0.1f);
                PlayerLoop.PressGuiButton("执行");
                Assert.True(PlayerLoop.RunUntil(() => received.Count > 2, 10f), "GM command not sent");
                Assert.Equal("@GanDie 1", received[2].chatdata);
                // The typed command goes out as a system-channel chat message.
                Assert.Equal(ChatManagerImpl.CHAT_SYSTEM, received[2].chattype);
            }
            finally
            {
                Notice.OnReciveChatMessage.Release(listen);
            }
        }
    }

    static GameObject Active(string name)
    {
        // Only active objects are searched, by exact name anywhere under the roots; with duplicate
        // names, the first in root and child order wins.
        return PlayerLoop.RootObjects.SelectMany(r => r.GetComponentsInChildren<Transform>(false)).Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
    }

    static void Click(string name)
    {
        // Fails with the name when nothing active matches, instead of a null reference later.
        GameObject go = Active(name);
        Assert.True(go != null, "no active " + name);
        UICamera.Notify(go, "OnClick", null);
        // The half second after each tap lets the screen react before the next step looks for its
        // objects.
        PlayerLoop.Run(0.5f);
    }

    [Fact]
    public void LegionIsCreatedFromLevelTenJoinedAndItsMembersAppointedAndPutOut()
    {
        using (OtherClient rival = new OtherClient(m_server, "rival"))
        {
            LogInWithManagers("tester");
            // Placeholders host the legion screens' logic controls, which a real scene would
            // supply.
            PlayerLoop.CreatePlaceholder("GameUI", typeof(MainUILogicControl));
            PlayerLoop.CreatePlaceholder("Legion", typeof(LegionBorderLogicControl));
            PlayerLoop.CreatePlaceholder("LegionDetail", typeof(LegionDetailLogicControl));
            PlayerLoop.Run(0.1f);

            // level 1: the level tip covers the create button, which does nothing
            Notice.OnSwitchToView.Fire(ViewManager.LEGION_VIEW);
            PlayerLoop.Run(0.2f);
            Assert.NotNull(Active("ModalLevelTip"));
            // At level 1 the tap opens no creator, which the next assertion checks.
            Click("ButtonCreate");
            Assert.Null(Active("LegionCreator(Clone)"));

            // level 10 (as a level-up would bring): created through the creator
            m_server.PlayerById(PlayerData.instance.playerId).info.level = 10;
            PlayerData.instance.playerInfo.level = 10;
            Notice.OnSwitchToView.Fire(ViewManager.LEGION_VIEW);
            PlayerLoop.Run(0.2f);
            Assert.Null(Active("ModalLevelTip"));
            Click("ButtonCreate");
            Active("LegionCreator(Clone)").GetComponentsInChildren<UIInput>().First(i => i.name == "InputName").value = "Iron";
            // With the creator open, this second ButtonCreate tap sends the creation request.
            Click("ButtonCreate");
            Assert.True(PlayerLoop.RunUntil(() => Active("LegionShower(Clone)") != null, 10f), "legion not shown");
            Assert.Equal("Iron", PlayerData.instance.playerInfo.guild_name);
            Assert.Equal("Iron", Active("GuildName").GetComponent<UILabel>().text);

            // the leader edits the notice: the editor's second tap sends it
            Click("Editable");
            Active("NoticeInput").GetComponent<UIInput>().value = "all to the front line";
            Click("Editable");
            Assert.True(PlayerLoop.RunUntil(() => LocalGuildInfo.instance.LocalGuildData.info == "all to the front line", 10f), "notice not set");
            Assert.Equal("all to the front line", Active("NoticeContent").GetComponent<UILabel>().text);

            // another player joins: the legion shows two members
            rival.Send(new MsgRequestJoinGuild() { name = "Iron" });
            // An empty fail_reason means the join was accepted; Read keeps stepping the game loop
            // while it waits.
            Assert.Equal("", rival.Read<MsgResponseJoinGuild>().fail_reason);
            Assert.True(PlayerLoop.RunUntil(() => Active("Member1") != null, 10f), "member not shown");
            rival.Send(new MsgChat() { chatdata = "for Iron", chattype = ChatManagerImpl.CHAT_LEGION });
            Assert.True(PlayerLoop.RunUntil(() => ChatManager.instance.GetCacheLegionList().size == 1, 10f), "legion line not relayed");

            // appointed deputy, then put out after the confirmation; no join again within a day
            Click("Member1");
            // The member's row opens its action buttons; Button4 appoints a deputy, and Button3
            // below puts the member out after the mButtonOk confirmation.
            Click("Button4");
            Assert.True(PlayerLoop.RunUntil(() => LocalGuildInfo.instance.Deputy1 != null, 10f), "not appointed");
            Click("Member1");
            Click("Button3");
            Click("mButtonOk");
            Assert.True(PlayerLoop.RunUntil(() => LocalGuildInfo.instance.LocalGuildData.member.Count == 1, 10f), "not put out");
            rival.Send(new MsgRequestJoinGuild() { name = "Iron" });
            // Right after being put out, the rival's new request is refused with a reason
            // containing that text.
            Assert.Contains("等待", rival.Read<MsgResponseJoinGuild>().fail_reason);

            // the legion war button switches to the war screen
            Click("ButtonWar");
            // The switch is synchronous, so no wait is needed before checking ViewState.
            Assert.Equal(ViewManager.LEGION_WAR_VIEW, ViewManager.instance.ViewState);
        }
    }

    [Fact]
    public void SameAccountLoggingInElsewhereDropsTheFirstSession()
    {
        LogInToLobby("tester");
        // A second login with the same account, "tester", makes the server drop the first session,
        // which shows the dialog.
        using (new OtherClient(m_server, "tester"))
        {
            Assert.True(PlayerLoop.RunUntil(() => Active("DialogMessage(Clone)") != null, 10f), "not told");
            Assert.Equal("您的账号已在其他地方登录", Active("mContent").GetComponent<UILabel>().text);
            Click("mButtonOk");
            // Confirming the dialog sends the client back to the Login scene.
            Assert.True(PlayerLoop.RunUntil(() => Application.loadedLevelName == "Login", 10f), "not back at the login");
        }
    }

    [Fact]
    public void TheDebugKeyFakesAStrongPointAlertAsASystemLine()
    {
        LogInWithManagers("tester");
        // The debug key needs no server reply to land in the system cache, so a short timeout
        // suffices.
        PlayerLoop.PressKey(KeyCode.B);
        Assert.True(PlayerLoop.RunUntil(() => ChatManager.instance.GetCacheSystemList().size == 1, 5f), "no alert line");
    }

    [Fact]
    public void LegionIsSearchedShownInDetailAndJoinedThroughItsButton()
    {
        using (OtherClient rival = new OtherClient(m_server, "rival"))
        {
            // The rival, raised to level 10, creates a free-join legion "Iron" before the tester
            // logs in; reading the guild data reply makes sure the legion exists first.
            m_server.PlayerById(rival.Id).info.level = 10;
            rival.Send(new MsgRequestSetGuild() { guild = new GuildData() { name = "Iron", free_join = 1 } });
            rival.Read<MsgResponseGuildData>();
            LogInWithManagers("tester");
            PlayerLoop.CreatePlaceholder("GameUI", typeof(MainUILogicControl));
            PlayerLoop.CreatePlaceholder("Legion", typeof(LegionBorderLogicControl));
            PlayerLoop.CreatePlaceholder("LegionDetail", typeof(LegionDetailLogicControl));
            PlayerLoop.Run(0.1f);

            // left a legion three days ago: the day's wait is over, the join button searches
            uint left = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 3 * 24 * 3600;
            m_server.PlayerById(PlayerData.instance.playerId).info.canjoinguildtime = left;
            PlayerData.instance.playerInfo.canjoinguildtime = left;
            Notice.OnSwitchToView.Fire(ViewManager.LEGION_VIEW);
            PlayerLoop.Run(0.2f);
            Click("ButtonJoin");
            Active("LegionSearcher(Clone)").GetComponentInChildren<UIInput>().value = "Iron";
            Click("ButtonSearch");
            Assert.True(PlayerLoop.RunUntil(() => ViewManager.instance.ViewState == ViewManager.LEGION_DETAIL_VIEW, 10f), "no detail");
            Assert.Equal("Iron", Active("guildName").GetComponent<UILabel>().text);
            Click("JoinGuildButton");
            Assert.True(PlayerLoop.RunUntil(() => LocalGuildInfo.instance.LocalGuildData != null, 10f), "not joined");
            // Once joined, the detail screen hides its join button.
            Assert.False(Active("LegionDetail(Clone)").transform.Find("JoinGuildButton").gameObject.activeSelf);
            Assert.Equal("Iron", PlayerData.instance.playerInfo.guild_name);
            // Two members: the rival who created it and the tester.
            Assert.Equal(2, LocalGuildInfo.instance.LocalGuildData.member.Count);
        }
    }
    [Fact]
    public void RedPacketLineOfTheChatTakesAShareAndTheSenderIsToldInTheChat()
    {
        // Cleared before and after, so neither this test nor the next finds a singleton bound to
        // another test's connection.
        ForgetRedPackets();
        try
        {
            RedPacketLineOfTheChat();
        }
        finally
        {
            ForgetRedPackets();
        }
    }

    /// <summary>The red packet singletons keep the connection of the test that made them: this test starts and ends without them.</summary>
    static void ForgetRedPackets()
    {
        foreach (Type type in new[] { typeof(RedBreadUpdater), typeof(RedBreadManager) })
        {
            // Reflection nulls the private static m_kInstance field of each type, so the next use
            // does not find the previous test's instance.
            type.GetField("m_kInstance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        }
    }

    void RedPacketLineOfTheChat()
    {
        using (OtherClient rival = new OtherClient(m_server, "rival"))
        {
            // The rival pours fuel and waits for the server's reply before the tester logs in.
            rival.Send(new MsgEnergyPourInto());
            rival.Read<MsgEnergyPourInto>();
            LogInWithManagers("tester");
            PlayerLoop.CreatePlaceholder("Task", typeof(TaskBorderLogicControl));
            PlayerLoop.Run(0.1f);
            // The red packet line appears on the system tab, so that tab is selected first.
            Click("ToggleSystem");

            // the rival's packet is a line of the system tab; its button takes one share, once
            rival.Send(new MsgSendRedBread());
            Assert.True(PlayerLoop.RunUntil(() => Active("ExtendFunc") != null, 10f), "no red packet line to take");
            uint gold = PlayerData.instance.playerInfo.goldnum;
            Click("ExtendFunc");
            // Integer division: if there were 100 gold in 7 shares, a share would be 14, with the
            // remainder dropped.
            uint share = GameServer.StandInServer.RedBreadGold / GameServer.StandInServer.RedBreadShares;
            // Both the received count and the gold must change, which shows the take completed on
            // the server and on the client.
            Assert.True(PlayerLoop.RunUntil(() => RedBreadManager.instance.RecvNum == 1 && PlayerData.instance.playerInfo.goldnum == gold + share, 10f), "no share taken");
            Assert.Null(Active("ExtendFunc"));
            // The sender is told who took a share, by name.
            Assert.Equal("tester", rival.Read<MsgSendRedBreadRecved>().data.playername);

            // a second take of the same packet is refused
            uint result = uint.MaxValue;
            // Starts at uint.MaxValue so that any real result code differs from the starting
            // value; true adds the listener.
            SelvaVik.Client.ZalveLor.instance.AddOrRemoveListener<MsgRecvRedBread>((m, t) => result = ((MsgRecvRedBread)m).result, true);
            // Called directly, since the button is already gone after the first take.
            RedBreadUpdater.instance.RecvRedBread((int)rival.Id);
            Assert.True(PlayerLoop.RunUntil(() => result == (uint)game_common.ErrorCodes.RED_BREAD_TAKEN, 10f), "second take not refused");
            Assert.Equal(gold + share, PlayerData.instance.playerInfo.goldnum);

            // the tester's own packet has no button; the rival's take is told as a system line
            m_server.PlayerById(PlayerData.instance.playerId).info.viplevel = 1;
            RedBreadManager.instance.GoldNum = PlayerData.instance.playerInfo.goldnum;
            RedBreadUpdater.instance.SendRedBread();
            // The second system line is the tester's own packet announcement, which shows no take
            // button.
            Assert.True(PlayerLoop.RunUntil(() => ChatManager.instance.GetCacheSystemList().size == 2, 10f), "own packet not announced");
            Assert.Null(Active("ExtendFunc"));
            // The rival's take of the tester's packet is reported to the tester as a third system
            // line.
            rival.Send(new MsgRecvRedBread() { data = new RedBreadData() { playerid = PlayerData.instance.playerId } });
            Assert.True(PlayerLoop.RunUntil(() => ChatManager.instance.GetCacheSystemList().size == 3, 10f), "take not told");
            // ChatItem2 is the third row, counted from zero, and its text is the format filled
            // with the taker's name and the share.
            Assert.Equal(string.Format(StringUtil.RED_BREAD_SEND_RECVED, "rival", share),
                Active("ChatItem2").transform.Find("Content").GetComponent<UILabel>().text);
        }
    }
    [Fact]
    public void FriendsPanelRecommendsAddsBlacklistsAndRemovesByItsRows()
    {
        using (OtherClient rival = new OtherClient(m_server, "rival"))
        {
            LogInWithManagers("tester");
            PlayerLoop.CreatePlaceholder("Task", typeof(TaskBorderLogicControl));
            PlayerLoop.CreatePlaceholder("GameUI", typeof(MainUILogicControl));
            PlayerLoop.CreatePlaceholder("PlayerInfo", typeof(PlayerInfoLogicController));
            PlayerLoop.Run(0.1f);
            FriendsManager friends = FriendsManager.instance;

            // The recommended tab lists other players, each with an add button.
            Click("ToggleN");
            Assert.True(PlayerLoop.RunUntil(() => Active("ButtonAdd") != null, 10f), "no player recommended");
            Assert.Equal("rival", Active("Player0").transform.Find("Name").GetComponent<UILabel>().text);
            Click("ButtonAdd");
            // IsFollow returns non-null once the friend is recorded.
            Assert.True(PlayerLoop.RunUntil(() => friends.IsFollow(rival.Id) != null, 10f), "not added");
            // The followed player is told who followed them.
            Assert.Equal("tester", rival.Read<MsgNotifyFollowed>().summary.name);

            // the friend's row opens its profile
            Click("ToggleF");
            Assert.True(PlayerLoop.RunUntil(() => Active("ButtonBlack") != null, 10f), "friend not listed");
            Click("Player0");
            // Tapping the friend's row opens that friend's profile view.
            Assert.True(PlayerLoop.RunUntil(() => ViewManager.instance.ViewState == ViewManager.PLAYER_INFO_VIEW, 10f), "profile not shown");
            Assert.True(PlayerLoop.RunUntil(() => Active("PlayerName") != null && Active("PlayerName").GetComponent<UILabel>().text == "rival", 10f));
            // Returning to the main view makes the friend list's buttons active again.
            Notice.OnSwitchToView.Fire(ViewManager.MAIN_VIEW);
            PlayerLoop.Run(0.2f);
            Click("ButtonBlack");
            Assert.True(PlayerLoop.RunUntil(() => friends.IsBlackList(rival.Id) != null, 10f), "not blacklisted");
            // A blacklisted player leaves the friend list.
            Assert.Null(Active("Player0"));

            Click("ToggleL");
            // The blacklist tab has no blacklist button, only a remove button.
            Assert.Null(Active("ButtonBlack"));
            Click("ButtonRemove");
            Assert.True(PlayerLoop.RunUntil(() => friends.Blacklists.Length == 0 && Active("Player0") == null, 10f), "not taken off");
        }
    }
}
