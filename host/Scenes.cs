// The scenes as the engine would load them: for each scene name that src loads, the root objects and
// the component types they (or a named object under them) carry, the places of the map's points and the
// HUD's buttons joined to their methods (a scene has no file here; the rest of each root is a placeholder).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    // every battle map (GameUtil.SCENE_GAME_*) holds the HUD with its minimap, the battle controller, the camera rig, the fire
    // button, the sight, the joystick, the team battle's base (the circle that its holder colours) and the OnGUI switches of the
    // minimap and the weather
    static readonly (string root, Type[] components)[] BattleMap =
    {
        ("UI Root", new[] { typeof(UIRoot), typeof(UICamera) }),
        ("GameUI", new[] { typeof(GameUIController), typeof(GameUIBuffController) }),
        ("GameUI/mMiniMap", new[] { typeof(MiniMapController) }),
        ("GameController", new[] { typeof(GameController) }),
        ("Main Camera", new[] { typeof(Camera), typeof(CameraSmoothFollow) }),
        ("Fire", new[] { typeof(OnFireClick) }),
        ("Sight", new[] { typeof(TankSightController) }),
        ("MoveJoystick", new[] { typeof(OzJoystick) }),
        ("DebugTools", new[] { typeof(DebugMiniMap), typeof(DebugWeather) }),
        ("CenterFlag", new[] { typeof(CenterFlag), typeof(MeshRenderer) }),
    };

    // the tutorial's map: a battle map whose fire button and joystick follow the lesson, its controller (the scripted
    // server and the move targets), the lesson's voice and the spawn points of the tanks it adds
    static readonly (string root, Type[] components)[] TutorialMap =
    {
        ("UI Root", new[] { typeof(UIRoot), typeof(UICamera) }),
        ("GameUI", new[] { typeof(GameUIController) }),
        ("GameUI/mMiniMap", new[] { typeof(MiniMapController) }),
        ("GameController", new[] { typeof(GameController) }),
        ("Main Camera", new[] { typeof(Camera), typeof(CameraSmoothFollow) }),
        ("Fire", new[] { typeof(OnFireClick), typeof(TutorialFireController) }),
        ("Sight", new[] { typeof(TankSightController) }),
        ("MoveJoystick", new[] { typeof(OzJoystick), typeof(TutorialJoystickController), typeof(BlinkController) }),
        ("TutorialSceneController", new[] { typeof(TutorialSceneController) }),
        ("TutorialAudioPlayer", new[] { typeof(TutorialAudioPlayer) }),
        ("BornPlace", new[] { typeof(BornPlace) }),
    };

    // the tutorial's spawn points by the born_place that TutorialSceneController sends (GameController.PlaceTank): 1 the
    // player, 2 R1 ahead of it, 3 the AI tank, 4 R2 on its right; and its drop point (DropItemController.init)
    static readonly (string place, Vector3 position)[] TutorialPlaces =
    {
        ("BornPlace/1", Vector3.zero), ("BornPlace/2", new Vector3(0f, 0f, 40f)),
        ("BornPlace/3", new Vector3(0f, 0f, 100f)), ("BornPlace/4", new Vector3(40f, 0f, 0f)),
        ("GameController/DropPlace/1", new Vector3(0f, 0f, 60f)),
    };

    // the battle maps' base, where the stand-in server counts the tanks that hold it
    static readonly (string place, Vector3 position)[] BattlePlaces = { ("CenterFlag", new Vector3(20f, 0f, 35f)) };

    // the HUD's buttons and the GameUIController method that each calls, as the scene joined them: exit (its sprite
    // ExitIcon) and the battle's rank list
    static readonly (string button, string method)[] HudButtons = { ("ExitIcon", "ShowExitBattleDialog"), ("ButtonRank", "ShowRankDialog") };

    // the serialized fields that the maps held: the HUD's rank dialogs (prefabs) and the minimap that the debug switch
    // toggles ('@': an object of the map)
    static readonly (Type component, string field, string value)[] Fields =
    {
        (typeof(GameUIController), "RankDialogPfb", "Prefabs/RankDialogPfb"),
        (typeof(GameUIController), "RankTeamDialogPfb", "Prefabs/RankTeamDialogPfb"),
        (typeof(DebugMiniMap), "mMap", "@GameUI/mMiniMap"),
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
        var built = new Dictionary<string, GameObject>();
        foreach (var (root, components) in roots)
        {
            // root/child: a component on an object under a root built before
            string[] path = root.Split(new[] { '/' }, 2);
            if (path.Length > 1)
            {
                GameObject child = built[path[0]].transform.Find(path[1]).gameObject;
                foreach (Type t in components) child.AddComponent(t);
                continue;
            }
            GameObject go = built[root] = PlayerLoop.CreatePlaceholder(root, new Type[0]);
            // its spawn and drop points first, as the components read them when they wake
            go.SetActive(false);
            foreach (var (place, position) in scene == GameUtil.SCENE_TUTORIAL ? TutorialPlaces : BattlePlaces)
                if (place == root) go.transform.position = position;
                else if (place.StartsWith(root + "/")) go.transform.Find(place.Substring(root.Length + 1)).position = position;
            foreach (Type t in components) go.AddComponent(t);
            foreach (var (component, field, value) in Fields)
                if (go.GetComponent(component) is Component c)
                    component.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .SetValue(c, value.StartsWith("@") ? GameObject.Find(value.Substring(1)) : Resources.Load(value));
            go.SetActive(true);
            // the object viewer shows what it is given: here the player's data
            go.GetComponent<ObjectViewer>()?.SetTarget(PlayerData.instance);
            if (Tags.TryGetValue(root, out var tag)) go.tag = tag;
            GameUIController hud = go.GetComponent<GameUIController>();
            if (hud != null)
                foreach (var (button, method) in HudButtons)
                    go.transform.Find(button).gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(hud, method));
        }
    }
}
