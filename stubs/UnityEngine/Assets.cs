// Part of the Unity stand-in: plays the assets (Resources, text prefabs, TextAsset, Material, Shader, Texture, AudioClip, Font, Mesh, animation clips and curves) and WWW / AssetBundle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Resources.Load reads PlayerLoop.ResourcesPath: a TextAsset from "&lt;path&gt;.&lt;any extension&gt;"; a GameObject from
    /// "&lt;path&gt;.prefab" (text, see Prefab below), else a blank placeholder named after the last part of the path;
    /// any other asset type is a blank placeholder of that type. A missing TextAsset is null, as in Unity.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        internal static void ClearCache() => s_Cache.Clear();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            var type = systemTypeInstance ?? typeof(Object);
            string key = path + "|" + type.FullName;
            if (s_Cache.TryGetValue(key, out var hit) && !Object.IsDead(hit)) return hit;
            var o = LoadUncached(path, type);
            if (o is not null) s_Cache[key] = o;
            return o;
        }

        static Object LoadUncached(string path, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(TextAsset)) { var f = FindFile(path, false); return f == null ? null : TextAsset.FromFile(f, name); }
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
            {
                var prefab = FindFile(path, true);
                if (prefab == null && type == typeof(Object)) { var f = FindFile(path, false); if (f != null) return TextAsset.FromFile(f, name); }
                var go = prefab != null ? Prefab.Build(prefab, name) : Assets.PlaceholderTemplate(name);
                if (type == typeof(GameObject) || type == typeof(Object)) return go;
                // For a component type whose prefab file is missing, the component is added to the
                // blank placeholder, so the call still returns an object where Unity would return
                // null. A prefab file that exists but lacks the component gives null.
                return go.GetComponent(type) ?? (go.m_Placeholder ? go.AddComponent(type) : null);
            }
            return Assets.Placeholder(type, name);
        }

        static string FindFile(string path, bool prefab)
        {
            var full = Path.Combine(PlayerLoop.ResourcesPath, path);
            var dir = Path.GetDirectoryName(full);
            var name = Path.GetFileName(full);
            if (dir == null || !Directory.Exists(dir)) return null;
            var files = Directory.GetFiles(dir).Where(f =>
            {
                var ext = Path.GetExtension(f).ToLowerInvariant();
                return (prefab ? ext == ".prefab" : ext != ".prefab" && ext != ".meta")
                       && string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase);
            }).OrderBy(f => Path.GetFileNameWithoutExtension(f) == name ? 0 : 1).ThenBy(f => f, StringComparer.Ordinal).ToList();
            return files.FirstOrDefault();
        }

        /// <summary>Every asset of that type directly in the folder &lt;path&gt; (a TextAsset for each data file, a prefab for each .prefab).</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var dir = Path.Combine(PlayerLoop.ResourcesPath, path ?? "");
            if (!Directory.Exists(dir)) return new Object[0];
            var names = Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                .Select(Path.GetFileNameWithoutExtension).Distinct().OrderBy(n => n, StringComparer.Ordinal);
            var prefix = string.IsNullOrEmpty(path) ? "" : path.TrimEnd('/') + "/";
            return names.Select(n => Load(prefix + n, systemTypeInstance)).Where(o => o is not null).ToArray();
        }
    }

    /// <summary>
    /// The text prefab format (a file "&lt;name&gt;.prefab" under the resources folder), one object a line:
    /// <code>
    /// # comment
    /// !placeholder                  (optional: the tree is a placeholder, see PlayerLoop.CreatePlaceholder)
    /// Root: StartController, LoginController      (first object line: the root; an empty name takes the file name)
    /// Panel/Title: UILabel                         (path relative to the root; parents are made as needed)
    /// -Panel/Hidden: UISprite                      (a leading '-' makes the object inactive)
    /// =Panel: BindingParams.propNames = Title, Hidden     (an inspector value: a field of a component on that object)
    /// =Panel: BindingParams.propValues = @Title, @Hidden (@path: the object at that path from the root, or its component of the field's type)
    /// =Panel: UIPlayAnimation.onFinished = @Title>TweenPosition.PlayForward  (@path>Component.Method: a callback, as an EventDelegate)
    /// </code>
    /// Component classes are resolved by name like AddComponent(string). A '=' line sets a field (a list or
    /// array takes the comma-separated values, a single value otherwise) after the whole tree is made.
    /// </summary>
    internal static class Prefab
    {
        internal static GameObject Build(string file, string assetName)
        {
            var lines = File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")).ToList();
            bool placeholder = lines.Remove("!placeholder");
            GameObject root = null;
            var sets = lines.Where(l => l.StartsWith("=")).ToList();
            foreach (var line in lines)
            {
                if (line.StartsWith("=")) continue;
                int colon = line.IndexOf(':');
                string path = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                bool inactive = path.StartsWith("-");
                if (inactive) path = path.Substring(1).Trim();
                GameObject go;
                if (root is null)
                {
                    root = go = Engine.NewObject(path.Length > 0 ? path : assetName, false);
                    root.m_Placeholder = placeholder;
                }
                else go = Engine.FindChildPath(root.m_Transform, path, true).m_GameObject;
                if (inactive) go.m_ActiveSelf = false;
                if (colon < 0) continue;
                foreach (var typeName in line.Substring(colon + 1).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0))
                    go.AddComponent(typeName);
            }
            if (root is null) { root = Engine.NewObject(assetName, false); root.m_Placeholder = placeholder; }
            foreach (var line in sets) SetField(root, line.Substring(1), file);
            return root;
        }

        // "<path>: <Component>.<field> = <values>"
        static void SetField(GameObject root, string spec, string file)
        {
            int colon = spec.IndexOf(':'), eq = spec.IndexOf('=');
            if (colon < 0 || eq < colon) { Debug.LogError("prefab " + file + ": bad line =" + spec); return; }
            var go = Engine.FindChildPath(root.m_Transform, spec.Substring(0, colon).Trim(), true).m_GameObject;
            var target = spec.Substring(colon + 1, eq - colon - 1).Trim();
            int dot = target.LastIndexOf('.');
            var comp = dot < 0 ? null : go.GetComponent(target.Substring(0, dot));
            var field = comp?.GetType().GetField(target.Substring(dot + 1), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.FlattenHierarchy);
            for (var t = comp?.GetType(); field == null && t != null; t = t.BaseType)
                field = t.GetField(target.Substring(dot + 1), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
            if (field == null) { Debug.LogError("prefab " + file + ": no field " + target); return; }
            var values = spec.Substring(eq + 1).Split(',').Select(v => v.Trim()).ToList();
            var ft = field.FieldType;
            Type elem = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
            if (elem == null) { field.SetValue(comp, Value(root, values[0], ft)); return; }
            if (values.Count == 1 && values[0].Length == 0) values.Clear();
            if (ft.IsArray)
            {
                var a = Array.CreateInstance(elem, values.Count);
                for (int i = 0; i < values.Count; i++) a.SetValue(Value(root, values[i], elem), i);
                field.SetValue(comp, a);
            }
            else
            {
                var l = (System.Collections.IList)Activator.CreateInstance(ft);
                foreach (var v in values) l.Add(Value(root, v, elem));
                field.SetValue(comp, l);
            }
        }

        static object Value(GameObject root, string v, Type type)
        {
            if (v.StartsWith("@") && v.Contains('>'))
            {
                // "@path>Component.Method": a callback to that method (an EventDelegate set in the inspector)
                var to = v.Substring(1).Split('>');
                var go = Engine.FindChildPath(root.m_Transform, to[0].Trim(), true).m_GameObject;
                int d = to[1].LastIndexOf('.');
                return Activator.CreateInstance(type, go.GetComponent(to[1].Substring(0, d).Trim()), to[1].Substring(d + 1).Trim());
            }
            if (v.StartsWith("@"))
            {
                var go = Engine.FindChildPath(root.m_Transform, v.Substring(1).Trim(), true).m_GameObject;
                if (typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
                return go;
            }
            if (type == typeof(string) || type == typeof(object)) return v;
            if (type.IsEnum) return Enum.Parse(type, v);
            return Convert.ChangeType(v, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    internal static class Assets
    {
        internal static GameObject PlaceholderTemplate(string name)
        {
            var go = Engine.NewObject(name, false);
            go.m_Placeholder = true;
            return go;
        }

        // The blank stand-in for an asset that has no file: named after its key, of the asked type.
        internal static Object Placeholder(Type type, string name)
        {
            if (type == typeof(GameObject) || type == typeof(Object)) return PlaceholderTemplate(name);
            if (typeof(Component).IsAssignableFrom(type)) return PlaceholderTemplate(name).AddComponent(type);
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            try
            {
                var o = (Object)Activator.CreateInstance(type, true);
                o.m_Name = name;
                return o;
            }
            catch (MissingMethodException) { return null; }
        }
    }

    public class TextAsset : Object
    {
        internal byte[] m_Bytes = new byte[0];
        public TextAsset() { }
        internal static TextAsset FromFile(string file, string name) => new TextAsset { m_Bytes = File.ReadAllBytes(file), m_Name = name };
        public string text => Assets_Text.Decode(m_Bytes);
        public byte[] bytes => m_Bytes;
        public override string ToString() => text;
    }

    internal static class Assets_Text
    {
        internal static string Decode(byte[] b)
        {
            if (b == null) return "";
            int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(b, skip, b.Length - skip);
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        internal Shader() { }
        public static Shader Find(string name)
        {
            if (name == null) return null;
            // Any non-null name gives a shader here. It is made on first request and returned
            // again for later requests until it is destroyed. Unity's Shader.Find returns null
            // when no shader of that name exists.
            if (!s_Shaders.TryGetValue(name, out var s) || IsDead(s)) s_Shaders[name] = s = new Shader { m_Name = name };
            return s;
        }
        /// <summary>
        /// Every shader reports queue 2000 here, so a Material with no queue of its own also reads
        /// 2000. In Unity the value comes from the shader's Queue tag, for example 3000 for
        /// transparent shaders.
        /// </summary>
        public int renderQueue => 2000;
    }

    public class Material : Object
    {
        internal Shader m_Shader;
        internal int m_RenderQueue = -1;
        [NonSerialized] internal Dictionary<string, object> m_Props = new Dictionary<string, object>();

        internal Material() { }
        public Material(Shader shader) { m_Shader = shader; m_Name = ""; }

        public Shader shader { get => m_Shader; set => m_Shader = value; }
        public int renderQueue { get => m_RenderQueue >= 0 ? m_RenderQueue : m_Shader?.renderQueue ?? 2000; set => m_RenderQueue = value; }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get => (Vector2)GetVector("_MainTex_Offset"); set => SetVector("_MainTex_Offset", value); }

        public void SetTexture(string propertyName, Texture texture) => m_Props[propertyName] = texture;
        public Texture GetTexture(string propertyName) => m_Props.TryGetValue(propertyName, out var v) ? v as Texture : null;
        public void SetColor(string propertyName, Color color) => m_Props[propertyName] = color;
        public Color GetColor(string propertyName) => m_Props.TryGetValue(propertyName, out var v) && v is Color c ? c : Color.white;
        public void SetFloat(string propertyName, float value) => m_Props[propertyName] = value;
        public void SetVector(string propertyName, Vector4 vector) => m_Props[propertyName] = vector;
        public Vector4 GetVector(string propertyName) => m_Props.TryGetValue(propertyName, out var v) && v is Vector4 x ? x : Vector4.zero;
    }

    public class Texture : Object
    {
        internal int m_Width = 64, m_Height = 64;
        internal Texture() { }
        public int width { get => m_Width; set => m_Width = value; }
        public int height { get => m_Height; set => m_Height = value; }
    }

    public class AudioClip : Object
    {
        internal AudioClip() { }
        /// <summary>
        /// Always 0 seconds in this stub, whereas Unity gives the clip's duration in seconds.
        /// </summary>
        public float length => 0f;
    }

    public class Font : Object
    {
        public Font() { }
    }

    public class Mesh : Object
    {
        public Mesh() { }
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
        public Color32[] colors32 { get; set; } = new Color32[0];
        public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; colors32 = new Color32[0]; }
        /// <summary>
        /// Normals become one zero vector per vertex. Unity computes them from the triangles and
        /// vertices.
        /// </summary>
        public void RecalculateNormals() { normals = new Vector3[vertices.Length]; }
        public void MarkDynamic() { }
    }

    public struct Keyframe
    {
        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
    }

    [Serializable]
    public class AnimationCurve
    {
        List<Keyframe> m_Keys = new List<Keyframe>();

        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { m_Keys = (keys ?? new Keyframe[0]).OrderBy(k => k.time).ToList(); }
        public int length => m_Keys.Count;
        public Keyframe this[int index] => m_Keys[index];

        public int AddKey(Keyframe key)
        {
            if (m_Keys.Any(k => k.time == key.time)) return -1;
            int i = m_Keys.FindIndex(k => k.time > key.time);
            if (i < 0) i = m_Keys.Count;
            m_Keys.Insert(i, key);
            return i;
        }

        // A key added by value gets a smooth tangent from its neighbours (flat at the ends).
        public int AddKey(float time, float value)
        {
            int i = AddKey(new Keyframe(time, value));
            if (i > 0 && i < m_Keys.Count - 1)
            {
                var p = m_Keys[i - 1]; var n = m_Keys[i + 1];
                float s = (n.value - p.value) / (n.time - p.time);
                m_Keys[i] = new Keyframe(time, value, s, s);
            }
            return i;
        }

        public float Evaluate(float time)
        {
            if (m_Keys.Count == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            var last = m_Keys[m_Keys.Count - 1];
            if (time >= last.time) return last.value;
            int i = m_Keys.FindIndex(k => k.time > time);
            var a = m_Keys[i - 1]; var b = m_Keys[i];
            float dt = b.time - a.time, s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float s = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, s), new Keyframe(timeEnd, valueEnd, s, 0));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
            => new AnimationCurve(new Keyframe(timeStart, valueStart, 0, 0), new Keyframe(timeEnd, valueEnd, 0, 0));
    }

    public sealed class AnimationEvent
    {
        public string functionName { get; set; } = "";
        public float time { get; set; }
        public string stringParameter { get; set; } = "";
    }

    public sealed class AnimationClip : Object
    {
        internal sealed class Curve { public string Path; public Type Type; public string Property; public AnimationCurve Value; }
        internal List<Curve> m_Curves = new List<Curve>();
        internal List<AnimationEvent> m_Events = new List<AnimationEvent>();

        public AnimationClip() { }
        public float length
        {
            get
            {
                float l = 0f;
                foreach (var c in m_Curves) if (c.Value.length > 0) l = Math.Max(l, c.Value[c.Value.length - 1].time);
                foreach (var e in m_Events) l = Math.Max(l, e.time);
                return l;
            }
        }

        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            m_Curves.RemoveAll(c => c.Path == (relativePath ?? "") && c.Type == type && c.Property == propertyName);
            if (curve != null) m_Curves.Add(new Curve { Path = relativePath ?? "", Type = type, Property = propertyName, Value = curve });
        }
        public void ClearCurves() => m_Curves.Clear();
        public void AddEvent(AnimationEvent evt) { if (evt != null) m_Events.Add(evt); }

        // Writes each curve's value at this time into the animated member ("localPosition.x", "mColor.a"...).
        internal void Apply(GameObject root, float time)
        {
            foreach (var c in m_Curves)
            {
                var t = c.Path.Length == 0 ? root.m_Transform : Engine.FindChildPath(root.m_Transform, c.Path, false);
                if (t is null) continue;
                object target = c.Type == typeof(Transform) || c.Type == null ? t : (object)t.m_GameObject.GetComponent(c.Type);
                if (target == null) continue;
                try { SetMember(target, c.Property, c.Value.Evaluate(time)); }
                catch (Exception e) { Debug.LogWarning("animation curve " + c.Property + ": " + e.Message); }
            }
        }

        static void SetMember(object target, string path, float value)
        {
            var parts = path.Split('.');
            string first = parts[0];
            if (target is Transform && first.StartsWith("m_")) first = char.ToLowerInvariant(first[2]) + first.Substring(3);
            var type = target.GetType();
            System.Reflection.FieldInfo f = null; System.Reflection.PropertyInfo p = null;
            for (var t = type; t != null && f == null && p == null; t = t.BaseType)
            {
                const System.Reflection.BindingFlags bf = System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
                f = t.GetField(first, bf);
                if (f == null) p = t.GetProperty(first, bf);
            }
            if (f == null && (p == null || !p.CanWrite)) return;
            object cur = f != null ? f.GetValue(target) : p.GetValue(target);
            object v;
            if (parts.Length == 1) v = Convert.ChangeType(value, f?.FieldType ?? p.PropertyType);
            else
            {
                object boxed = cur;
                var sub = boxed.GetType();
                var sf = sub.GetField(parts[1]);
                if (sf != null) sf.SetValue(boxed, value); else sub.GetProperty(parts[1])?.SetValue(boxed, value);
                v = boxed;
            }
            if (f != null) f.SetValue(target, v); else p.SetValue(target, v);
        }
    }

    /// <summary>file:// (and Android's jar:file://X!/Y read as X/Y) reads a file; http(s):// is fetched in the background, loopback hosts only.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly string m_Url;
        volatile bool m_Done;
        string m_Error;
        byte[] m_Bytes;
        AssetBundle m_Bundle;

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, byte[] postData)
        {
            m_Url = url ?? "";
            try { Start(postData); }
            catch (Exception e) { Finish(null, e.Message); }
        }

        void Start(byte[] postData)
        {
            string u = m_Url;
            if (u.StartsWith("jar:file://"))
            {
                var rest = u.Substring("jar:file://".Length);
                int bang = rest.IndexOf("!/", StringComparison.Ordinal);
                ReadFile(bang < 0 ? rest : Path.Combine(rest.Substring(0, bang), rest.Substring(bang + 2)));
                return;
            }
            if (u.StartsWith("file://")) { ReadFile(Uri.UnescapeDataString(u.Substring("file://".Length))); return; }
            if (!u.StartsWith("http://") && !u.StartsWith("https://")) { Finish(null, "unsupported URL: " + u); return; }
            var uri = new Uri(u);
            if (!(uri.IsLoopback || uri.Host == "localhost")) { Finish(null, "Couldn't resolve host '" + uri.Host + "'"); return; }
            Task.Run(async () =>
            {
                byte[] body = null; string err = null;
                try
                {
                    using var resp = postData == null ? await s_Http.GetAsync(uri) : await s_Http.PostAsync(uri, new ByteArrayContent(postData));
                    body = await resp.Content.ReadAsByteArrayAsync();
                    if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
                catch (Exception e) { err = e.Message; }
                PlayerLoop.Post(() => Finish(body, err));
            });
        }

        void ReadFile(string path)
        {
            if (File.Exists(path)) Finish(File.ReadAllBytes(path), null);
            else Finish(null, "Couldn't open file " + path);
        }

        void Finish(byte[] body, string error) { m_Bytes = body; m_Error = error; m_Done = true; }

        public bool isDone => m_Done;
        /// <summary>
        /// Jumps from 0 straight to 1 when the request ends. Unity reports values in between while
        /// a download runs.
        /// </summary>
        public float progress => m_Done ? 1f : 0f;
        public string error => m_Done ? m_Error : null;
        public byte[] bytes => !m_Done ? new byte[0] : m_Error != null ? null : m_Bytes ?? new byte[0];
        public string text => m_Done ? Assets_Text.Decode(m_Bytes) : "";
        public AssetBundle assetBundle
        {
            get
            {
                if (!m_Done || m_Error != null) return null;
                string name = m_Url;
                int q = name.IndexOf('?'); if (q >= 0) name = name.Substring(0, q);
                // The downloaded bytes are never read. The bundle is only named after the URL's
                // file name without query or extension: "ui/login.unity3d?v=2" gives "login", the
                // key mainAsset then loads. Unity builds the bundle from the data. The bundle is
                // made on first access and the same one is returned afterwards.
                return m_Bundle ??= new AssetBundle(Path.GetFileNameWithoutExtension(name));
            }
        }
        public void Dispose() { }
    }

    /// <summary>
    /// A stand-in bundle read from a file holds no assets of its own: Load gives the blank placeholder of the asked type named
    /// after the key. A bundle made by CreateFromAssets (stand-in only: the list of assets a real bundle is) holds those assets.
    /// </summary>
    public class AssetBundle : Object
    {
        [NonSerialized] readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();
        [NonSerialized] Object[] m_Assets = new Object[0];

        /// <summary>Stand-in only (not a Unity API): a bundle named so, holding these assets.</summary>
        public static AssetBundle CreateFromAssets(string name, Object[] assets)
            => new AssetBundle(name) { m_Assets = (assets ?? new Object[0]).Where(a => a is not null).ToArray() };

        internal AssetBundle() { }
        internal AssetBundle(string name) { m_Name = name ?? ""; }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            // The binary is ignored, and the bundle has an empty name, so its mainAsset is a
            // placeholder GameObject named "mainAsset". Unity reads the bundle from these bytes.
            var r = new AssetBundleCreateRequest { m_Bundle = new AssetBundle("") };
            Engine.s_CompleteNextFrame.Add(r);
            return r;
        }

        public Object mainAsset => Load(m_Name.Length > 0 ? m_Name : "mainAsset", typeof(GameObject));
        public Object Load(string name, Type type)
        {
            type ??= typeof(Object);
            var held = m_Assets.FirstOrDefault(a => a.m_Name == name && type.IsInstanceOfType(a));
            if (held is not null) return held;
            string key = name + "|" + type.FullName;
            if (m_Loaded.TryGetValue(key, out var o) && !IsDead(o)) return o;
            o = Assets.Placeholder(type, name);
            if (o is not null) m_Loaded[key] = o;
            return o;
        }
        public Object[] LoadAll() => m_Assets.ToArray();
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (var o in m_Loaded.Values) Engine.DestroyImmediate(o);
            m_Loaded.Clear();
            m_Destroyed = true;
        }
    }
}
