// Part of the Unity stand-in: plays the host side of the engine (not a Unity API): folders, the scene builder, stepping the simulated frame loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    /// <summary>What the host program (and the tests) use to drive the stand-in engine. All calls on one thread, except Post.</summary>
    public static class PlayerLoop
    {
        static string s_Resources, s_Persistent, s_Data;

        /// <summary>Folder that Resources.Load reads (env TANK_RESOURCES_DIR, else &lt;app&gt;/Resources).</summary>
        public static string ResourcesPath
        {
            get => s_Resources ?? Environment.GetEnvironmentVariable("TANK_RESOURCES_DIR") ?? Path.Combine(AppContext.BaseDirectory, "Resources");
            set { s_Resources = value; Resources.ClearCache(); }
        }

        /// <summary>Application.persistentDataPath (env TANK_PERSISTENT_DIR, else &lt;temp&gt;/tank-client); created on use. Holds PlayerPrefs.txt.</summary>
        public static string PersistentDataPath
        {
            get => s_Persistent ?? Environment.GetEnvironmentVariable("TANK_PERSISTENT_DIR") ?? Path.Combine(Path.GetTempPath(), "tank-client");
            set { s_Persistent = value; PlayerPrefs.Reload(); }
        }

        /// <summary>Application.dataPath (default &lt;app&gt;/Data); "jar:file://&lt;dataPath&gt;!/x" URLs read &lt;dataPath&gt;/x.</summary>
        public static string DataPath
        {
            get => s_Data ?? Path.Combine(AppContext.BaseDirectory, "Data");
            set => s_Data = value;
        }

        /// <summary>Where Debug.Log and friends write (default Console.Error).</summary>
        public static TextWriter Log { get; set; } = Console.Error;

        /// <summary>Called by Application.LoadLevel/LoadLevelAsync with the scene name once the old scene's objects are gone.</summary>
        public static Action<string> SceneBuilder { get; set; }

        /// <summary>Real milliseconds slept after each step of Run/RunUntil, so background I/O keeps pace with the simulated clock.</summary>
        public static int SleepPerStepMs { get; set; } = 1;

        /// <summary>Set by Application.Quit().</summary>
        public static bool QuitRequested => Engine.s_QuitRequested;

        /// <summary>The live root objects of the scene, in creation order.</summary>
        public static IEnumerable<GameObject> RootObjects => Engine.s_Objects.Where(g => g.m_Transform.m_Parent is null && !g.m_Destroyed).ToArray();

        /// <summary>One frame: posted work, pending loads, FixedUpdate, Start, Update, coroutines, Invoke, animations, LateUpdate, destroys, end-of-frame coroutines.</summary>
        public static void Step(float deltaTime = 1f / 30f) => Engine.Step(deltaTime);

        /// <summary>Steps of 1/30 s until that much simulated time has passed.</summary>
        public static void Run(float seconds)
        {
            const float dt = 1f / 30f;
            for (float t = 0; t + 1e-4f < seconds; t += dt)
            {
                Step(dt);
                if (SleepPerStepMs > 0) Thread.Sleep(SleepPerStepMs);
            }
        }

        /// <summary>Steps of 1/30 s until the condition holds (true) or maxSeconds of simulated time passed (false).</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            const float dt = 1f / 30f;
            for (float t = 0; t + 1e-4f < maxSeconds; t += dt)
            {
                if (condition()) return true;
                Step(dt);
                if (SleepPerStepMs > 0) Thread.Sleep(SleepPerStepMs);
            }
            return condition();
        }

        /// <summary>Destroys every object (DontDestroyOnLoad ones too), clears the loop, restarts the clock and reloads PlayerPrefs from disk.</summary>
        public static void Reset() => Engine.Reset();

        /// <summary>The key reads as pressed (GetKeyDown/GetKey) during the next frame, and released the frame after.</summary>
        public static void PressKey(KeyCode key) => Input.Press(key);

        /// <summary>The player presses the OnGUI button (or toggle) of that text: true to it during the next OnGUI pass.</summary>
        public static void PressGuiButton(string text) => GUI.s_PendingButtons.Add(text);

        /// <summary>The player types text into the OnGUI text field that follows the label of that text ("": a window's first field before any label), in the next OnGUI pass.</summary>
        public static void TypeGuiField(string label, string text) => GUI.s_PendingFields[label] = text;

        /// <summary>What the last OnGUI pass drew, in order: "window <title>", labels, "[button]", "[input "<text>"]".</summary>
        public static IReadOnlyList<string> GuiDrawn => GUI.s_Drawn.ToArray();

        /// <summary>Queues work from any thread; it runs on the stepping thread at the start of the next Step.</summary>
        public static void Post(Action a) { if (a != null) Engine.s_Posted.Enqueue(a); }

        /// <summary>
        /// A scene root as a placeholder: a live object carrying these components (all added before any Awake runs).
        /// Its children found by Transform.Find are invented, and its null serialized Component/GameObject fields filled with blank children.
        /// </summary>
        public static GameObject CreatePlaceholder(string name, params Type[] components) => Engine.CreatePlaceholder(name, components);
    }
}
