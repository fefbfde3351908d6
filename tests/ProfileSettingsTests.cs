using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using game_common.net_msg;
using GameServer;
using ProtoBuf.Net;
using UnityEngine;
using Xunit;

/// <summary>
/// The player profile (view 15: PlayerInfoLogicController with PlayerDetailInfoDynamicControl) and the
/// settings (view 8: SettingBorderLogicControl with SettingDynamic), through the real classes, the
/// lobby router MainUILogicControl and the stand-in server on loopback.
/// </summary>
[Collection("PlayerLoop")]
public class ProfileSettingsTests : GameTest
{
    static T Widget<T>(GameObject root, string name) where T : Component
    {
        return root.GetComponentsInChildren<T>(true).First(c => c.name == name);
    }

    [Fact]
    public void ProfileShowsAnotherPlayerWithItsTanksAndTheOwnSignatureIsSet()
    {
        TestGame.ReadTables();
        uint otherId = CreateOtherPlayer("rival", "rival");
        LogInToLobby("tester");
        PlayerLoop.CreatePlaceholder("GameUI", typeof(MainUILogicControl));
        GameObject profile = PlayerLoop.CreatePlaceholder("PlayerInfo", typeof(PlayerInfoLogicController));
        PlayerLoop.Run(0.1f);

        // Another player's profile: its name, no editors.
        PlayerInfoLogicController.onClickPlayerRankItem(otherId);
        Assert.True(PlayerLoop.RunUntil(() => ViewManager.instance.ViewState == ViewManager.PLAYER_INFO_VIEW, 10f), "profile not shown");
        Assert.True(PlayerLoop.RunUntil(() => Widget<UILabel>(profile, "PlayerName").text == "rival", 10f));
        Assert.False(Widget<UICommonEditor>(profile, "EditorInfo").gameObject.activeSelf);
        // its tanks as the server sent them, one a slot; the slots left over hide
        TankSummary tank = m_server.GetPlayerSummary(otherId).tanks[0];
        GameObject slot = Widget<PlayerInfoTankItem>(profile, "Tank0").gameObject;
        Assert.Equal(BlueprintTankBaseInfo.ReadConfigItem(tank.type).Name, Widget<UILabel>(slot, "tankName").text);
        Assert.Equal(tank.realfighting_value.ToString(), Widget<UILabel>(slot, "tankFightingValue").text);
        Assert.False(Widget<PlayerInfoTankItem>(profile, "Tank1").gameObject.activeSelf);

        // The own profile: the signature editor sends the text, the server keeps it, the profile shows it.
        PlayerInfoLogicController.onClickPlayerRankItem(PlayerData.instance.playerId);
        Assert.True(PlayerLoop.RunUntil(() => Widget<UILabel>(profile, "PlayerName").text == "tester", 10f));
        UICommonEditor editor = Widget<UICommonEditor>(profile, "EditorInfo");
        Assert.True(editor.gameObject.activeSelf);
        editor.onSubmitCallback("hello");
        Assert.True(PlayerLoop.RunUntil(() => Widget<UILabel>(profile, "infoText").text == "hello", 10f), "signature not shown");
        Assert.Equal("hello", m_server.GetPlayerSummary(PlayerData.instance.playerId).info);

        // The name's edit button asks the rename price, shows it and opens the rename dialog.
        GameObject edit = Widget<Transform>(profile, "ButtonEditor").gameObject;
        UIEventListener.Get(edit).onClick(edit);
        Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("DialogChangeName(Clone)") != null, 10f), "no rename dialog");
        Assert.Equal("0", Widget<UILableSprite>(profile, "NameCost").text);
    }

    [Fact]
    public void SettingsSwitchesAreKeptInPlayerPrefsAndReadBack()
    {
        PlayerLoop.CreatePlaceholder("GameUI", typeof(MainUILogicControl));
        GameObject setting = PlayerLoop.CreatePlaceholder("Setting", typeof(SettingBorderLogicControl));
        PlayerLoop.Run(0.1f);
        Notice.OnSwitchToView.Fire(ViewManager.SETTING_VIEW);
        PlayerLoop.Run(0.1f);

        UIToggle music = Widget<UIToggle>(setting, "ToggleMusic");
        Assert.True(music.value);
        music.OnClick();
        Widget<UIToggle>(setting, "Barrage").OnClick();
        Assert.False(AudioManager.instance.Music);
        Assert.Equal(0f, PlayerPrefs.GetFloat("Tank_Music_Volume", -1f));
        Assert.Equal(0, PlayerPrefs.GetInt(SettingUtil.BARRAGE_KEY, 1));

        // The next start reads them back.
        TestGame.Restart();
        SettingUtil.InitSetting();
        Assert.False(SettingUtil.Barrage);
        Assert.False(AudioManager.instance.Music);
        Assert.True(AudioManager.instance.Sound);
    }
}
