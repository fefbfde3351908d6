/*
 * Drives three lobby screens through their UI objects. Each test logs in and makes placeholder
 * objects for the lobby router and the screen, then fires OnSwitchToView to show the screen. It
 * clicks widgets and uses PlayerLoop.RunUntil to wait until the shown text or the player data
 * matches the server's answer. Widget finds a component by the end of its hierarchy path, built by
 * Path, so that rows such as mGrid/mItemPrefab0 and mItemPrefab1 can be told apart.
 */
using System.Linq;
using game_common;
using GameServer;
using game_common.net_msg;
using SelvaVik.Client;
using UnityEngine;
using Xunit;

/// <summary>
/// The rank lists, military rank and medals and the hegemony ladder through the
/// real classes, the lobby router MainUILogicControl and the stand-in server on loopback.
/// </summary>
[Collection("PlayerLoop")]
public class RankTests : GameTest
{
    /// <summary>
    /// Inactive children are included, and the first match in hierarchy order wins. EndsWith
    /// compares characters, not whole names, so a longer path makes the match tighter. The result
    /// is null when nothing matches, which the RunUntil conditions guard with ?. .
    /// </summary>
    static T Widget<T>(GameObject root, string path) where T : Component
    {
        return root.GetComponentsInChildren<T>(true).FirstOrDefault(c => Path(c.transform).EndsWith(path));
    }

    static string Path(Transform t)
    {
        // Recurses up to the root; a label under Offset under root Rank gives "Rank/Offset/label".
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }

    [Fact]
    public void RankListRanksThePlayersAndGivesTheAwardOnce()
    {
        // The rival is created before the tester logs in, and the tie rule of the day list below
        // depends on that order.
        CreateOtherPlayer("rival", "rival");
        LogInToLobby("tester");
        PlayerLoop.CreatePlaceholder("GameUI", typeof(MainUILogicControl));
        GameObject rank = PlayerLoop.CreatePlaceholder("Rank", typeof(RankLogicController));
        GameObject profile = PlayerLoop.CreatePlaceholder("PlayerInfo", typeof(PlayerInfoLogicController));
        PlayerLoop.Run(0.1f);

        // Equal score and level: the older player (lower id) leads the day list.
        Notice.OnSwitchToView.Fire(ViewManager.RANK_PLAYER_VIEW);
        // The ?. covers the frames before the own row's label exists; the row shows 2 because the
        // rival wins the tie.
        Assert.True(PlayerLoop.RunUntil(() => Widget<UILabel>(rank, "myItem/rankLabel")?.text == "2", 10f), "own row not shown");
        Assert.Equal("rival", Widget<UILabel>(rank, "mGrid/mItemPrefab0/playerNameText").text);
        Assert.Equal("tester", Widget<UILabel>(rank, "mGrid/mItemPrefab1/playerNameText").text);
        // The row shows 15000 as the award for rank 2, and the gold check below expects the same
        // amount.
        Assert.Equal("15000", Widget<UILabel>(rank, "myItem/awardLabel").text);

        // The award of rank 2 is given once: then the row shows it taken and the server refuses another.
        EventDelegate.Execute(Widget<UIButton>(rank, "myItem/ButtonAward").onClick);
        // After the reply changes the row's taken label, gold must be exactly the initial gold
        // plus 15000.
        Assert.True(PlayerLoop.RunUntil(() => Widget<UILabel>(rank, "myItem/getLabel").text == "已领", 10f), "award not taken");
        Assert.Equal(StandInServer.InitialPlayer.Gold + 15000, PlayerData.instance.playerInfo.goldnum);
        uint refused = 0;
        // The listener added here only sees the answer to the repeated request. refused stays 0
        // until a reply with a nonzero fail_id arrives.
        ZalveLor.instance.AddOrRemoveListener<MsgResponseRankReward>((m, t) => refused = ((MsgResponseRankReward)m).fail_id, true);
        ActivityCommon.MsgRequestRankReward(ActivityCommon.RANK_DAY);
        Assert.True(PlayerLoop.RunUntil(() => refused != 0, 10f));
        Assert.Equal((uint)ErrorCodes.RANK_REWARD_TAKEN, refused);

        // A click on a row opens that player's profile.
        GameObject row = Widget<Transform>(rank, "mGrid/mItemPrefab0/ClickObject").gameObject;
        // Clicking row 0's ClickObject opens the profile of the player on that row, here the
        // rival.
        UIEventListener.Get(row).onClick(row);
        Assert.True(PlayerLoop.RunUntil(() => ViewManager.instance.ViewState == ViewManager.PLAYER_INFO_VIEW, 10f), "profile not shown");
        Assert.True(PlayerLoop.RunUntil(() => Widget<UILabel>(profile, "PlayerName").text == "rival", 10f));
    }

    [Fact]
    public void MilitaryShowsTheRanksFromTheOwnAndTheMedalTips()
    {
        // The tables the game reads from its config bundle at start (static, kept for the process).
        TestGame.ReadTables();
        LogInToLobby("tester");
        PlayerLoop.CreatePlaceholder("GameUI", typeof(MainUILogicControl));
        GameObject military = PlayerLoop.CreatePlaceholder("Military", typeof(MilitaryBorderLogicControl));
        PlayerLoop.Run(0.1f);

        // The view has no UpdateView of its own: the lobby router shows it.
        Notice.OnSwitchToView.Fire(ViewManager.MILITARY_VIEW);
        PlayerLoop.Run(0.1f);
        // Offset is active while the view is shown, and after the switch to MAIN_VIEW at the end
        // it is inactive.
        Assert.True(military.transform.Find("Offset").gameObject.activeSelf);
        Assert.Equal("Lv1 列兵", Widget<UILabel>(military, "Rank1/MainProperty/PropertyLevel").text);
        // Only Rank1 shows its border, which fits a newly created player at level 1.
        Assert.True(Widget<UISprite>(military, "Rank1/MainProperty/PropertyBorder").gameObject.activeSelf);
        Assert.False(Widget<UISprite>(military, "Rank2/MainProperty/PropertyBorder").gameObject.activeSelf);
        // The second rank's Sub1 label shows the Energy of PlayerLevel row 2.
        Assert.Equal(PlayerLevel.ReadConfigItem(2).Energy.ToString(), Widget<UILabel>(military, "Rank2/Sub1/ProperrtValue").text);

        // A medal's click opens its tooltip from MedalConfig.
        GameObject medal = Widget<AccountMedalBinding>(military, "Medals/Medal2").gameObject;
        UIEventListener.Get(medal).onClick(medal);
        PlayerLoop.Run(0.1f);
        // FindObjectOfType searches the whole scene, so the tip is found wherever the click made
        // it.
        AccountMedalTip tip = Object.FindObjectOfType(typeof(AccountMedalTip)) as AccountMedalTip;
        Assert.NotNull(tip);
        Assert.Equal(MedalConfig.ReadConfigItem(2).Name, Widget<UILabel>(tip.gameObject, "Name").text);

        Notice.OnSwitchToView.Fire(ViewManager.MAIN_VIEW);
        PlayerLoop.Run(0.1f);
        Assert.False(military.transform.Find("Offset").gameObject.activeSelf);
    }

    static void Click(GameObject go)
    {
        UIEventListener.Get(go).onClick(go);
    }

    [Fact]
    public void HegemonyEnrolsAcceptsTheOfferListsTheLadderAndRefusesWithoutFuel()
    {
        CreateOtherPlayer("rival", "rival");
        LogInToLobby("tester");
        PlayerLoop.CreatePlaceholder("GameUI", typeof(MainUILogicControl));
        GameObject hegemony = PlayerLoop.CreatePlaceholder("Hegemony", typeof(HegemonyBorderLogicControl));
        PlayerLoop.Run(0.1f);
        Notice.OnSwitchToView.Fire(ViewManager.HEGEMONY_VIEW);
        PlayerLoop.Run(0.1f);
        GameObject match = Widget<Transform>(hegemony, "HegemonyDynamic(Clone)/MatchButton").gameObject;
        UILabel state = Widget<UILabel>(hegemony, "HegemonyDynamic(Clone)/MatchState");
        Assert.Equal("未报名", state.text);

        // Each bout accepted takes MatchEnergy fuel, until the server refuses the enrolment.
        int bouts = 0;
        // Each pass must take exactly MatchEnergy fuel. With 12 fuel and MatchEnergy 5, for
        // example, two bouts run and the loop stops with 2 left.
        while (PlayerData.instance.playerInfo.energy >= StandInServer.MatchEnergy)
        {
            int energy = PlayerData.instance.playerInfo.energy;
            Click(match);
            ComfirmWindow offer = null;
            // offer is assigned inside the condition, and enrolment must be in matching state
            // while the offer is shown.
            Assert.True(PlayerLoop.RunUntil(() => (offer = Object.FindObjectOfType(typeof(ComfirmWindow)) as ComfirmWindow) != null, 10f), "no offer");
            Assert.Equal(EnrollState.InMatching, EnrollCommon.mAction);
            // Fuel is taken only after the offer is accepted with mButtonOk.
            Click(Widget<Transform>(offer.gameObject, "mButtonOk").gameObject);
            Assert.True(PlayerLoop.RunUntil(() => PlayerData.instance.playerInfo.energy == energy - StandInServer.MatchEnergy, 10f), "fuel not taken");
            Assert.Equal("匹配成功", state.text);
            PlayerLoop.Run(1f);
            bouts++;
        }
        // If the player starts with too little fuel, the loop never runs, and this fails instead
        // of passing silently.
        Assert.True(bouts > 0);
        Click(match);
        // With fuel below MatchEnergy, the click puts the state label back to its not-enrolled
        // text and leaves no offer window.
        Assert.True(PlayerLoop.RunUntil(() => state.text == "未报名", 10f), "enrolment not refused");
        Assert.Null(Object.FindObjectOfType(typeof(ComfirmWindow)));

        // The ladder holds only the players who entered a bout.
        Click(Widget<Transform>(hegemony, "HegemonyDynamic(Clone)/SlicedRank").gameObject);
        // The first ladder row must be the tester; ?. covers the frames before rows are built.
        Assert.True(PlayerLoop.RunUntil(() => Widget<UILabel>(hegemony, "RankGrid/mItemPrefab0/Name")?.text == "tester", 10f), "no ladder");
        // There is at most one row, since the rival never entered a bout.
        Assert.False(Widget<Transform>(hegemony, "RankGrid").GetComponentsInChildren<HegemonyRankItem>().Length > 1);
        Assert.True(PlayerLoop.RunUntil(() => Widget<UILabel>(hegemony, "SelfRankItem/Name").text == "tester", 10f), "own row not shown");
    }
}
