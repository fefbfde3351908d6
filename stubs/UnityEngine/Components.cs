// Part of the Unity stand-in: plays the built-in components (renderers, colliders, Camera, audio, Animation/Animator, particles): they keep their values and draw nothing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Renderer : Component
    {
        internal Material[] m_Materials = new Material[0];

        public Material sharedMaterial
        {
            get => m_Materials.Length > 0 ? m_Materials[0] : null;
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
        }
        public Material[] sharedMaterials { get => (Material[])m_Materials.Clone(); set => m_Materials = (Material[])(value ?? new Material[0]).Clone(); }
        public Material material
        {
            // Unity hands each renderer its own copy of the shared material the first time
            // material is read, so edits stay on that renderer. This stub returns the shared
            // material itself and makes a new one only when none is set, so edits reach every
            // renderer that shares it.
            get { if (sharedMaterial is null) sharedMaterial = new Material(Shader.Find("Diffuse")) { name = "Default-Material" }; return sharedMaterial; }
            set => sharedMaterial = value;
        }
        /// <summary>
        /// Only the array is copied here. Unity's materials getter also gives back per-renderer
        /// copies of the materials themselves.
        /// </summary>
        public Material[] materials { get => sharedMaterials; set => sharedMaterials = value; }
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
    }

    public class MeshFilter : Component
    {
        internal Mesh m_Mesh;
        public Mesh sharedMesh { get => m_Mesh; set => m_Mesh = value; }
        /// <summary>
        /// Unity duplicates the shared mesh the first time mesh is read. Here the same mesh object
        /// comes back, and a new empty one is made only when none is set.
        /// </summary>
        public Mesh mesh { get => m_Mesh ??= new Mesh(); set => m_Mesh = value; }
    }

    public abstract class Collider : Component
    {
        public bool isTrigger { get; set; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
        /// <summary>
        /// The size is scaled but never rotated, unlike Unity's world-space bounds, which grow to
        /// enclose a rotated box.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        internal float m_Aspect = -1f;
        public float aspect { get => m_Aspect > 0 ? m_Aspect : pixelHeight > 0 ? pixelWidth / pixelHeight : 1f; set => m_Aspect = value; }
        public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
        public float pixelWidth => pixelRect.width;
        public float pixelHeight => pixelRect.height;

        static IEnumerable<Camera> Live()
        {
            foreach (var go in Engine.s_Objects)
                if (go.IsLive)
                    foreach (var c in go.m_Components)
                        if (c is Camera cam && cam.m_Enabled) yield return cam;
        }
        public static Camera main { get { foreach (var c in Live()) if (c.m_GameObject.m_Tag == "MainCamera") return c; return null; } }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float hh = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * (l.z != 0 ? l.z : 1e-6f);
            return new Vector3(l.x / (hh * aspect) * 0.5f + 0.5f, l.y / hh * 0.5f + 0.5f, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float hh = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * v.z;
            var l = new Vector3((v.x - 0.5f) * 2f * hh * aspect, (v.y - 0.5f) * 2f * hh, v.z);
            return transform.position + transform.rotation * l;
        }
        public Vector3 ViewportToScreenPoint(Vector3 v) { var r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
        public Vector3 ScreenToViewportPoint(Vector3 s) { var r = pixelRect; return new Vector3(r.width != 0 ? (s.x - r.x) / r.width : 0, r.height != 0 ? (s.y - r.y) / r.height : 0, s.z); }
        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));
        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));
        public Ray ViewportPointToRay(Vector3 v)
        {
            return new Ray(transform.position, ViewportToWorldPoint(new Vector3(v.x, v.y, 1f)) - transform.position);
        }
        public Ray ScreenPointToRay(Vector3 position) => ViewportPointToRay(ScreenToViewportPoint(position));
    }

    public sealed class AudioSource : Behaviour
    {
        [NonSerialized] bool m_Playing;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying => m_Playing;
        /// <summary>
        /// Only a flag is set and no sound is made. In Unity, isPlaying turns false once a
        /// non-looping clip has ended; here it stays true until Pause or Stop.
        /// </summary>
        public void Play() => m_Playing = true;
        public void Pause() => m_Playing = false;
        public void Stop() => m_Playing = false;
    }

    public sealed class AudioListener : Behaviour
    {
    }

    public sealed class AnimationState
    {
        internal bool m_FromStart;
        internal AnimationState() { }
        public AnimationClip clip { get; internal set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
    }

    /// <summary>Legacy animation: a played clip runs on the simulated clock, writes its curves and sends its events, then stops.</summary>
    public sealed class Animation : Behaviour, IEnumerable
    {
        internal List<AnimationClip> m_Clips = new List<AnimationClip>();
        internal List<string> m_ClipNames = new List<string>();
        [NonSerialized] Dictionary<string, AnimationState> m_States;
        [NonSerialized] AnimationState m_Playing;

        public AnimationClip clip { get; set; }

        Dictionary<string, AnimationState> States
        {
            get
            {
                if (m_States != null) return m_States;
                m_States = new Dictionary<string, AnimationState>();
                for (int i = 0; i < m_Clips.Count; i++) m_States[m_ClipNames[i]] = new AnimationState { clip = m_Clips[i] };
                return m_States;
            }
        }

        public AnimationState this[string name] => States.TryGetValue(name, out var s) ? s : null;
        public IEnumerator GetEnumerator() => new List<AnimationState>(States.Values).GetEnumerator();

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip is null || newName == null) return;
            RemoveClip(newName);
            m_Clips.Add(clip);
            m_ClipNames.Add(newName);
            States[newName] = new AnimationState { clip = clip };
            if (this.clip is null) this.clip = clip;
        }
        public void RemoveClip(string clipName)
        {
            int i = m_ClipNames.IndexOf(clipName);
            if (i < 0) return;
            m_ClipNames.RemoveAt(i); m_Clips.RemoveAt(i);
            if (States.TryGetValue(clipName, out var st) && ReferenceEquals(st, m_Playing)) m_Playing = null;
            States.Remove(clipName);
        }

        /// <summary>Always answers true; a clip that was added plays on the simulated clock.</summary>
        public bool Play(string animation)
        {
            var st = this[animation];
            m_Playing = st;
            if (st != null) { st.time = 0f; st.m_FromStart = true; }
            // Unity returns false when no clip has that name. Here the answer is still true, and
            // nothing is left playing.
            return true;
        }

        internal void Tick(float dt)
        {
            var st = m_Playing;
            if (st == null || st.clip is null) return;
            float prev = st.time, len = st.clip.length;
            st.time += dt * st.speed;
            bool ends = st.time >= len;
            st.clip.Apply(m_GameObject, Math.Min(st.time, len));
            var fire = new List<AnimationEvent>();
            foreach (var e in st.clip.m_Events)
                if ((e.time > prev || (st.m_FromStart && e.time >= prev)) && e.time <= st.time) fire.Add(e);
            fire.Sort((a, b) => a.time.CompareTo(b.time));
            st.m_FromStart = false;
            if (ends && ReferenceEquals(m_Playing, st)) m_Playing = null;
            foreach (var e in fire) SendEvent(m_GameObject, e);
        }

        internal static void SendEvent(GameObject go, AnimationEvent e)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                if (c is not MonoBehaviour mb || mb.m_Destroyed) continue;
                var m = Engine.FindMethod(mb.GetType(), e.functionName, true, e);
                if (m == null) continue;
                var ps = m.GetParameters();
                object arg = null;
                if (ps.Length == 1)
                {
                    var pt = ps[0].ParameterType;
                    // A float or int parameter gets 0 and an object parameter gets null, where
                    // Unity passes the event's floatParameter, intParameter or
                    // objectReferenceParameter.
                    arg = pt == typeof(AnimationEvent) ? e : pt == typeof(string) ? e.stringParameter : pt.IsValueType ? Activator.CreateInstance(pt) : null;
                }
                Engine.Call(mb, m, ps.Length == 1 ? new[] { arg } : null);
            }
        }
    }

    /// <summary>Keeps its parameters. Its clips' events, named by the prefab, are sent on the simulated clock (see Tick).</summary>
    public sealed class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
        // "<function> <seconds>", or "<function> <seconds> <bool parameter>": the time counted from when that parameter turns true
        internal List<string> m_Events = new List<string>();
        [NonSerialized] float m_Time;
        [NonSerialized] readonly Dictionary<string, float> m_Since = new Dictionary<string, float>();
        [NonSerialized] readonly HashSet<string> m_Sent = new HashSet<string>();
        public void SetBool(string name, bool value) { if (value && !(m_Params.TryGetValue(name, out var v) && v is bool b && b)) m_Since[name] = m_Time; m_Params[name] = value; }

        // Sends each event once, to the scripts of this object, when its time has come.
        internal void Tick(float dt)
        {
            m_Time += dt;
            foreach (var e in m_Events.ToArray())
            {
                var p = e.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                float from = 0f;
                if (m_Sent.Contains(e) || (p.Length > 2 && !m_Since.TryGetValue(p[2], out from))) continue;
                if (m_Time < from + float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture)) continue;
                m_Sent.Add(e);
                Animation.SendEvent(m_GameObject, new AnimationEvent { functionName = p[0] });
            }
        }
    }

    public class ParticleEmitter : Component
    {
        public float minSize { get; set; } = 0.1f;
        public float maxSize { get; set; } = 0.1f;
        public Vector3 worldVelocity { get; set; }
        public Vector3 localVelocity { get; set; }
        public Vector3 rndVelocity { get; set; }
    }

    public sealed class ParticleAnimator : Component
    {
        public Vector3 force { get; set; }
        public Vector3 rndForce { get; set; }
    }

    public sealed class ParticleSystem : Component
    {
        public float startSize { get; set; } = 1f;
        public float gravityModifier { get; set; }
    }
}
