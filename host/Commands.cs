// The host's typed commands: click, type, trigger, show, wait, key, gui, guitype, stopserver, droplink, quit.
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Commands
{
    // time given to the game after each touch, as a player's next touch would come
    const float AfterTouch = 0.5f;

    /// <summary>Stops the stand-in server (the `stopserver` command), to see the game lose its server.</summary>
    public static Action StopServer;

    /// <summary>Breaks the client's links while the server keeps running (the `droplink` command), to see the game reconnect.</summary>
    public static Action DropLinks;

    /// <summary>Runs one command line; false on quit.</summary>
    public static bool Run(string line)
    {
        string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        switch (parts[0])
        {
            case "quit":
                return false;
            case "wait":
                PlayerLoop.Run(parts.Length > 1 ? float.Parse(parts[1]) : 1f);
                break;
            case "show":
                Console.Write(Show(parts.Length > 1 ? line.Substring(line.IndexOf(' ') + 1).Trim() : null));
                break;
            case "click":
                // the path is the rest of the line: object names may hold spaces
                Touch(new[] { parts[0], line.Substring(parts[0].Length).Trim() }, go => UICamera.Notify(go, "OnClick", null));
                break;
            case "key":
                // key <KeyCode> [seconds]: the key is held that long (one frame when no time is given)
                Hold(parts.Length > 1 ? parts[1] : "", parts.Length > 2 ? float.Parse(parts[2]) : 0f);
                break;
            case "type":
                Touch(parts, go => Type(go, parts.Length > 2 ? parts[2] : ""));
                break;
            case "trigger":
                // trigger <path>: the engine has no physics; what it does when the player's tank enters that trigger volume
                Touch(parts, go => go.SendMessage("OnTriggerEnter", MainTankCollider(), SendMessageOptions.DontRequireReceiver));
                break;
            case "gui":
                // an OnGUI button (or toggle) of the developer tools, by its text; alone, what the OnGUI windows draw
                if (parts.Length == 1)
                {
                    foreach (string drawn in PlayerLoop.GuiDrawn) Console.WriteLine(drawn);
                    break;
                }
                PlayerLoop.PressGuiButton(line.Substring(parts[0].Length).Trim());
                PlayerLoop.Run(AfterTouch);
                break;
            case "stopserver":
                StopServer();
                break;
            case "droplink":
                DropLinks();
                break;
            case "guitype":
                // types into an OnGUI window's first text field before any label (the GM panel's input)
                PlayerLoop.TypeGuiField("", line.Substring(parts[0].Length).Trim());
                PlayerLoop.Run(AfterTouch);
                break;
            default:
                Console.WriteLine("commands: click <path> | type <path> <text> | trigger <path> | key <KeyCode> [seconds] | show [path] | gui [button text] | guitype <text> | wait <seconds> | stopserver | droplink | quit");
                break;
        }
        return true;
    }

    static Collider MainTankCollider()
    {
        GameObject tank = GameController.instance != null ? GameController.instance.FindMainRole() : null;
        return tank != null ? tank.GetComponentInChildren<Collider>() : null;
    }

    static void Hold(string name, float seconds)
    {
        if (!Enum.TryParse(name, true, out KeyCode key))
        {
            Console.WriteLine("no key " + name);
            return;
        }
        float until = Time.realtimeSinceStartup + seconds;
        do
        {
            PlayerLoop.PressKey(key);
            PlayerLoop.Step();
        } while (Time.realtimeSinceStartup < until);
        PlayerLoop.Run(AfterTouch);
    }

    static void Touch(string[] parts, Action<GameObject> act)
    {
        GameObject go = parts.Length > 1 ? Find(parts[1]) : null;
        if (go == null)
        {
            Console.WriteLine("no active object " + (parts.Length > 1 ? parts[1] : ""));
            return;
        }
        act(go);
        PlayerLoop.Run(AfterTouch);
    }

    /// <summary>An active object by its path (a/b/c, the end of its path from a root).</summary>
    public static GameObject Find(string path)
    {
        GameObject go = GameObject.Find(path);
        if (go != null && go.activeInHierarchy) return go;
        string[] names = path.Split('/');
        foreach (Transform t in PlayerLoop.RootObjects.SelectMany(r => r.GetComponentsInChildren<Transform>(false)))
            if (PathOf(t).EndsWith("/" + path) || PathOf(t) == path) return t.gameObject;
        return null;
    }

    static void Type(GameObject go, string text)
    {
        UIInput input = go.GetComponent<UIInput>();
        if (input != null)
        {
            input.value = text;
            if (input.label != null) input.label.text = text;
            return;
        }
        UILabel label = go.GetComponentInChildren<UILabel>();
        if (label != null) label.text = text;
    }

    /// <summary>The active objects under path (all roots when null), one a line, with their label texts.</summary>
    public static string Show(string path)
    {
        var sb = new StringBuilder();
        if (path == null)
        {
            foreach (GameObject root in PlayerLoop.RootObjects)
                if (root.activeSelf) Append(sb, root.transform, 0);
        }
        else
        {
            GameObject go = Find(path);
            if (go == null) sb.AppendLine("no active object " + path);
            else Append(sb, go.transform, 0);
        }
        return sb.ToString();
    }

    static void Append(StringBuilder sb, Transform t, int depth)
    {
        sb.Append(' ', depth * 2).Append(t.name);
        UILabel label = t.GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(label.text)) sb.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
        UIInput input = t.GetComponent<UIInput>();
        if (input != null) sb.Append(" [input \"").Append(input.value).Append("\"]");
        UIToggle toggle = t.GetComponent<UIToggle>();
        if (toggle != null) sb.Append(toggle.value ? " [on]" : " [off]");
        UIProgressBar bar = t.GetComponent<UIProgressBar>();
        if (bar != null) sb.Append(" [").Append(bar.value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)).Append(']');
        HPBarController hp = t.GetComponent<HPBarController>();
        UISprite fill = hp == null ? null : typeof(HPBarController).GetField("mSprite", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(hp) as UISprite;
        if (fill != null) sb.Append(" [hp ").Append(fill.fillAmount.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)).Append(']');
        MiniMapController map = t.GetComponent<MiniMapController>();
        if (map != null) sb.Append(" [map").Append(MapMarks(map)).Append(']');
        CenterFlag flag = t.GetComponent<CenterFlag>();
        Color held = flag == null ? default : flag.circleTransform.GetComponent<MeshRenderer>().material.GetColor("_Color");
        if (flag != null) sb.Append(held == GameUtil.ColorAlly ? " [base ally]" : held == GameUtil.ColorEnemy ? " [base enemy]" : " [base]");
        sb.AppendLine();
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) Append(sb, t.GetChild(i), depth + 1);
    }

    // the minimap's tank and base marks: their sprite and place on the map
    static string MapMarks(MiniMapController map)
    {
        const System.Reflection.BindingFlags Private = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
        var sb = new StringBuilder();
        foreach (MiniMapItemData item in (BetterList<MiniMapItemData>)typeof(MiniMapController).GetField("mMapItemList", Private).GetValue(map))
            if (item.Type == MiniMapItemType.Tank || item.Type == MiniMapItemType.Flag)
                sb.Append(' ').Append(typeof(MiniMapItemData).GetField("mSpriteName", Private).GetValue(item)).Append(' ').Append(item.Pos.x.ToString("0")).Append(',').Append(item.Pos.y.ToString("0"));
        return sb.ToString();
    }

    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
}
