using System.Linq;
using game_common.net_msg;
using SelvaVik.Client;
using UnityEngine;
using Xunit;

/// <summary>
/// The garage through the real classes: the lobby router, ArsenalBorderLogicControl and its
/// garage prefab, TankUpdater, and the stand-in server on loopback with the shipped tables.
/// </summary>
[Collection("PlayerLoop")]
public class GarageTests : GameTest
{
    /// <summary>Logs in and opens the garage as the lobby's garage button does; the tanks and tables as ManagerBootstrap makes them.</summary>
    Transform EnterGarage(string account)
    {
        // The tables are read before any manager initializes, and all of this runs before LogIn,
        // so the login reply finds the managers ready.
        TestGame.ReadTables();
        TankUpdater.Initialize();
        // Reset clears TankManager's state before it is initialized again, because every test
        // re-enters through this method.
        TankManager.instance.Reset();
        TankManager.instance.Initialize();
        GarageManager.instance.Initialize();
        GarageSuperManager.instance.Initialize();
        CoatManager.instance.Initialize();
        SignManager.instance.Initialize();
        LogIn(account);
        // the lobby scene's objects, once it is loaded
        PlayerLoop.Run(2f);
        PlayerLoop.CreatePlaceholder("GameUI", typeof(MainUILogicControl));
        PlayerLoop.CreatePlaceholder("Main Camera", typeof(Camera)).tag = "MainCamera";
        GameObject arsenal = PlayerLoop.CreatePlaceholder("Arsenal", typeof(ArsenalBorderLogicControl));
        // The loop runs so the placeholders' components start before the view switch is fired at
        // them.
        PlayerLoop.Run(1f);
        // Switching to TANK_VIEW makes the arsenal control instantiate its garage prefab under
        // RootPanel, which the Find below returns, or null if the prefab was not created.
        Notice.OnSwitchToView.Fire(ViewManager.TANK_VIEW);
        PlayerLoop.Run(1f);
        return arsenal.transform.Find("RootPanel/ArsenalGarage(Clone)");
    }

    /// <summary>
    /// Unity's FindObjectsOfType returns only active objects. The name match then takes the first
    /// one that is active in the hierarchy, or null, so tests can assert that a popup is present or
    /// absent.
    /// </summary>
    static GameObject Active(string name)
    {
        return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
            .FirstOrDefault(go => go.name == name && go.activeInHierarchy);
    }

    static void Click(GameObject go)
    {
        // A missing target fails here as an assertion rather than as a null reference deeper in
        // NGUI.
        Assert.NotNull(go);
        UICamera.Notify(go, "OnClick", null);
        // The second of loop time lets the server's reply arrive and be applied before the caller
        // asserts.
        PlayerLoop.Run(1f);
    }

    static string Text(Transform garage, string path)
    {
        // Throws if the path or its UILabel is missing, so a wrong path fails the test.
        return garage.Find(path).GetComponent<UILabel>().text;
    }

    /// <summary>Picks a tank of the list and asks to buy (or unlock) it, confirming the dialog.</summary>
    static void BuyFromList(Transform garage, string item)
    {
        Click(garage.Find("TankItemCtr/Grid/" + item).gameObject);
        Click(garage.Find("mLockview/UnLockIndeDirect").gameObject);
        // The confirm dialog is instantiated outside the garage hierarchy, so it is found by name
        // among active objects.
        Click(Active("DialogComfirm(Clone)").transform.Find("mButtonOk").gameObject);
        PlayerLoop.Run(1f);
    }

    [Fact]
    public void TheGarageListsTheTableTanksAndBuysOnlyWhatTheCoinsPay()
    {
        Transform garage = EnterGarage("buyer");
        Assert.Equal(ViewManager.TANK_VIEW, ViewManager.instance.ViewState);
        // The list holds one item per tank row in the shipped table, four here.
        Assert.Equal(4, garage.GetComponentInChildren<TankItemControl>().Size);
        Assert.Equal("M4谢尔曼", Text(garage, "mGarageview/TankProperty/Name"));
        // The move speed bars mark the table's range against the speed maximum.
        string[] speed = BlueprintTankBaseInfo.ReadConfigItem(1).SpeedMove.Split(',');
        Transform prop3 = garage.Find("mGarageview/TankProperty/Prop3");
        // The slider's value is the table minimum scaled against GameUtil.MAX_SPEEDMOVE. For
        // example, a minimum of 30 against a maximum of 60 gives 30*1000/60*0.001 = 0.5.
        Assert.Equal(int.Parse(speed[0]) * 1000 / GameUtil.MAX_SPEEDMOVE * 0.001f, prop3.Find("MinValue").GetComponent<UISlider>().value);

        // T-34 costs its table price in coins, and it is the player's.
        BuyFromList(garage, "TankItem02");
        // A new account starts with 20000 coins, and the T-34 costs 15000, which leaves 5000.
        Assert.Equal(20000u - 15000u, PlayerData.instance.playerInfo.coinnum);
        Assert.True(TankManager.instance.GetTankByType(2).HadTank);
        Assert.Equal("T-34", Text(garage, "mGarageview/TankProperty/Name"));

        // The Tiger costs 30000: the not-enough-coin notice, nothing sent.
        BuyFromList(garage, "TankItem03");
        Assert.NotNull(Active("ShopGoldNotice(Clone)"));
        Assert.False(TankManager.instance.GetTankByType(3).HadTank);
        // The balance is still the 5000 left after the T-34, which shows that no coins were taken
        // for the refused Tiger.
        Assert.Equal(5000u, PlayerData.instance.playerInfo.coinnum);
    }

    [Fact]
    public void ALockedBlueprintIsUnlockedForDiamondsAndAnOwnedTankEquipped()
    {
        Transform garage = EnterGarage("unlocker");
        Click(garage.Find("TankItemCtr/Grid/TankItem04").gameObject);
        // Selecting the locked tank first shows the unlock label, before any purchase.
        Assert.Equal("解锁", Text(garage, "mLockview/LockAndBuy"));
        BuyFromList(garage, "TankItem04");
        // Unlocking costs 200 of the starting 500 diamonds, which leaves 300.
        Assert.Equal(500u - 200u, PlayerData.instance.playerInfo.goldnum);
        Assert.False(TankManager.instance.GetTankByType(4).IsDataLocked);
        // Once unlocked, the same button switches to the buy label.
        Assert.Equal("购买", Text(garage, "mLockview/LockAndBuy"));

        BuyFromList(garage, "TankItem02");
        // The manager's battling tank, the player info's current tank and the fight toggle are all
        // checked, because the equip has to reach all three.
        Click(garage.Find("mGarageview/ButtonFightTank").gameObject);
        Assert.Equal(2, TankManager.instance.BattlingTankType);
        Assert.Equal(2, PlayerData.instance.playerInfo.curtanktype);
        Assert.True(garage.Find("mGarageview/ToggleFight").GetComponent<UIToggle>().value);
    }

    [Fact]
    public void APartUpgradeCostsItsTableCoinsAndMaterialsAndRaisesTheLevel()
    {
        Transform garage = EnterGarage("builder");
        Click(garage.Find("mGarageview/ButtonToPart").gameObject);
        Assert.Equal(ViewManager.PART_VIEW, ViewManager.instance.ViewState);
        Click(garage.Find("mUnlockview/ButtonStrenght").gameObject);
        Assert.Equal("M4谢尔曼", Text(garage, "mMakeview/TankName"));

        Click(garage.Find("mMakeview/ButtonUpgrade").gameObject);
        PlayerLoop.Run(1f);
        // Row 101 of UpDamageConfig prices the step from damage level 1 to level 2.
        Assert.Equal(20000u - (uint)UpDamageConfig.ReadConfigItem(101).MakeCoin, PlayerData.instance.playerInfo.coinnum);
        Assert.Equal(2, TankManager.instance.GetTankByType(1).BlueprintData.level_damage);
        // The damage after the upgrade is the base of 300 plus the row's attribute bonus.
        Assert.Equal(300 + UpDamageConfig.ReadConfigItem(101).UpAttribute, TankManager.instance.GetTankDataByType(1).damage);

        // The next level takes its gun part from the bag.
        UpDamageConfig next = UpDamageConfig.ReadConfigItem(102);
        int parts = PlayerData.instance.HasBagItemNum(next.RequireItem);
        // This precondition makes sure the next step tests part consumption, not a refusal for
        // missing parts.
        Assert.True(next.ItemNum > 0 && parts >= next.ItemNum);
        Click(garage.Find("mMakeview/ButtonUpgrade").gameObject);
        Assert.True(PlayerLoop.RunUntil(() => TankManager.instance.GetTankByType(1).BlueprintData.level_damage == 3, 10f));
        // Half a second more lets the bag update, which can follow the level change.
        PlayerLoop.Run(0.5f);
        Assert.Equal(parts - next.ItemNum, PlayerData.instance.HasBagItemNum(next.RequireItem));

        // The level after asks for more parts than the bag holds: the client's short-material dialog, nothing sent.
        Click(garage.Find("mMakeview/ButtonUpgrade").gameObject);
        Assert.NotNull(Active("DialogMessage(Clone)"));
        // The level stays at 3, which shows that no upgrade reached the server.
        Assert.Equal(3, TankManager.instance.GetTankByType(1).BlueprintData.level_damage);
    }

    [Fact]
    public void TheTopBarsReturnStepsBackInsideTheGarageBeforeTheLobby()
    {
        Transform garage = EnterGarage("walker");
        // The Info placeholder builds the top bar, whose Return button the test drives.
        GameObject info = PlayerLoop.CreatePlaceholder("Info", typeof(InfoBorderLogicControl));
        PlayerLoop.Run(0.5f);
        Click(garage.Find("mGarageview/ButtonToPart").gameObject);
        Click(garage.Find("mUnlockview/ButtonStrenght").gameObject);
        GameObject back = info.transform.Find("Offset/InfoDynamic(Clone)/Return").gameObject;

        // from the upgrade view back to the parts, still in the garage
        UIEventListener.Get(back).onClick(back);
        PlayerLoop.Run(0.5f);
        Assert.Equal(ViewManager.PART_VIEW, ViewManager.instance.ViewState);
        Assert.False(garage.Find("mMakeview/Offset").gameObject.activeSelf);

        UIEventListener.Get(back).onClick(back);
        PlayerLoop.Run(0.5f);
        Assert.Equal(ViewManager.MAIN_VIEW, ViewManager.instance.ViewState);
        // On the main view, the Return button is hidden again.
        Assert.False(back.activeSelf);
    }

    [Fact]
    public void APaintIsBoughtForDiamondsAndPutOnTheBattlingTank()
    {
        Transform garage = EnterGarage("painter");
        Click(garage.Find("mGarageview/Decorative/ButtonEquip").gameObject);
        Assert.Equal(ViewManager.COAT_VIEW, ViewManager.instance.ViewState);

        // the tank's special coat (SpCoat 3) comes second in the coat list
        Click(garage.Find("TankItemCtr/Grid/TankItem02").gameObject);
        // The TimeBuyer price label shows 300 diamonds for the selected coat.
        Assert.Equal("300", garage.Find("mGarageview/TimeBuyer/BuyCost").GetComponent<UILableSprite>().text);
        Click(garage.Find("mGarageview/TimeBuyer/ButtonBuy").gameObject);
        Click(Active("DialogComfirm(Clone)").transform.Find("mButtonOk").gameObject);
        PlayerLoop.Run(1f);
        // the dialog's modal layer is hidden with it
        Assert.Null(Active("PopModal(Clone)"));
        // The coat takes 300 of the starting 500 diamonds, which leaves 200.
        Assert.Equal(500u - 300u, PlayerData.instance.playerInfo.goldnum);
        Assert.Equal("装备", Text(garage, "mGarageview/TimeBuyer/EquipState"));

        Click(garage.Find("mGarageview/TimeBuyer/ButtonEquip").gameObject);
        Assert.Equal(3, TankManager.instance.GetTankDataByType(1).type_curcoating);
        Assert.Equal("已装备", Text(garage, "mGarageview/TimeBuyer/EquipState"));

        // decals the same way (no screen of the garage sends them): 30 diamonds, then put on
        ZalveLor.instance.SendMsg(new MsgBuySign() { type = 1 });
        // The decal costs 30 of the remaining 200 diamonds, so the wait is for 170.
        Assert.True(PlayerLoop.RunUntil(() => PlayerData.instance.playerInfo.goldnum == 200u - 30u, 10f));
        ZalveLor.instance.SendMsg(new MsgEquipSign() { type = 1 });
        Assert.True(PlayerLoop.RunUntil(() => TankManager.instance.GetTankDataByType(1).type_cursign == 1, 10f));
    }

    [Fact]
    public void ATankHandedByTheServerIsShownInTheAwardDialog()
    {
        EnterGarage("winner");
        MsgTankTempData temp = new MsgTankTempData();
        temp.tanktempdata.Add(new TankData() { type = 2, realfighting_value = 1400 });
        // The message is sent through the player's own server session, as if the server had
        // awarded the tank unprompted.
        m_server.SessionOf(PlayerData.instance.playerInfo.playerid).Send(temp);
        Assert.True(PlayerLoop.RunUntil(() => Active("DialogAwardTank(Clone)") != null, 10f));
        Transform award = Active("DialogAwardTank(Clone)").transform;
        Assert.Equal("T-34", award.Find("Name").GetComponent<UILabel>().text);
        // The dialog shows the message's realfighting_value, not a table value.
        Assert.Equal("1400", award.Find("Combat").GetComponent<UILabel>().text);
    }

    [Fact]
    public void TheTestDriveEntersThePracticeBattleWithTheTankForNoFuel()
    {
        Transform garage = EnterGarage("driver");
        Click(garage.Find("TankItemCtr/Grid/TankItem03").gameObject);
        Click(garage.Find("mLockview/ButtonTry").gameObject);
        Click(Active("DialogCheck(Clone)").transform.Find("mButtonOk").gameObject);
        // Entering a battle takes longer than a garage reply, so the wait here is up to 30
        // seconds.
        Assert.True(PlayerLoop.RunUntil(() => DungeonManager.instance.GetPlayer(PlayerData.instance.playerId) != null, 30f), "not in the test drive");
        Assert.Equal(BattleType.PRACTICE, DungeonManager.instance.BattleType);
        DungeonPlayerInfo me = DungeonManager.instance.GetPlayer(PlayerData.instance.playerId);
        Assert.Equal(3, me.tankdata.type);
        // The test-drive tank starts at full table HP for type 3.
        Assert.Equal(TankBaseInfo.ReadConfigItem(3).MaxHp, me.hp);
        Assert.Equal(GameServer.StandInServer.InitialPlayer.Energy, PlayerData.instance.playerInfo.energy);
    }
}
