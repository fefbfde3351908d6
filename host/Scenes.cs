// The scenes as the engine would load them: for each scene name that src loads, the root objects and
// the component types they carry (a scene has no file here; the rest of each root is a placeholder).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    // every battle map (GameUtil.SCENE_GAME_*) holds the HUD, the battle controller, the camera rig, the fire button, the sight, the joystick
    // and the OnGUI switches of the minimap and the weather
    static readonly (string root, Type[] components)[] BattleMap =
    {
        ("UI Root", new[] { typeof(UIRoot), typeof(UICamera) }),
        ("GameUI", new[] { typeof(GameUIController), typeof(GameUIBuffController) }),
        ("GameController", new[] { typeof(GameController) }),
        ("Main Camera", new[] { typeof(Camera), typeof(CameraSmoothFollow) }),
        ("Fire", new[] { typeof(OnFireClick) }),
        ("Sight", new[] { typeof(TankSightController) }),
        ("MoveJoystick", new[] { typeof(OzJoystick) }),
        ("DebugTools", new[] { typeof(DebugMiniMap), typeof(DebugWeather) }),
    };

    // the tutorial's map: a battle map whose fire button and joystick follow the lesson, its controller (the scripted
    // server and the move targets) and the lesson's voice
    static readonly (string root, Type[] components)[] TutorialMap =
    {
        ("UI Root", new[] { typeof(UIRoot), typeof(UICamera) }),
        ("GameUI", new[] { typeof(GameUIController) }),
        ("GameController", new[] { typeof(GameController) }),
        ("Main Camera", new[] { typeof(Camera), typeof(CameraSmoothFollow) }),
        ("Fire", new[] { typeof(OnFireClick), typeof(TutorialFireController) }),
        ("Sight", new[] { typeof(TankSightController) }),
        ("MoveJoystick", new[] { typeof(OzJoystick), typeof(TutorialJoystickController), typeof(BlinkController) }),
        ("TutorialSceneController", new[] { typeof(TutorialSceneController) }),
        ("TutorialAudioPlayer", new[] { typeof(TutorialAudioPlayer) }),
    };

    static readonly Dictionary<string, (string root, Type[] components)[]> Roots = new Dictionary<string, (string, Type[])[]>
    {
        ["Login"] = new[]
        {
            ("UI Root", new[] { typeof(UIRoot), typeof(UICamera) }),
            ("Login", new[] { typeof(LoginController), typeof(StartController) }),
        },
        ["Loading"] = new[]
        {
            ("Loading", new[] { typeof(LoadSceneAuto) }),
        },
        ["GameUI"] = new[]
        {
            ("UI Root", new[] { typeof(UIRoot), typeof(UICamera) }),
            ("GameUI", new[] { typeof(GameUISceneInit), typeof(MainUIStartControl) }),
            ("Main", new[] { typeof(MainBorderLogicControl) }),
            ("Info", new[] { typeof(InfoBorderLogicControl) }),
            ("SlicedBottom", new[] { typeof(SlicedBottomLogicControl) }),
            ("SlicedLeft", new[] { typeof(SlicedLeftLogicControl) }),
            ("Task", new[] { typeof(TaskBorderLogicControl) }),
            ("PlayerInfo", new[] { typeof(PlayerInfoLogicController) }),
            ("Setting", new[] { typeof(SettingBorderLogicControl) }),
            ("VIP", new[] { typeof(VIPBorderLogicControl) }),
            ("FPS", new[] { typeof(UILabel), typeof(ShowFPSController) }),
            // the OnGUI developer tools (InGameLog is internal to the game)
            ("DebugTools", new[] { typeof(OnlineEditor), typeof(ObjectViewer), typeof(ShowFPSController).Assembly.GetType("InGameLog") }),
            ("Shop", new[] { typeof(ShopBorderLogicControl) }),
            ("Bagpack", new[] { typeof(BagpackBorderLogicControl) }),
            ("Arsenal", new[] { typeof(ArsenalBorderLogicControl) }),
            ("Main Camera", new[] { typeof(Camera) }),
            ("Ground", new Type[0]),
            ("Rank", new[] { typeof(RankLogicController) }),
            ("Military", new[] { typeof(MilitaryBorderLogicControl) }),
            ("Hegemony", new[] { typeof(HegemonyBorderLogicControl) }),
            ("Activity", new[] { typeof(ActivityBorderLogicControl) }),
            ("Mission", new[] { typeof(MissionBorderLogicControl) }),
            ("Guide", new[] { typeof(NewPlayerGuideManager) }),
            ("CommonActivity", new[] { typeof(CommonActivityBorderLogic) }),
            ("Legion", new[] { typeof(LegionBorderLogicControl) }),
            ("LegionDetail", new[] { typeof(LegionDetailLogicControl) }),
            ("LegionWar", new[] { typeof(LegionWarBorderCtrl) }),
            ("Battle", new[] { typeof(BattleBorderLogicControl) }),
            ("Accout", new[] { typeof(AccoutBorderLogicControl) }),
        },
        [GameUtil.SCENE_GAME_0] = BattleMap, [GameUtil.SCENE_GAME_1] = BattleMap, [GameUtil.SCENE_GAME_2] = BattleMap,
        [GameUtil.SCENE_GAME_3] = BattleMap, [GameUtil.SCENE_GAME_4] = BattleMap, [GameUtil.SCENE_GAME_5] = BattleMap,
        [GameUtil.SCENE_GAME_6] = BattleMap, [GameUtil.SCENE_GAME_7] = BattleMap, [GameUtil.SCENE_GAME_8] = BattleMap,
        [GameUtil.SCENE_GAME_9] = BattleMap,
        [GameUtil.SCENE_TUTORIAL] = TutorialMap,
    };

    /// <summary>The tags of the scene objects that the code finds by tag.</summary>
    static readonly Dictionary<string, string> Tags = new Dictionary<string, string>
    {
        ["Main Camera"] = "MainCamera",
        ["Ground"] = "Ground",
    };

    public static void Install()
    {
        PlayerLoop.SceneBuilder = Build;
    }

    static void Build(string scene)
    {
        if (!Roots.TryGetValue(scene, out var roots))
        {
            Debug.LogWarning("host: scene " + scene + " has no roots here");
            return;
        }
        foreach (var (root, components) in roots)
        {
            GameObject go = PlayerLoop.CreatePlaceholder(root, components);
            // the object viewer shows what it is given: here the player's data
            go.GetComponent<ObjectViewer>()?.SetTarget(PlayerData.instance);
            if (Tags.TryGetValue(root, out var tag)) go.tag = tag;
        }
    }
}
