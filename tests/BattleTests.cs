/*
 * Drives the game's battle features end to end by stepping PlayerLoop until the client reaches a
 * state, then checking the client's data, the scene's objects and the server session behind
 * m_server. The constructor installs BuildScene as PlayerLoop.SceneBuilder and Dispose removes it,
 * so each load of the lobby or the first battle map gets the named roots that the game's code and
 * these tests look up. EnterMelee is the shared path into a melee: log in, wait for the lobby,
 * open the battle selection, click the melee button, then wait for two tanks (the player's and the
 * server's dummy). OtherClient connections to the same server act as opponents, friends, team
 * members and watchers. The tests share static engine state through PlayerLoop, so the class
 * belongs to the "PlayerLoop" xUnit collection, whose tests do not run in parallel.
 */
using System;
using System.Reflection;
using game_common.net_msg;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle jobs through the real classes: selection and entry, the fight, the result
/// and spectating, against the stand-in scene server's melee dungeon on loopback. The
/// scenes hold the roots the host gives them: the lobby's screens and each battle map's HUD,
/// GameController, fire button and sight.
/// </summary>
[Collection("PlayerLoop")]
public class BattleTests : GameTest, IDisposable
{
    /// <summary>
    /// The GameTest base constructor runs before this one; the builder is in place before any test
    /// logs in, so the first scene load already finds it.
    /// </summary>
    public BattleTests()
    {
        PlayerLoop.SceneBuilder = BuildScene;
    }

    /// <summary>
    /// The builder is cleared first, and the inherited Dispose runs after it, so no later scene
    /// load in teardown or in another test class builds these roots.
    /// </summary>
    void IDisposable.Dispose()
    {
        PlayerLoop.SceneBuilder = null;
        Dispose();
    }

    /// <summary>
    /// Runs once the old scene's objects are gone; any scene name other than these two gets no
    /// roots. The lookups below succeed without prefabs because placeholders invent the children
    /// that Transform.Find asks for.
    /// </summary>
    internal static void BuildScene(string scene)
    {
        // The root names matter: the tests find "Battle" to know the lobby is up, "Accout" for the
        // result panel and "GameUI" in the lobby.
        if (scene == GameUtil.SCENE_MAIN)
        {
            PlayerLoop.CreatePlaceholder("GameUI", typeof(MainUILogicControl));
            PlayerLoop.CreatePlaceholder("Battle", typeof(BattleBorderLogicControl));
            PlayerLoop.CreatePlaceholder("Accout", typeof(AccoutBorderLogicControl));
        }
        else if (scene == GameUtil.SCENE_GAME_0)
        {
            PlayerLoop.CreatePlaceholder("UI Root", typeof(UIRoot));
            // Both HUD controllers sit on one object; the tests later read its children ExitIcon,
            // ButtonRank, mMiniMap, BuffIcon(Clone) and SettingRoot.
            GameObject hud = PlayerLoop.CreatePlaceholder("GameUI", typeof(GameUIController), typeof(GameUIBuffController));
            // as the host joins them: the HUD's exit and rank buttons, the minimap on GameUIController.mMiniMap
            hud.transform.Find("ExitIcon").gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(hud.GetComponent<GameUIController>(), "ShowExitBattleDialog"));
            // With these delegates, UIButton.OnClick on ExitIcon or ButtonRank calls the
            // controller's method by name, as the rank and exit tests do.
            hud.transform.Find("ButtonRank").gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(hud.GetComponent<GameUIController>(), "ShowRankDialog"));
            // The minimap test reads the MeshFilter mesh of this child and expects one quad for
            // each mark and each tank.
            hud.transform.Find("mMiniMap").gameObject.AddComponent<MiniMapController>();
            // the fields the host sets: the HUD's rank dialogs, the minimap of the debug switch
            foreach (string field in new[] { "RankDialogPfb", "RankTeamDialogPfb" })
                typeof(GameUIController).GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(hud.GetComponent<GameUIController>(), Resources.Load("Prefabs/" + field));
            // The private mMap of DebugMiniMap gets the same mMiniMap child that the HUD uses, so
            // its "Map" GUI button hides the HUD's minimap. GetField returns null when no field
            // has that name, and SetValue then throws a NullReferenceException, so renaming mMap
            // breaks the battle scene build.
            typeof(DebugMiniMap).GetField("mMap", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(PlayerLoop.CreatePlaceholder("DebugTools", typeof(DebugMiniMap)).GetComponent<DebugMiniMap>(), hud.transform.Find("mMiniMap").gameObject);
            // Tests poll GameController.instance and its mMapTank count to know that a battle is
            // loaded and how many tanks it holds.
            PlayerLoop.CreatePlaceholder("GameController", typeof(GameController));
            PlayerLoop.CreatePlaceholder("Main Camera", typeof(Camera), typeof(CameraSmoothFollow));
            // the base, its circle on itself, where the stand-in server counts the tanks in it
            PlayerLoop.CreatePlaceholder("CenterFlag", typeof(CenterFlag), typeof(MeshRenderer)).transform.position = new Vector3(20f, 0f, 35f);
            // The Fire helper finds this object by name and calls OnFireClick.OnClick directly,
            // with no input event.
            PlayerLoop.CreatePlaceholder("Fire", typeof(OnFireClick));
            PlayerLoop.CreatePlaceholder("Sight", typeof(TankSightController));
        }
    }

    /// <summary>
    /// The expected numbers of every test (MaxHp, Damage, SpeedMove, ReloadCd, MoneyIncRate, Type)
    /// come from tank config item 1. The tables are read again on each call before the item is
    /// looked up.
    /// </summary>
    static TankBaseInfo StartTank()
    {
        TestGame.ReadTables();
        return TankBaseInfo.ReadConfigItem(1);
    }

    /// <summary>Logs in, opens the battle selection and chooses the melee, until the map holds both tanks.</summary>
    void EnterMelee(string account)
    {
        // LogIn comes from the GameTest base. TankManager is initialised before the lobby appears.
        LogIn(account);
        TankManager.instance.Initialize();
        // The "Battle" root exists only after BuildScene has run for the lobby scene, so it marks
        // a finished login.
        Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("Battle") != null, 30f), "no lobby");
        // The selection view is opened through the notice instead of a lobby button.
        Notice.OnSwitchToView.Fire(ViewManager.BATTLE_SEL_VIEW);
        // Half a second of simulated time lets the view instantiate BattleSelector(Clone) under
        // the Battle root.
        PlayerLoop.Run(0.5f);
        Transform melee = GameObject.Find("Battle").transform.Find("Offset/BattleSelector(Clone)/Normalview/ButtonMelee");
        Assert.NotNull(melee);
        // The selector component sits two levels up: ButtonMelee, then Normalview, then
        // BattleSelector(Clone).
        Assert.NotNull(melee.parent.parent.GetComponent<BattleSelectorControl>());
        // The NGUI listener's onClick is invoked directly, with the button as its argument, as a
        // real click would send it.
        UIEventListener.Get(melee.gameObject).onClick(melee.gameObject);
        // Two tanks means the player's and the server's dummy. The wait may take up to 60 s of
        // simulated time for the response and the map load.
        Assert.True(PlayerLoop.RunUntil(() => GameController.instance != null && GameController.instance.mMapTank.Count == 2, 60f), "not in the battle");
        // The extra half second lets the spawned tanks finish starting before a test acts on them.
        PlayerLoop.Run(0.5f);
    }

    /// <summary>
    /// A click while the gun is still reloading fires nothing, so tests that fire more than once
    /// wait ReloadCd between clicks.
    /// </summary>
    static void Fire()
    {
        GameObject.Find("Fire").GetComponent<OnFireClick>().OnClick();
    }

    [Fact]
    public void MeleeIsEnteredForItsFuelOnTheFirstMap()
    {
        EnterMelee("fighter");

        Assert.Equal(GameUtil.SCENE_GAME_0, Application.loadedLevelName);
        Assert.Equal(BattleType.MELEE, DungeonManager.instance.BattleType);
        // Entering costs one GameUtil.BATTLE_ENERGY, taken from the energy the server gives a new
        // player.
        Assert.Equal(StandInServer.InitialPlayer.Energy - GameUtil.BATTLE_ENERGY, PlayerData.instance.playerInfo.energy);
        GameObject me = GameController.instance.FindMainRole();
        Assert.NotNull(me.GetComponent<PlayerTankController>());
        Assert.NotNull(me.GetComponent<PlayerControllerImpl>());
        // The player's tank starts at full MaxHp of tank item 1.
        Assert.Equal(StartTank().MaxHp, DungeonManager.instance.GetPlayer(PlayerData.instance.playerId).hp);
        // The remaining time may lag BattleSeconds by up to 10 s, which is the time entering took.
        Assert.True(DungeonManager.instance.GetRemainTime() > StandInServer.BattleSeconds - 10);
    }

    [Fact]
    public void MovesReachTheOtherPlayersAndAShotTakesTheTanksDamage()
    {
        EnterMelee("fighter");
        uint me = PlayerData.instance.playerId;
        // The second client joins the same melee, so the map then holds three tanks: the player,
        // the dummy and "other".
        using (OtherClient other = new OtherClient(m_server, "other"))
        {
            other.Send(new MsgRequestEnterDungeon() { battletype = (uint)BattleType.MELEE });
            other.Read<MsgResponseEnterDungeon>();
            Assert.True(PlayerLoop.RunUntil(() => GameController.instance.mMapTank.Count == 3, 30f));

            // W drives the tank forward (+z) at its SpeedMove; the other player gets the frames.
            Vector3 start = GameController.instance.FindMainRole().transform.position;
            // PressKey holds a key only for the next frame, so W is pressed again before each of
            // 30 steps of 1/30 s, which is one second of driving.
            for (int i = 0; i < 30; i++)
            {
                PlayerLoop.PressKey(KeyCode.W);
                PlayerLoop.Step();
            }
            // Half a second more lets the last moves go out as frames to the server.
            PlayerLoop.Run(0.5f);
            float moved = GameController.instance.FindMainRole().transform.position.z - start.z;
            // One second of driving is expected to cover about SpeedMove/100 units, within ±50%.
            // For example, SpeedMove 600 accepts from 3 to 9 units.
            Assert.InRange(moved, 0.5f * StartTank().SpeedMove / 100f, 1.5f * StartTank().SpeedMove / 100f);
            // Frame positions are scaled by GameController.POS_SCALE. The -1 allows for rounding,
            // so frames are read until one shows the player at the final z.
            MsgNotifyFrameSync frame = other.Read<MsgNotifyFrameSync>(m => m.data.Exists(f => f.playerid == me && f.posz >= (start.z + moved) * GameController.POS_SCALE - 1));
            // Driving alone sends no shot: the first entry of that frame has fire 0.
            Assert.Equal(0u, frame.data[0].fire);
        }

        // The dummy ahead loses the tank's Damage; its HP bar follows. The gun then reloads: a
        // second click at once fires nothing.
        int dummyHp = DungeonManager.instance.GetPlayer(StandInServer.DummyId).hp;
        // The second click comes at once, inside the reload time. The hp check below expects
        // exactly one Damage, so it proves that click fired nothing.
        Fire();
        Fire();
        Assert.True(PlayerLoop.RunUntil(() => DungeonManager.instance.GetPlayer(StandInServer.DummyId).hp < dummyHp, 30f), "no hit");
        Assert.Equal(dummyHp - StartTank().Damage, DungeonManager.instance.GetPlayer(StandInServer.DummyId).hp);
        // Two more seconds let the HP bar update and show that no second hit lands late.
        PlayerLoop.Run(2f);
        HPBarController bar = GameObject.Find("GameUI").GetComponentInChildren<HPBarController>();
        UISprite fill = bar.transform.Find("mSprite").GetComponent<UISprite>();
        // The fill is the dummy's share of hp left, to 2 decimals. For example, Damage 20 and
        // MaxHp 200 give 1 - 20/200 = 0.9.
        Assert.Equal(1f - (float)StartTank().Damage / StartTank().MaxHp, fill.fillAmount, 2);
        Assert.Equal(dummyHp - StartTank().Damage, DungeonManager.instance.GetPlayer(StandInServer.DummyId).hp);
    }

    [Fact]
    public void DestroyingTheLastEnemyEndsTheMatchWithTheResultInTheLobby()
    {
        EnterMelee("fighter");
        // The coins before the battle are kept to check the reward later.
        uint coins = PlayerData.instance.playerInfo.coinnum;
        // one experience short of level 2: the battle's experience raises the level, and the level-up popup shows
        TestGame.ReadTables();
        // The experience is set on the server's session one short of the level-1 UpgrateExp, so
        // any experience from the battle reaches level 2.
        m_server.SessionOf(PlayerData.instance.playerId).player.info.experience = PlayerLevel.ReadConfigItem(1).UpgrateExp - 1;
        // This is the integer ceiling of MaxHp/Damage, the shots needed to destroy the dummy. For
        // example, MaxHp 250 and Damage 60 give (250+59)/60 = 5.
        int shots = (StartTank().MaxHp + StartTank().Damage - 1) / StartTank().Damage;
        for (int i = 0; i < shots; i++)
        {
            // There is no wait before the first shot. Each later shot waits ReloadCd (in ms) plus
            // 0.2 s, so it is not swallowed by the reload: ReloadCd 1500 waits 1.7 s.
            PlayerLoop.Run(i > 0 ? StartTank().ReloadCd / 1000f + 0.2f : 0f);
            Fire();
        }
        // (the popup shows until the result dialog closes it)
        Assert.True(PlayerLoop.RunUntil(() => PlayerData.instance.playerInfo.level == 2, 30f), "no level-up");
        // After the level-up, the leftover experience reads 0.
        Assert.Equal(0d, PlayerData.instance.playerInfo.experience);
        // The level-up popup exists at this point; the result dialog closes it later.
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<LevelUpAnimtiaon>());
        // the result dialog comes 3 s after the game over; closing it leaves the dungeon
        Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("GameOverDialogPfb(Clone)") != null, 30f), "no game over");
        Transform ok = GameObject.Find("GameOverDialogPfb(Clone)").transform.Find("mButtonOk");
        // Its OK button leaves the dungeon and loads the lobby on the result view.
        UIEventListener.Get(ok.gameObject).onClick(ok.gameObject);
        Assert.True(PlayerLoop.RunUntil(() => Application.loadedLevelName == GameUtil.SCENE_MAIN && ViewManager.instance.ViewState == ViewManager.ACCOUT_VIEW, 60f), "no result");

        // The result panel's values are read from labels under the Accout root that BuildScene
        // created.
        Transform account = GameObject.Find("Accout").transform.Find("Offset/AccountDynamic(Clone)");
        Assert.Equal("1", account.Find("AccoutList/Item2/Value").GetComponent<UILabel>().text);
        // Item1 shows the number of shots fired, and Item2 shows 1.
        Assert.Equal(shots.ToString(), account.Find("AccoutList/Item1/Value").GetComponent<UILabel>().text);
        Assert.Equal("第1名", account.Find("Rank").GetComponent<UILabel>().text);
        // coins: the damage dealt times the tank's MoneyIncRate
        uint earned = (uint)(StartTank().MaxHp * StartTank().MoneyIncRate);
        Assert.Equal(earned.ToString(), account.Find("BaseAward/Item1/Value").GetComponent<UILabel>().text);
        // The coins reach PlayerData after the panel shows them, so they are polled for up to 10
        // s.
        Assert.True(PlayerLoop.RunUntil(() => PlayerData.instance.playerInfo.coinnum == coins + earned, 10f));

        Transform back = account.Find("ButtonBack");
        // Back leaves the result view for the main view and clears the dungeon player info.
        UIEventListener.Get(back.gameObject).onClick(back.gameObject);
        PlayerLoop.Run(0.5f);
        Assert.Equal(ViewManager.MAIN_VIEW, ViewManager.instance.ViewState);
        Assert.Null(PlayerData.instance.dungeonPlayerInfo);
    }

    [Fact]
    public void TheSecondHitDropsABuffThatThePickerGetsAndThatRaisesItsDamage()
    {
        EnterMelee("picker");
        // The two shots are spaced by the reload time, so both hit. The second hit makes the dummy
        // drop an item.
        for (int i = 0; i < 2; i++)
        {
            Fire();
            PlayerLoop.Run(StartTank().ReloadCd / 1000f + 0.2f);
        }
        Assert.True(PlayerLoop.RunUntil(() => DungeonManager.instance.mPickItems.Count == 1, 30f), "no drop");
        PickItemInfo item = new System.Collections.Generic.List<PickItemInfo>(DungeonManager.instance.mPickItems.Values)[0];
        Assert.Equal((uint)PickItemType.Buff, item.type);
        // The drop object falls first and stays inactive until it lands, so the wait below covers
        // the fall.
        DropItem drop = GameObject.FindObjectOfType<DropItemController>().DropItems[0];
        Assert.True(PlayerLoop.RunUntil(() => drop.gameObject.activeSelf, 30f), "still falling");

        // the tank on the drop picks it up: the server gives the attack buff, the HUD shows it
        GameController.instance.FindMainRole().transform.position = drop.transform.position;
        // The player's dungeon info is polled for the buff the server grants on pickup.
        DungeonPlayerInfo me = DungeonManager.instance.GetPlayer(PlayerData.instance.playerId);
        Assert.True(PlayerLoop.RunUntil(() => me.buf_type.Contains((uint)BuffType.AddAttack), 30f), "no buff");
        // Once picked up, the item is gone from the dungeon's pick items.
        Assert.Empty(DungeonManager.instance.mPickItems);
        // The HUD's buff icon label names the buff it shows.
        Assert.Equal("攻击力", GameObject.Find("GameUI").transform.Find("BuffIcon(Clone)/desLabel").GetComponent<UILabel>().text);

        int hp = DungeonManager.instance.GetPlayer(StandInServer.DummyId).hp;
        Fire();
        Assert.True(PlayerLoop.RunUntil(() => DungeonManager.instance.GetPlayer(StandInServer.DummyId).hp < hp, 30f), "no hit");
        // The cast truncates the buffed damage. For example, Damage 60 and AttackBuffRate 1.5 give
        // 90.
        Assert.Equal(hp - (int)(StartTank().Damage * StandInServer.AttackBuffRate), DungeonManager.instance.GetPlayer(StandInServer.DummyId).hp);
    }

    [Fact]
    public void TanksComeFromTheirPrefabWithTheirAnimationAndBuffs()
    {
        EnterMelee("prefab");
        GameObject me = GameController.instance.FindMainRole();
        // The main tank comes from the prefab of tank item 1's Type.
        Assert.Equal(StartTank().Type, me.GetComponent<TankTypeController>().type);
        // Single fails if prefab and code both add a controller, which would leave two on the
        // tank.
        Assert.Single(me.GetComponents<PlayerControllerImpl>());
        Assert.Single(me.GetComponents<PlayerAnimationControllerImpl>());
        PlayerBuffController buffs = me.GetComponent<PlayerBuffController>();
        Assert.Single(me.GetComponents<PlayerBuffControllerImpl>());
        Assert.False(buffs.IsOnFire);
        // IsOnFire is checked right after the list changes, with no step in between, so it reads
        // the synced buff list live.
        me.GetComponent<TankController>().SyncPlayerInfo.buf_type.Add((uint)BuffType.OnFire);
        Assert.True(buffs.IsOnFire);
        Assert.False(buffs.IsTrackDestroyed);
    }

    [Fact]
    public void ATeamBattlesBaseShowsWhoHoldsIt()
    {
        // These are the same first steps as EnterMelee, but the battle type is TEAM.
        LogIn("holder");
        TankManager.instance.Initialize();
        Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("Battle") != null, 30f), "no lobby");
        // The team dungeon is requested straight through the client's message sender, with no
        // selection UI.
        SelvaVik.Client.ZalveLor.instance.SendMsg(new MsgRequestEnterDungeon() { battletype = (uint)BattleType.TEAM });
        Assert.True(PlayerLoop.RunUntil(() => GameController.instance != null && GameController.instance.mMapTank.Count == 2, 60f), "not in the team battle");
        Material circle = CenterFlag.Instance.circleTransform.GetComponent<MeshRenderer>().material;
        // the team's tank and the dummy both in the base: a tie shows the ally colour
        Assert.True(PlayerLoop.RunUntil(() => circle.GetColor("_Color") == GameUtil.ColorAlly, 30f), "no base info");
        // the rank list by side: the player's, the dummy's
        GameObject.Find("GameUI").transform.Find("ButtonRank").GetComponent<UIButton>().OnClick();
        PlayerLoop.Run(0.5f);
        // The team rank dialog lists players by side, under Ally and Enemy.
        Transform ranks = GameObject.Find("RankTeamDialogPfb(Clone)").transform;
        Assert.Equal(DungeonManager.instance.GetPlayer(PlayerData.instance.playerId).name, ranks.Find("Ally/Player0/Name").GetComponent<UILabel>().text);
        Assert.Equal(DungeonManager.instance.GetPlayer(StandInServer.DummyId).name, ranks.Find("Enemy/Player0/Name").GetComponent<UILabel>().text);

        // out of the base, the dummy holds it
        GameObject me = GameController.instance.FindMainRole();
        // This position lies far from the base, which BuildScene puts at (20, 0, 35).
        me.transform.position = new Vector3(100f, 0f, 100f);
        // The test builds and sends one frame itself, so the server sees the new position without
        // waiting for the controller's own sending.
        MsgRequestFrameSync sync = new MsgRequestFrameSync();
        sync.data.Add(me.GetComponent<PlayerControllerImpl>().MakeFrame());
        SelvaVik.Client.ZalveLor.instance.SendMsg(sync);
        Assert.True(PlayerLoop.RunUntil(() => circle.GetColor("_Color") == GameUtil.ColorEnemy, 30f), "the base is not lost");
    }

    [Fact]
    public void TheMinimapDrawsEachTankOfTheBattle()
    {
        EnterMelee("mapper");
        GameObject map = GameObject.Find("GameUI").transform.Find("mMiniMap").gameObject;
        // The mesh gets four vertices for each quad, so seven quads give 28 vertices.
        Mesh mesh = map.GetComponent<MeshFilter>().mesh;
        // one quad each: the paper, the four compass marks and the two tanks
        Assert.True(PlayerLoop.RunUntil(() => mesh.vertices.Length == 4 * 7, 10f), "tanks not drawn");
        // the debug switch hides it
        PlayerLoop.PressGuiButton("Map");
        // One step runs the OnGUI pass in which the queued "Map" button reads as pressed.
        PlayerLoop.Step();
        Assert.False(map.activeSelf);
    }

    [Fact]
    public void TheRankButtonShowsTheBattlesRankListUntilItIsPressedAgain()
    {
        EnterMelee("ranked");
        UIButton rank = GameObject.Find("GameUI").transform.Find("ButtonRank").GetComponent<UIButton>();
        rank.OnClick();
        PlayerLoop.Run(0.5f);
        // a row for each tank of the battle: the player's and the dummy's
        Transform list = GameObject.Find("RankDialogPfb(Clone)").transform.Find("List");
        // The two rows may come in either order, so the names are checked with Contains.
        string[] names = { list.Find("Player0/Name").GetComponent<UILabel>().text, list.Find("Player1/Name").GetComponent<UILabel>().text };
        Assert.Contains(DungeonManager.instance.GetPlayer(PlayerData.instance.playerId).name, names);
        Assert.Contains(DungeonManager.instance.GetPlayer(StandInServer.DummyId).name, names);
        // A second click on the same button closes the dialog.
        rank.OnClick();
        PlayerLoop.Run(0.5f);
        Assert.Null(GameObject.Find("RankDialogPfb(Clone)"));
    }

    [Fact]
    public void WhenTheTimeRunsOutTheMostDamageWins()
    {
        // The battle length is a static on StandInServer; the finally block restores it, so later
        // tests get the usual length.
        int seconds = StandInServer.BattleSeconds;
        StandInServer.BattleSeconds = 10;
        try
        {
            int result = 0;
            // The listener is added before entering, so a game-over notice that comes early is not
            // missed.
            SelvaVik.Client.ZalveLor.instance.AddOrRemoveListener<MsgNotifyGameOver>((m, t) => result = ((MsgNotifyGameOver)m).result, true);
            EnterMelee("fighter");
            // One shot gives the player damage dealt while the dummy has dealt none.
            Fire();
            // the server's clock is the real one
            DateTime until = DateTime.UtcNow.AddSeconds(30);
            // The server times the battle by the real clock, so the loop steps frames until the
            // notice comes or 30 real seconds pass. Simulated time alone would never reach the
            // end.
            while (result == 0 && DateTime.UtcNow < until)
            {
                PlayerLoop.Step();
            }
            // Result 1 and first place in rank_list go to the player. The dummy is still alive, so
            // the win came from the time running out.
            Assert.Equal(1, result);
            Assert.Equal(PlayerData.instance.playerId, DungeonManager.instance.rank_list[0]);
            Assert.True(DungeonManager.instance.GetPlayer(StandInServer.DummyId).hp > 0);
        }
        finally
        {
            StandInServer.BattleSeconds = seconds;
        }
    }

    [Fact]
    public void LeavingABattleGoesBackToTheLobbyWithoutAResult()
    {
        EnterMelee("fighter");
        // the exit button asks; Cancel opens the in-battle settings in place of the minimap, the button closes them
        Transform hud = GameObject.Find("GameUI").transform;
        UIButton exit = hud.Find("ExitIcon").GetComponent<UIButton>();
        // The exit button opens the confirm dialog; half a second lets it appear.
        exit.OnClick();
        PlayerLoop.Run(0.5f);
        // Cancel shows the in-battle settings, hides the minimap and changes the exit icon's
        // sprite.
        Click(GameObject.Find("ExitBattleDialogPfb(Clone)").transform.Find("mButtonCancel"));
        PlayerLoop.Run(0.5f);
        Assert.True(hud.Find("SettingRoot/SettingDynamic2(Clone)").gameObject.activeSelf);
        Assert.False(hud.Find("mMiniMap").gameObject.activeSelf);
        Assert.Equal("fanhuijixu", hud.Find("ExitIcon").GetComponent<UISprite>().spriteName);
        // With the settings shown, the exit button closes them at once, with no step and no
        // dialog.
        exit.OnClick();
        Assert.False(hud.Find("SettingRoot/SettingDynamic2(Clone)").gameObject.activeSelf);
        Assert.True(hud.Find("mMiniMap").gameObject.activeSelf);
        Assert.Null(GameObject.Find("ExitBattleDialogPfb(Clone)"));

        exit.OnClick();
        PlayerLoop.Run(0.5f);
        // OK leaves the battle for the lobby's main view, with no result view, and the battle type
        // returns to NONE.
        Click(GameObject.Find("ExitBattleDialogPfb(Clone)").transform.Find("mButtonOk"));
        Assert.True(PlayerLoop.RunUntil(() => Application.loadedLevelName == GameUtil.SCENE_MAIN && ViewManager.instance.ViewState == ViewManager.MAIN_VIEW, 60f), "not back");
        Assert.Equal(BattleType.NONE, DungeonManager.instance.BattleType);

        // the player is out of the dungeon: another melee can be entered
        Notice.OnSwitchToView.Fire(ViewManager.BATTLE_SEL_VIEW);
        PlayerLoop.Run(0.5f);
        Transform melee = GameObject.Find("Battle").transform.Find("Offset/BattleSelector(Clone)/Normalview/ButtonMelee");
        UIEventListener.Get(melee.gameObject).onClick(melee.gameObject);
        Assert.True(PlayerLoop.RunUntil(() => GameController.instance != null && GameController.instance.mMapTank.Count == 2, 60f), "not in the battle again");
        // Each melee entered costs one BATTLE_ENERGY, so two are gone from the initial energy.
        Assert.Equal(StandInServer.InitialPlayer.Energy - 2 * GameUtil.BATTLE_ENERGY, PlayerData.instance.playerInfo.energy);
    }

    [Fact]
    public void AnOnlineFriendsBattleIsWatchedFromTheFriendsRow()
    {
        using (OtherClient friend = new OtherClient(m_server, "friend"))
        {
            // A ManagerBootstrap is constructed before LogIn, as in the team tests.
            new ManagerBootstrap();
            LogIn("viewer");
            TankManager.instance.Initialize();
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("Battle") != null, 30f), "no lobby");
            // BuildScene gives the lobby no Task root, so it is added by hand once the lobby
            // exists.
            PlayerLoop.CreatePlaceholder("Task", typeof(TaskBorderLogicControl));
            // The friend is added directly, and the test waits for its row's watch button.
            FriendsManager.OnRequestAddFriend(friend.Id);
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("Player0/ButtonWatch") != null, 10f), "no watch button");

            // a friend in no battle is refused
            Click(GameObject.Find("Player0/ButtonWatch").transform);
            // Watching a friend who is in no battle opens a message dialog instead of loading a
            // map.
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("DialogMessage(Clone)/mContent") != null, 10f), "not refused");
            Assert.Equal("该玩家不在战斗中", GameObject.Find("DialogMessage(Clone)/mContent").GetComponent<UILabel>().text);

            friend.Send(new MsgRequestEnterDungeon() { battletype = (uint)BattleType.MELEE });
            // Responses are read until one carries a nonzero dungeonid, which the second watcher
            // uses below.
            MsgResponseEnterDungeon entered = friend.Read<MsgResponseEnterDungeon>(m => m.dungeonid != 0);
            Click(GameObject.Find("Player0/ButtonWatch").transform);
            // A watcher brings no tank: the two tanks are the friend's and the dummy's, and the
            // friend's is the main role.
            Assert.True(PlayerLoop.RunUntil(() => GameController.instance != null && GameController.instance.mMapTank.Count == 2, 60f), "not watching");
            Assert.True(PlayerData.instance.dungeonInfo.IsWatch);
            GameObject watched = GameController.instance.FindMainRole();
            Assert.Equal("Tank_" + friend.Id, watched.name);
            Assert.Null(GameController.instance.FindTankObject(PlayerData.instance.playerId));
            // The friend is told that "viewer" watches and is in the viewer list.
            friend.Read<MsgNotifyViewer>(m => m.add_name == "viewer" && m.view_names.Contains("viewer"));
            // The viewer's own notice may come while the battle still loads, with no screen to show it; a second
            // watcher's notice comes to the viewer in the battle, with the count.
            using (OtherClient second = new OtherClient(m_server, "second"))
            {
                // Only view_dungeonid is set, so "second" joins as a watcher of the friend's
                // dungeon.
                second.Send(new MsgRequestEnterDungeon() { view_dungeonid = entered.dungeonid });
                // A HUD label names the new watcher with the count of 2.
                Assert.True(PlayerLoop.RunUntil(() => Array.Exists(UnityEngine.Object.FindObjectsOfType<UILabel>(), l => l.text == "second 正在观战（观战 2 人）"), 10f), "viewer not told");
                second.Send(new MsgRequestLeaveDungeon());
                second.Read<MsgResponseLeaveDungeon>();
            }

            // the friend's moves move the watched tank
            PlayerFrameSyncInfo move = new PlayerFrameSyncInfo() { posx = 2000, posz = 3000, facex = 100, facez = 200 };
            // The friend's frame moves the watched tank. The wait ends once its z passes 29 as it
            // follows the frame.
            MsgRequestFrameSync sync = new MsgRequestFrameSync();
            sync.data.Add(move);
            friend.Send(sync);
            Assert.True(PlayerLoop.RunUntil(() => watched.transform.position.z > 29f, 30f), "the watched tank stands");

            // Leaving is requested straight through the client. The viewer returns to the main
            // view, and IsWatch goes back to false.
            SelvaVik.Client.ZalveLor.instance.SendMsg(new MsgRequestLeaveDungeon());
            Assert.True(PlayerLoop.RunUntil(() => Application.loadedLevelName == GameUtil.SCENE_MAIN && ViewManager.instance.ViewState == ViewManager.MAIN_VIEW, 60f), "not back");
            Assert.False(PlayerData.instance.dungeonInfo.IsWatch);
            // The friend's notice shows the viewer removed and no watchers left.
            friend.Read<MsgNotifyViewer>(m => m.remove_name == "viewer" && m.view_names.Count == 0);
        }
    }

    /// <summary>
    /// This is the same listener click as in EnterMelee, for any button transform.
    /// </summary>
    static void Click(Transform t)
    {
        UIEventListener.Get(t.gameObject).onClick(t.gameObject);
    }

    /// <summary>Checks the friend's row in the team view and invites it; the friend accepts.</summary>
    static void InviteAndAccept(Transform selector, OtherClient mate)
    {
        // Row 0 of the invite grid must be the friend "mate", the only online friend.
        Transform row = selector.Find("TeamView/InviteGrid/InviteRow0");
        Assert.NotNull(row);
        Assert.Equal("mate", row.Find("PlayerName").GetComponent<UILabel>().text);
        PlayerLoop.Run(0.2f);
        // The row's toggle selects the friend before the invite button sends the invitation.
        row.Find("ToggleSelect").GetComponent<UIToggle>().OnClick();
        Click(selector.Find("TeamView/ButtonInviteTeamer"));
        MsgNotifyInviteTeamMember invite = mate.Read<MsgNotifyInviteTeamMember>();
        Assert.Equal(PlayerData.instance.playerId, invite.host_id);
        // Answer 1 accepts, and the team then counts two: the host and the mate.
        mate.Send(new MsgRequestAnswerInviteTeamMember() { host_id = invite.host_id, answer = 1 });
        Assert.True(PlayerLoop.RunUntil(() => FriendsManager.instance.BatterTeamerList.size == 2, 30f), "no team");
    }

    [Fact]
    public void AnInvitedFriendJoinsTheTeamIsKickedAndTheTeamEntersTogether()
    {
        using (OtherClient mate = new OtherClient(m_server, "mate"))
        {
            new ManagerBootstrap();
            LogIn("leader");
            TankManager.instance.Initialize();
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("Battle") != null, 30f), "no lobby");
            // The friend must be summarised and online before the team view lists it for
            // invitation.
            FriendsManager.OnRequestAddFriend(mate.Id);
            Assert.True(PlayerLoop.RunUntil(() => FriendsManager.instance.GetFriendSummary(mate.Id) != null && FriendsManager.instance.GetOnlineFriends().Count == 1, 30f), "no friend");
            Notice.OnSwitchToView.Fire(ViewManager.BATTLE_SEL_VIEW);
            PlayerLoop.Run(0.5f);
            Transform selector = GameObject.Find("Battle").transform.Find("Offset/BattleSelector(Clone)");
            // The team button opens TeamView in the selector, where the invite grid and the member
            // slots are.
            Click(selector.Find("Normalview/ButtonTeam"));
            InviteAndAccept(selector, mate);
            Assert.Equal(PlayerData.instance.playerId, FriendsManager.instance.BattleTeamHeader);
            Assert.Equal("mate", selector.Find("TeamView/Teamer1/UserName").GetComponent<UILabel>().text);

            // the leader clicks the member's slot: it is kicked out
            selector.Find("TeamView/Teamer1").GetComponent<UIButton>().OnClick();
            // The kicked member is notified, the team list empties, and the slot's name shows
            // "--".
            mate.Read<MsgNotifyKickTeamMember>();
            Assert.True(PlayerLoop.RunUntil(() => FriendsManager.instance.BatterTeamerList.size == 0, 30f), "still a team");
            Assert.Equal("--", selector.Find("TeamView/Teamer1/UserName").GetComponent<UILabel>().text);

            // invited again after the cool-down, the team enters a team battle, the member by its invitation
            PlayerLoop.Run(61f);
            InviteAndAccept(selector, mate);
            // The leader's enter button sends the mate an invitation that carries the dungeon id.
            Click(selector.Find("TeamView/ButtonEnterDungeon"));
            MsgNotifyInviteEnterDungeon follow = mate.Read<MsgNotifyInviteEnterDungeon>();
            // The mate enters the team battle with that id, so three tanks come: the leader's, the
            // mate's and the dummy's, with the leader and mate on one camp.
            mate.Send(new MsgRequestEnterDungeon() { battletype = (uint)BattleType.TEAM, invite_dungeonid = follow.dungeonid });
            Assert.True(PlayerLoop.RunUntil(() => GameController.instance != null && GameController.instance.mMapTank.Count == 3, 60f), "not in together");
            Assert.Equal(BattleType.TEAM, DungeonManager.instance.BattleType);
            Assert.Equal(DungeonManager.instance.GetPlayer(mate.Id).camp, DungeonManager.instance.GetPlayer(PlayerData.instance.playerId).camp);
        }
    }

    [Fact]
    public void AnInvitationIsAcceptedInItsDialogAndTheTeamIsQuit()
    {
        using (OtherClient leader = new OtherClient(m_server, "leader"))
        {
            new ManagerBootstrap();
            LogIn("guest");
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("Battle") != null, 30f), "no lobby");
            // The leader's invitation is sent straight from its client, and the guest's dialog is
            // awaited.
            leader.Send(new MsgRequestInviteTeamMember() { guest_id = PlayerData.instance.playerId });
            GameObject dialog = null;
            Assert.True(PlayerLoop.RunUntil(() => (dialog = GameObject.Find("DialogMessage(Clone)")) != null, 30f), "no invitation");
            // The OK click is sent through UICamera.Notify to the button object, as NGUI delivers
            // a click.
            UICamera.Notify(dialog.transform.Find("mButtonOk").gameObject, "OnClick", null);
            Assert.True(PlayerLoop.RunUntil(() => FriendsManager.instance.BatterTeamerList.size == 2, 30f), "not in the team");
            Assert.Equal(leader.Id, FriendsManager.instance.BattleTeamHeader);

            Notice.OnSwitchToView.Fire(ViewManager.BATTLE_SEL_VIEW);
            PlayerLoop.Run(0.5f);
            // The exit-team button leaves the team. The leader then gets an invite list with no
            // team ids.
            Click(GameObject.Find("Battle").transform.Find("Offset/BattleSelector(Clone)/TeamView/ButtonExitTeam"));
            Assert.True(PlayerLoop.RunUntil(() => FriendsManager.instance.BatterTeamerList.size == 0, 30f), "still in the team");
            leader.Read<MsgNotifyInviteList>(m => m.team_id.Count == 0);
        }
    }

    [Fact]
    public void FuelIsRefusedWithoutDiamondsAndBoughtUpToTheLevelsCapWhenAMeleeLacksIt()
    {
        LogIn("buyer");
        Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("Battle") != null, 30f), "no lobby");
        // The session's player info on the server is edited directly, so the next server answer
        // carries these values.
        PlayerInfo onServer = m_server.SessionOf(PlayerData.instance.playerId).player.info;
        onServer.energy = 0;
        onServer.goldnum = StandInServer.EnergyPrice - 1;
        Notice.OnSwitchToView.Fire(ViewManager.BATTLE_SEL_VIEW);
        PlayerLoop.Run(0.5f);
        Transform selector = GameObject.Find("Battle").transform.Find("Offset/BattleSelector(Clone)");
        Click(selector.Find("Normalview/ButtonFuel"));
        // The client still holds the login energy until the server's answer brings 0. The gold
        // stays one short of the price.
        Assert.True(PlayerLoop.RunUntil(() => PlayerData.instance.playerInfo.energy == 0, 30f), "no answer");
        Assert.Equal(StandInServer.EnergyPrice - 1, PlayerData.instance.playerInfo.goldnum);

        // a melee without fuel buys it instead of entering
        onServer.goldnum = StandInServer.EnergyPrice;
        // The cap is the level table's Energy for the player's level on the server.
        TestGame.ReadTables();
        int cap = PlayerLevel.ReadConfigItem((int)onServer.level).Energy;
        // With no fuel, the melee button buys fuel instead of entering. The gold, exactly one
        // price, drops to 0, the FuleNum label shows the cap, and no GameController exists.
        Click(selector.Find("Normalview/ButtonMelee"));
        Assert.True(PlayerLoop.RunUntil(() => PlayerData.instance.playerInfo.energy == cap, 30f), "no fuel bought");
        Assert.Equal(0u, PlayerData.instance.playerInfo.goldnum);
        Assert.Equal(cap.ToString(), selector.Find("Normalview/FuleNum").GetComponent<UILabel>().text);
        Assert.Null(GameController.instance);
    }
}
