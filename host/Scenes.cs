// The scenes as the engine would load them: for each scene name that src loads, the root objects and
// the component types they carry (a scene has no file here; the rest of each root is a placeholder).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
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
            ("Legion", new[] { typeof(LegionBorderLogicControl) }),
            ("LegionDetail", new[] { typeof(LegionDetailLogicControl) }),
            ("LegionWar", new[] { typeof(LegionWarBorderCtrl) }),
        },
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
            PlayerLoop.CreatePlaceholder(root, components);
    }
}
