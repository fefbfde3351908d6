/*
 * These tests play the legion war through the lobby and the battle map. The constructor installs
 * BuildScene as the player loop's scene builder, and Dispose removes it. BuildScene reuses the
 * battle scenes and adds the LegionWar placeholder to the main scene. OpenWarScreen logs in, can
 * found a legion, and opens the war view. Each test then drives that screen through Click and
 * reads its labels through Text. A second client, `rival`, plays another legion against the same
 * server.
 */
using System;
using game_common.net_msg;
using SelvaVik.Client;
using UnityEngine;
using Xunit;

/// <summary>
/// The legion war through the real classes: the war screen (LegionWarDynamicLogic under
/// LegionWarBorderCtrl), a strong point's battle and the legion match on the battle map, against the
/// stand-in server's cities, strong points and legion war battles.
/// </summary>
[Collection("PlayerLoop")]
public class LegionWarTests : GameTest, IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so the builder is in place before every test
    /// starts.
    /// </summary>
    public LegionWarTests()
    {
        PlayerLoop.SceneBuilder = BuildScene;
    }

    /// <summary>
    /// The static builder is cleared so other tests in the collection build plain scenes.
    /// </summary>
    void IDisposable.Dispose()
    {
        PlayerLoop.SceneBuilder = null;
        // This resolves to the Dispose reachable by name, not to this explicit implementation, so
        // it does not recurse.
        Dispose();
    }

    static void BuildScene(string scene)
    {
        BattleTests.BuildScene(scene);
        // The war screen's border control is hosted only in the main scene; battle scenes stay as
        // BattleTests builds them.
        if (scene == GameUtil.SCENE_MAIN)
        {
            PlayerLoop.CreatePlaceholder("LegionWar", typeof(LegionWarBorderCtrl));
        }
    }

    /// <summary>Logs in with the managers, at level 10 founds the legion (none without a name) and opens the war screen.</summary>
    Transform OpenWarScreen(string account, string legion)
    {
        TestGame.ReadTables();
        new ManagerBootstrap();
        LogIn(account);
        TankManager.instance.Initialize();
        // The placeholder appears only once the main scene is built, so finding it marks the lobby
        // as reached.
        Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("LegionWar") != null, 60f), "no lobby");
        if (legion != null)
        {
            // The level is raised on the server's record of the player before the request, because
            // founding a legion is tied to level 10.
            m_server.PlayerById(PlayerData.instance.playerId).info.level = 10;
            ZalveLor.instance.SendMsg(new MsgRequestSetGuild() { guild = new GuildData() { name = legion } });
            Assert.True(PlayerLoop.RunUntil(() => LocalGuildInfo.instance.LocalGuildData != null, 10f), "no legion");
        }
        // The view switch makes the border control instantiate the screen under Offset. The half
        // second lets it build before the lookup.
        Notice.OnSwitchToView.Fire(ViewManager.LEGION_WAR_VIEW);
        PlayerLoop.Run(0.5f);
        return GameObject.Find("LegionWar").transform.Find("Offset/LegionWar(Clone)");
    }

    /// <summary>
    /// Throws if the path is missing, because Find then returns null.
    /// </summary>
    static string Text(Transform root, string path)
    {
        return root.Find(path).GetComponent<UILabel>().text;
    }

    static void Click(Transform root, string path)
    {
        GameObject go = root.Find(path).gameObject;
        // Calls the listener's delegate directly without going through input handling. It fails if
        // nothing is registered.
        UIEventListener.Get(go).onClick(go);
    }

    [Fact]
    public void AStrongPointsWonBattleGivesItsCitysWealthAndTheCityWhoseAttackAlertsItsHolder()
    {
        Transform screen = OpenWarScreen("alice", "Iron");
        Assert.True(PlayerLoop.RunUntil(() => screen.Find("Scores/Score0") != null, 10f), "no scores");
        Assert.Equal("军团战进行中", Text(screen, "WarTime"));
        Assert.Equal("洛阳", Text(screen, "Cities/City1/Name"));
        Assert.Equal("无人占领", Text(screen, "Cities/City1/Holder"));
        Assert.Equal("长安据点2", Text(screen, "Points/Point2/Name"));
        Assert.Equal("3000/3000 进攻0 防守0", Text(screen, "Points/Point1/State"));
        Assert.Equal("Iron", Text(screen, "Scores/Score0/Name"));

        Click(screen, "Points/Point1/ButtonAttack");
        // A battle-map tank count of 2 marks the battle as loaded.
        Assert.True(PlayerLoop.RunUntil(() => GameController.instance != null && GameController.instance.mMapTank.Count == 2, 60f), "not in the battle");
        Assert.Equal(BattleType.LEGION_WAR_2, DungeonManager.instance.BattleType);
        Transform hud = GameObject.Find("GameUI").transform;
        Assert.Equal("争夺城市", Text(hud, "mRemainTimeTip"));
        Assert.Equal("长安据点1", Text(hud, "mRemainTime"));
        TankBaseInfo tank = TankBaseInfo.ReadConfigItem(1);
        // One shot is fired for each Damage step below MaxHp. For example, MaxHp 300 and Damage
        // 100 gives shots at i = 0, 1 and 2, then 300 < 300 ends the loop. Every shot after the
        // first waits out ReloadCd, which is in milliseconds, plus a 0.2 s margin.
        for (int i = 0; i * tank.Damage < tank.MaxHp; i++)
        {
            PlayerLoop.Run(i > 0 ? tank.ReloadCd / 1000f + 0.2f : 0f);
            GameObject.Find("Fire").GetComponent<OnFireClick>().OnClick();
        }
        Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("LegionWarGameOver1(Clone)") != null, 30f), "no result");
        Assert.Equal("战斗胜利，个人财富+100", GameObject.Find("LegionWarGameOver1(Clone)").GetComponentInChildren<UILabel>().text);
        // The wealth reaches the player's info later than the result popup, so it is polled.
        Assert.True(PlayerLoop.RunUntil(() => PlayerData.instance.playerInfo.guild_point == 100, 10f), "no wealth");

        // the point's 3000 hp fell to the win: the city is Iron's, and another legion's attack alerts it
        using (OtherClient rival = new OtherClient(m_server, "rival"))
        {
            m_server.PlayerById(rival.Id).info.level = 10;
            rival.Send(new MsgRequestSetGuild() { guild = new GuildData() { name = "Steel" } });
            // The guild reply is consumed before the next request so the later Read gets the
            // dungeon response.
            rival.Read<MsgResponseGuildData>();
            rival.Send(new MsgJoinGuildBattle2() { cityid = 1, spid = 1 });
            // An empty failreason means the rival was let into the strong point's battle.
            Assert.Equal("", rival.Read<MsgResponseEnterDungeon>().failreason);
            Assert.True(PlayerLoop.RunUntil(() => ChatManager.instance.GetCacheSystemList().size == 1, 10f), "no alert");
            Assert.Equal("军团据点正在遭受攻击!", ChatManager.instance.GetCacheSystemList()[0].chatdata);
        }
    }

    [Fact]
    public void TheWarScreenGoesBackToTheLegionAndItsMatchIsFoughtForTheBase()
    {
        Transform screen = OpenWarScreen("alice", "Iron");
        Click(screen, "ButtonBack");
        Assert.Equal(ViewManager.LEGION_VIEW, ViewManager.instance.ViewState);
        Assert.False(screen.gameObject.activeInHierarchy);
        // The screen object is reused after going back, so `screen` still points at it for the
        // match button.
        Notice.OnSwitchToView.Fire(ViewManager.LEGION_WAR_VIEW);
        PlayerLoop.Run(0.5f);
        Click(screen, "ButtonMatch");
        Assert.True(PlayerLoop.RunUntil(() => GameController.instance != null && GameController.instance.mMapTank.Count == 2, 60f), "not in the match");
        Assert.Equal(BattleType.LEGION_WAR_1, DungeonManager.instance.BattleType);
        Material circle = CenterFlag.Instance.circleTransform.GetComponent<MeshRenderer>().material;
        // The base circle's colour is polled until it turns to the ally colour.
        Assert.True(PlayerLoop.RunUntil(() => circle.GetColor("_Color") == GameUtil.ColorAlly, 30f), "no base");
    }

    [Fact]
    public void APlayerInNoLegionIsSentBack()
    {
        // With no legion, opening the war view sends the player back to the legion view.
        Transform screen = OpenWarScreen("loner", null);
        Assert.Equal(ViewManager.LEGION_VIEW, ViewManager.instance.ViewState);
        Assert.False(screen.gameObject.activeInHierarchy);
    }
}
