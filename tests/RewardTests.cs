using System;
using game_common;
using game_common.net_msg;
using GameServer;
using ProtoBuf.Net;
using SelvaVik.Client;
using UnityEngine;
using Xunit;

/// <summary>
/// The reward jobs through the real classes, the stand-in server on loopback: daily sign-in and
/// exchange code, tasks, level-up, offline reward and lobby guide, seven-day
/// quests.
/// </summary>
[Collection("PlayerLoop")]
public class RewardTests : GameTest
{
    /// <summary>The last message of type T the client receives from now on.</summary>
    static Func<T> Last<T>() where T : Msg
    {
        T last = null;
        ZalveLor.instance.AddMessageListener<T>((m, r) => last = (T)m);
        return () => last;
    }

    /// <summary>An object made under root, by name (Find on a placeholder scene object would make a blank one).</summary>
    static Transform Made(GameObject root, string name)
    {
        foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
        {
            if (t.name == name) return t;
        }
        return null;
    }

    static void Click(Transform t)
    {
        UIEventListener.Get(t.gameObject).onClick(t.gameObject);
    }

    [Fact]
    public void DailySignInOncePerDayAndExchangeCodeOnce()
    {
        TestGame.ReadTables();
        LogInToLobby("signer");
        PlayerLoop.CreatePlaceholder("GameUI", typeof(MainUILogicControl));
        GameObject activity = PlayerLoop.CreatePlaceholder("Activity", typeof(ActivityBorderLogicControl));
        PlayerLoop.Run(0.5f);
        Func<MsgDailySign> sign = Last<MsgDailySign>();
        Notice.OnSwitchToView.Fire(ViewManager.ACTIVITY_VIEW);
        Assert.True(PlayerLoop.RunUntil(() => sign() != null, 10f), "no sign-in state");
        Transform panel = activity.transform.Find("Offset/ActivityDynamic(Clone)");
        Transform day1 = panel.Find("DailySign/ScrollView/Table/Day1");
        Assert.True(day1.Find("SelectLight").gameObject.activeSelf);

        uint coins = PlayerData.instance.playerInfo.coinnum;
        Click(day1.Find("RewardButton"));
        Assert.True(PlayerLoop.RunUntil(() => PlayerData.instance.playerInfo.coinnum == coins + (uint)DailySignIn.ReadConfigItem(1).Num, 10f));
        Assert.Equal(1, sign().days);
        Assert.True(day1.Find("Extra").gameObject.activeSelf);
        Assert.False(day1.Find("RewardButton").GetComponent<UIButton>().isEnabled);

        // Exchange codes: a wrong one is refused, a gift code of the server gives its reward once.
        Func<MsgExchangeCode> exchange = Last<MsgExchangeCode>();
        ExchangeCode tab = panel.Find("Exchange").GetComponent<ExchangeCode>();
        UIInput input = panel.Find("Exchange/CodeInput").GetComponent<UIInput>();
        input.value = "WRONG12";
        tab.ExchangeAction();
        Assert.True(PlayerLoop.RunUntil(() => exchange() != null, 10f));
        Assert.Equal((int)ErrorCodes.EXCHANGE_CODE_WRONG, exchange().ret);
        Assert.True(panel.Find("Exchange/ExceptInfo").gameObject.activeSelf);

        uint gold = PlayerData.instance.playerInfo.goldnum;
        input.value = m_server.giftCodes[0];
        tab.ExchangeAction();
        Assert.True(PlayerLoop.RunUntil(() => exchange().ret == 1 && PlayerData.instance.playerInfo.goldnum == gold + StandInServer.GiftCodeGold, 10f));
        Assert.Equal("", input.value);
        input.value = m_server.giftCodes[0];
        tab.ExchangeAction();
        Assert.True(PlayerLoop.RunUntil(() => exchange().ret != 1, 10f));
        Assert.Equal((int)ErrorCodes.EXCHANGE_CODE_USED, exchange().ret);
    }

    [Fact]
    public void QuestProgressFromThePlayerAndRewardOnce()
    {
        TestGame.ReadTables();
        LogInToLobby("quester");
        int tip = -1;
        Notice.NoticeFun<TipType, int> onTip = (type, count) => { if (type == TipType.Task) tip = count; };
        Notice.OnResponseTipCount.Listen(onTip);
        PlayerLoop.CreatePlaceholder("GameUI", typeof(MainUILogicControl));
        GameObject mission = PlayerLoop.CreatePlaceholder("Mission", typeof(MissionBorderLogicControl));
        PlayerLoop.Run(0.5f);
        Notice.OnSwitchToView.Fire(ViewManager.TASK_VIEW);
        Transform quest1 = null;
        Assert.True(PlayerLoop.RunUntil(() => (quest1 = Made(mission, "Quest1")) != null, 10f), "no quests");
        Assert.Equal("0/1", quest1.Find("Progress").GetComponent<UILabel>().text);
        Assert.False(quest1.Find("Button").gameObject.activeSelf);

        // Signing in today finishes quest 1: its reward can be taken, once.
        ZalveLor.instance.SendMsg(new MsgDailySign() { action = ActivityDynamicLogic.SIGN_CLAIM });
        Assert.True(PlayerLoop.RunUntil(() => quest1.Find("Button").gameObject.activeSelf, 10f));
        Assert.Equal(1, tip);
        Func<MsgGetQuestReward> reward = Last<MsgGetQuestReward>();
        uint coins = PlayerData.instance.playerInfo.coinnum;
        Click(quest1.Find("Button"));
        Assert.True(PlayerLoop.RunUntil(() => quest1.Find("Progress").GetComponent<UILabel>().text == "已领取", 10f));
        Assert.Equal(0u, reward().result);
        Assert.Equal(coins + (uint)reward().coin, PlayerData.instance.playerInfo.coinnum);
        Assert.Equal(0, tip);
        Notice.OnResponseTipCount.Release(onTip);
    }

    [Fact]
    public void LobbyGuideThenLevelUpRewardOnceThenOfflineReward()
    {
        TestGame.ReadTables();
        LogInToLobby("climber");
        GameObject guide = PlayerLoop.CreatePlaceholder("Guide", typeof(NewPlayerGuideManager));
        PlayerLoop.CreatePlaceholder("GameUI", typeof(MainUILogicControl));
        PlayerLoop.Run(0.5f);

        // The first lobby view starts the guide: step 1's dialog, a click on the modal ends it,
        // step 2 follows, and after the last step the guide is done.
        Transform dialog = null;
        Assert.True(PlayerLoop.RunUntil(() => (dialog = Made(guide, "GuideMessageDialog(Clone)")) != null, 10f), "no guide");
        Assert.Equal("新手指引", dialog.Find("Title").GetComponent<UILabel>().text);
        Transform modal = guide.transform.Find("mModal");
        Click(modal);
        Assert.True(PlayerLoop.RunUntil(() => modal.GetComponent<UIEventListener>().onClick != null, 10f), "no step 2");
        Click(modal);
        Assert.True(PlayerLoop.RunUntil(() => LocalData.instance.GetBoolValue("New_Guide_Player"), 10f));

        // A rename ends quest 3, whose experience reaches level 2: the level-up popup claims the
        // level's reward when its clip shows the award button (AnimationEvent2), once, and goes at the clip's end.
        Func<MsgGetLevelReward> levelReward = Last<MsgGetLevelReward>();
        Func<MsgChangeName> renamed = Last<MsgChangeName>();
        ZalveLor.instance.SendMsg(new MsgChangeName() { newname = "climber2" });
        Assert.True(PlayerLoop.RunUntil(() => renamed() != null && renamed().result == 0, 10f));
        ZalveLor.instance.SendMsg(new MsgGetQuestReward() { type = 3 });
        Assert.True(PlayerLoop.RunUntil(() => PlayerData.instance.playerInfo.level == 2, 10f));
        LevelUpAnimtiaon popup = null;
        Assert.True(PlayerLoop.RunUntil(() => (popup = UnityEngine.Object.FindObjectOfType<LevelUpAnimtiaon>()) != null, 10f), "no level-up popup");
        // The award button pressed just before the timed claim: the server is asked once.
        int claims = 0;
        ZalveLor.instance.AddMessageListener<MsgGetLevelReward>((m, r) => claims++);
        PlayerLoop.Run(0.1f);
        Assert.True(PlayerLoop.RunUntil(() => Made(popup.gameObject, "ButtonAward").gameObject.activeSelf, 10f), "no award button");
        PlayerLoop.Run(0.6f);
        popup.OnAwardHandler();
        uint coins = PlayerData.instance.playerInfo.coinnum;
        int energy = PlayerData.instance.playerInfo.energy;
        // the coins that the popup shows are the level's Money (the military screen's 升级奖励金币), and the server gives them
        int money = PlayerLevel.ReadConfigItem(2).Money;
        CommonAward award = null;
        Assert.True(PlayerLoop.RunUntil(() => (award = UnityEngine.Object.FindObjectOfType<CommonAward>()) != null && Made(award.gameObject, "ItemNum").GetComponent<UILabel>().text == "+" + money, 10f), "other coins shown");
        Assert.True(PlayerLoop.RunUntil(() => levelReward() != null && PlayerData.instance.playerInfo.coinnum != coins, 10f));
        Assert.True(PlayerLoop.RunUntil(() => popup == null, 10f), "the popup stays");
        Assert.False(PlayerLoop.RunUntil(() => claims > 1, 1f), "claimed twice");
        Assert.Equal(coins + money, PlayerData.instance.playerInfo.coinnum);
        Assert.Equal(energy + PlayerLevel.ReadConfigItem(2).RecoverEnergy, PlayerData.instance.playerInfo.energy);

        // Away for three hours and more: three hours of the OffLine table's coins and score, shown in the lobby.
        coins = PlayerData.instance.playerInfo.coinnum;
        TestGame.Restart();
        PlayerLoop.Run(2f);
        m_server.rewardClock = () => DateTime.Now.AddHours(3.5);
        // The text names the player's tank: the tank list is made (the garage's start, not joined yet).
        TankManager.instance.Initialize();
        LogInToLobby("climber");
        PlayerLoop.CreatePlaceholder("GameUI", typeof(MainUILogicControl));
        OffLineReward shown = null;
        Assert.True(PlayerLoop.RunUntil(() => (shown = UnityEngine.Object.FindObjectOfType<OffLineReward>()) != null, 10f), "no offline reward");
        Assert.Equal(coins + 3 * (uint)OffLine.ReadConfigItem(1).Coin, PlayerData.instance.playerInfo.coinnum);
        Assert.Equal("x" + 3 * OffLine.ReadConfigItem(1).Coin, shown.transform.Find("Coin/Num").GetComponent<UILabel>().text);
        // With the guide done, the day's first login asks for the sign-in state, which opens the
        // activity panel while today is not signed.
        Assert.True(PlayerLoop.RunUntil(() => ViewManager.instance.ViewState == ViewManager.ACTIVITY_VIEW, 10f), "no daily sign-in check");
        Assert.True(LocalData.instance.GetDaylyValue(LocalData.DAILY_SIGN));
    }

    [Fact]
    public void SevenDayQuestsShowOnTheBottomBarAndRewardOnce()
    {
        TestGame.ReadTables();
        WWWManager.Instance.OnInit();
        LogInToLobby("weekly");
        PlayerLoop.CreatePlaceholder("GameUI", typeof(MainUILogicControl));
        GameObject bottom = PlayerLoop.CreatePlaceholder("SlicedBottom", typeof(SlicedBottomLogicControl));
        GameObject activities = PlayerLoop.CreatePlaceholder("CommonActivity", typeof(CommonActivityBorderLogic));
        Assert.True(PlayerLoop.RunUntil(() => Made(bottom, "SevenDay") != null && Made(bottom, "SevenDay").Find("Tip").gameObject.activeSelf, 10f), "no seven-day red dot");

        // The lobby loaded again (as after the tutorial) shows the red dot too.
        Application.LoadLevel(GameUtil.SCENE_MAIN);
        PlayerLoop.Step();
        PlayerLoop.CreatePlaceholder("GameUI", typeof(MainUILogicControl));
        bottom = PlayerLoop.CreatePlaceholder("SlicedBottom", typeof(SlicedBottomLogicControl));
        activities = PlayerLoop.CreatePlaceholder("CommonActivity", typeof(CommonActivityBorderLogic));
        Assert.True(PlayerLoop.RunUntil(() => Made(bottom, "SevenDay") != null && Made(bottom, "SevenDay").Find("Tip").gameObject.activeSelf, 10f), "red dot lost");

        // The bottom bar opens the activities (view 20): the seven-day view lists the quests. Day 1's
        // is done by this login: its reward is taken once; day 2's is not done.
        Click(Made(bottom, "SevenDay"));
        Transform day1 = null;
        Assert.True(PlayerLoop.RunUntil(() => (day1 = Made(activities, "Day1")) != null, 10f), "no seven-day view");
        Assert.Equal(SevenActivityInfo.ReadConfigItem(1).Text, day1.Find("Text").GetComponent<UILabel>().text);
        Assert.False(Made(activities, "Day2").Find("Button").gameObject.activeSelf);
        Assert.True(Made(activities, "Tip").gameObject.activeSelf);
        uint gold = PlayerData.instance.playerInfo.goldnum;
        Click(day1.Find("Button"));
        Assert.True(PlayerLoop.RunUntil(() => PlayerData.instance.playerInfo.goldnum == gold + StandInServer.SevenQuestGold, 10f));
        Assert.True(PlayerLoop.RunUntil(() => day1.Find("State").GetComponent<UILabel>().text == "已领取", 10f));
        Assert.False(day1.Find("Button").gameObject.activeSelf);
        Assert.True(PlayerLoop.RunUntil(() => !Made(activities, "Tip").gameObject.activeSelf, 10f));
    }
}
