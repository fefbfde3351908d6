// Part of the Unity stand-in: plays Application, Time, Screen, Input, Debug, PlayerPrefs, Physics, GUI/GUILayout/Gizmos, the enums and the attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static LogCallback s_LogCallback;
        internal static string s_LoadedLevelName = "";

        public static void RegisterLogCallback(LogCallback handler) => s_LogCallback = handler;

        public static string persistentDataPath { get { var p = PlayerLoop.PersistentDataPath; Directory.CreateDirectory(p); return p; } }
        public static string dataPath => PlayerLoop.DataPath;

        public static bool isPlaying => true;
        /// <summary>
        /// Always false, unlike Unity, which reports true when running inside the editor.
        /// </summary>
        public static bool isEditor => false;
        /// <summary>The setting TANK_NETWORK names the answer (e.g. NotReachable); by default the local network.</summary>
        public static NetworkReachability internetReachability
            => Enum.TryParse(Environment.GetEnvironmentVariable("TANK_NETWORK"), out NetworkReachability r) ? r : NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;

        public static string loadedLevelName => s_LoadedLevelName;

        /// <summary>Destroys every root not marked DontDestroyOnLoad, then calls PlayerLoop.SceneBuilder. Inside a frame it happens after LateUpdate.</summary>
        public static void LoadLevel(string name) => Engine.LoadLevel(name);

        /// <summary>The load happens at the start of the next frame; the operation is done from then on.</summary>
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            var op = new AsyncOperation();
            Engine.s_PendingAsyncLoads.Add((levelName, op));
            return op;
        }

        public static void Quit()
        {
            Engine.s_QuitRequested = true;
            if (!Engine.s_InStep && !Engine.s_QuitDelivered) Engine.DeliverQuit();
        }

        /// <summary>
        /// Only logs the URL, unlike Unity, which opens it with the system's handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

        internal static void ResetState()
        {
            s_LogCallback = null;
            s_LoadedLevelName = "";
            targetFrameRate = -1;
        }
    }

    public static class Time
    {
        internal static float s_Time, s_DeltaTime, s_UnscaledTime, s_TimeScale = 1f;
        internal static int s_FrameCount;

        public static float time => s_Time;
        public static float deltaTime => s_DeltaTime;
        public static float realtimeSinceStartup => s_UnscaledTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get => s_TimeScale; set => s_TimeScale = Math.Max(0f, value); }

        internal static void ResetClock()
        {
            s_Time = s_DeltaTime = s_UnscaledTime = 0f;
            s_TimeScale = 1f;
            s_FrameCount = 0;
            fixedDeltaTime = 0.02f;
        }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        /// <summary>
        /// A fixed 160, unlike Unity, which reports the device's DPI or 0 when it is unknown.
        /// </summary>
        public static float dpi => 160f;
        public static bool fullScreen { get; set; } = true;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static Resolution currentResolution => new Resolution { width = width, height = height };
        /// <summary>
        /// Applies at once, unlike Unity, which switches resolution only when the current frame
        /// ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
        internal static void Reset() { width = 1280; height = 720; fullScreen = true; orientation = ScreenOrientation.LandscapeLeft; }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>No input device: keys are pressed only by PlayerLoop.PressKey.</summary>
    public static class Input
    {
        static HashSet<KeyCode> s_Pending = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>();

        internal static void Press(KeyCode k) { lock (s_Pending) s_Pending.Add(k); }
        internal static void NextFrame()
        {
            lock (s_Pending) { s_Down = new HashSet<KeyCode>(s_Pending); s_Pending.Clear(); }
        }
        internal static void Reset() { lock (s_Pending) s_Pending.Clear(); s_Down = new HashSet<KeyCode>(); }

        /// <summary>
        /// GetKeyDown and GetKey read the same one-frame set, so a key pressed through
        /// PlayerLoop.PressKey reads as both down and held for exactly one frame, while in Unity
        /// GetKeyDown is true only on the press frame and GetKey stays true as long as the key is
        /// held.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        public static bool GetKey(KeyCode key) => s_Down.Contains(key);
        public static bool anyKey => s_Down.Count > 0;
        /// <summary>
        /// No pointer device: the position is always zero, and no mouse button or touch is ever
        /// reported, unlike Unity, which reads the real device.
        /// </summary>
        public static Vector3 mousePosition => Vector3.zero;
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new IndexOutOfRangeException("no touch " + index);
    }

    public static class Debug
    {
        static readonly object s_Lock = new object();
        [ThreadStatic] static bool t_InCallback;

        public static void Log(object message) => Write(LogType.Log, Text(message), "");
        public static void LogWarning(object message) => Write(LogType.Warning, Text(message), "");
        public static void LogError(object message) => Write(LogType.Error, Text(message), "");
        public static void LogException(Exception exception) => LogException(exception, null);
        public static void LogException(Exception exception, Object context)
        {
            if (exception == null) return;
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
        }

        static string Text(object message) => message == null ? "Null" : message.ToString();

        static void Write(LogType type, string condition, string stackTrace)
        {
            lock (s_Lock)
            {
                var w = PlayerLoop.Log;
                if (w != null)
                {
                    w.WriteLine("[" + type + "] " + condition);
                    if (type == LogType.Exception && stackTrace.Length > 0) w.WriteLine(stackTrace);
                    w.Flush();
                }
            }
            var cb = Application.s_LogCallback;
            if (cb == null || t_InCallback) return;
            if (!Engine.OnMainThread) { PlayerLoop.Post(() => Raise(cb, condition, stackTrace, type)); return; }
            Raise(cb, condition, stackTrace, type);
        }

        // Like Unity 4, the callback runs on the main thread: messages logged on other threads reach it at the next Step.
        static void Raise(Application.LogCallback cb, string condition, string stackTrace, LogType type)
        {
            if (t_InCallback) return;
            t_InCallback = true;
            try { cb(condition, stackTrace, type); }
            catch (Exception e) { lock (s_Lock) PlayerLoop.Log?.WriteLine("[Exception] in log callback: " + e); }
            finally { t_InCallback = false; }
        }
    }

    /// <summary>Kept in PlayerPrefs.txt under PlayerLoop.PersistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        static readonly object s_Lock = new object();
        static Dictionary<string, object> s_Data;

        static string FilePath => Path.Combine(PlayerLoop.PersistentDataPath, "PlayerPrefs.txt");

        internal static void Reload() { lock (s_Lock) s_Data = null; }

        static Dictionary<string, object> Data
        {
            get
            {
                if (s_Data != null) return s_Data;
                s_Data = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return s_Data;
                foreach (var line in File.ReadAllLines(FilePath, Encoding.UTF8))
                {
                    var p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string key = Unescape(p[1]), v = Unescape(p[2]);
                    switch (p[0])
                    {
                        case "i": if (int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)) s_Data[key] = i; break;
                        case "f": if (float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) s_Data[key] = f; break;
                        default: s_Data[key] = v; break;
                    }
                }
                return s_Data;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        public static void Save()
        {
            lock (s_Lock)
            {
                var sb = new StringBuilder();
                foreach (var kv in Data)
                {
                    string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                    string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                    sb.Append(kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
                }
                Directory.CreateDirectory(PlayerLoop.PersistentDataPath);
                File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
            }
        }

        /// <summary>
        /// Writes the whole file on every change, unlike Unity, which writes preferences to disk on
        /// PlayerPrefs.Save or when the application quits.
        /// </summary>
        static void Set(string key, object value) { lock (s_Lock) Data[key] = value; Save(); }
        static object Get(string key) { lock (s_Lock) return Data.TryGetValue(key, out var v) ? v : null; }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key) is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue) => Get(key) is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue) => Get(key) is string s ? s : defaultValue;
        public static bool HasKey(string key) { lock (s_Lock) return Data.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (s_Lock) Data.Remove(key); Save(); }
        public static void DeleteAll() { lock (s_Lock) Data.Clear(); Save(); }
    }

    /// <summary>No physics world: every cast hits nothing.</summary>
    public static class Physics
    {
        /// <summary>
        /// Every overload ignores its arguments and reports no hit, unlike Unity, which tests the
        /// colliders in the scene.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { hitInfo = default; return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = default; return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default; return false; }
        /// <summary>
        /// Always an empty array, whatever the position and radius.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) => new Collider[0];
    }

    public sealed class GUIContent
    {
        public string text { get; set; }
        /// <summary>
        /// The tooltip is dropped, unlike Unity, which keeps it in GUIContent.tooltip.
        /// </summary>
        public GUIContent(string text, string tooltip) { this.text = text; }
    }

    public sealed class GUILayoutOption { internal GUILayoutOption() { } }

    /// <summary>
    /// Immediate-mode GUI draws nothing. A window calls its function; a button answers true when the
    /// player pressed a button of that text for this frame's OnGUI pass (PlayerLoop.PressGuiButton), a
    /// text field answers what the player typed into the field after that label, or into a window's first
    /// field before any label for the label "" (PlayerLoop.TypeGuiField);
    /// every other call returns its input. The pass's window titles, labels, buttons and fields are
    /// kept (PlayerLoop.GuiDrawn).
    /// </summary>
    public static class GUI
    {
        internal static readonly List<string> s_PendingButtons = new List<string>();
        internal static readonly Dictionary<string, string> s_PendingFields = new Dictionary<string, string>();
        static readonly List<string> s_Buttons = new List<string>();
        static readonly Dictionary<string, string> s_Fields = new Dictionary<string, string>();
        internal static readonly List<string> s_Drawn = new List<string>();
        static string s_LastLabel;

        /// <summary>Takes the input given since the last pass; called by the engine before each OnGUI pass.</summary>
        internal static void BeginPass()
        {
            s_Buttons.Clear(); s_Buttons.AddRange(s_PendingButtons); s_PendingButtons.Clear();
            s_Fields.Clear(); foreach (var kv in s_PendingFields) s_Fields[kv.Key] = kv.Value; s_PendingFields.Clear();
            s_LastLabel = null;
            s_Drawn.Clear();
        }

        internal static bool Pressed(string text) { s_Drawn.Add("[" + text + "]"); return text != null && s_Buttons.Remove(text); }
        internal static void Labelled(string text) { s_Drawn.Add(text); s_LastLabel = text; }
        internal static string Typed(string text)
        {
            string label = s_LastLabel ?? "";
            if (s_Fields.TryGetValue(label, out var typed)) { s_Fields.Remove(label); text = typed; }
            s_Drawn.Add("[input \"" + text + "\"]");
            return text;
        }
        internal static void Windowed(string title, WindowFunction func, int id) { s_Drawn.Add("window " + title); s_LastLabel = null; func?.Invoke(id); }

        public delegate void WindowFunction(int id);
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        /// <summary>
        /// DragWindow does nothing here, unlike Unity, where it lets the player drag the window by
        /// that area.
        /// </summary>
        public static void DragWindow(Rect position) { }
        /// <summary>
        /// Draws nothing, unlike Unity, which draws a box with the text.
        /// </summary>
        public static void Box(Rect position, string text) { }
    }

    public static class GUILayout
    {
        static readonly GUILayoutOption s_Option = new GUILayoutOption();
        public static bool Button(string text, params GUILayoutOption[] options) => GUI.Pressed(text);
        public static bool Button(GUIContent content, params GUILayoutOption[] options) => GUI.Pressed(content?.text);
        public static void Label(string text, params GUILayoutOption[] options) => GUI.Labelled(text);
        public static string TextField(string text, params GUILayoutOption[] options) => GUI.Typed(text);
        public static string TextArea(string text, params GUILayoutOption[] options) => GUI.Typed(text);
        /// <summary>
        /// Returns the value unchanged, because nothing can drag it, unlike Unity, which returns
        /// where the player moved the slider.
        /// </summary>
        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) => value;
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options) { GUI.Windowed(text, func, id); return screenRect; }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
        public static void EndScrollView() { }
        public static GUILayoutOption ExpandWidth(bool expand) => s_Option;
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        /// <summary>
        /// Draws nothing, unlike Unity, which draws the sphere in the scene view.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    // ---------------- enums ----------------

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }
    [Flags] public enum HideFlags { DontSave = 4, HideAndDontSave = 13 }
    public enum Space { World = 0, Self = 1 }
    public enum FontStyle { Normal = 0, Italic = 2 }
    public enum CameraClearFlags { Skybox = 1, Depth = 3 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }
    public enum ScreenOrientation { LandscapeLeft = 3, AutoRotation = 5 }
    public enum TouchPhase { Began = 0, Moved = 1, Ended = 3, Canceled = 4 }

    public enum KeyCode
    {
        A = 97, B, D = 100, E, S = 115, W = 119, X,
        Delete = 127
    }

    // ---------------- attributes ----------------

    public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        /// <summary>
        /// Holds a single type, unlike Unity, which also has constructors taking two or three
        /// required component types.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }
}
