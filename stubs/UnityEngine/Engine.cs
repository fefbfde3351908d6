// Part of the Unity stand-in: plays the engine core (lifecycle messages, player loop phases, coroutines, Invoke, destroy, Instantiate, placeholders, LoadLevel).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal enum Wait { NextFrame, Seconds, EndOfFrame, Fixed, Until }
        enum Phase { Fixed, Update, EndOfFrame }

        internal sealed class InvokeEntry { public MonoBehaviour Target; public string Method; public float Time; public float Repeat; }

        static readonly Assembly s_Own = typeof(Object).Assembly;
        const BindingFlags AllInstance = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static int s_AssetDepth;
        internal static GameObject s_NewOwner;
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, float time)> s_DestroyQueue = new List<(Object, float)>();
        internal static readonly ConcurrentQueue<Action> s_Posted = new ConcurrentQueue<Action>();
        internal static readonly List<(string level, AsyncOperation op)> s_PendingAsyncLoads = new List<(string, AsyncOperation)>();
        internal static readonly List<AsyncOperation> s_CompleteNextFrame = new List<AsyncOperation>();
        internal static string s_PendingLevel;
        internal static bool s_InStep, s_QuitRequested, s_QuitDelivered;
        static float s_FixedAccum;
        internal static int s_MainThread;
        internal static bool OnMainThread => s_MainThread == 0 || s_MainThread == Environment.CurrentManagedThreadId;

        internal static void Register(GameObject go) => s_Objects.Add(go);

        // ---------------- reflection helpers ----------------

        static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> s_SerFields = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> s_CopyFields = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<string, Type> s_TypeCache = new Dictionary<string, Type>();
        static int s_TypeCacheAssemblies;

        // Parameterless message method (Awake, Update...) on the runtime type, most derived first, private too.
        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (s_Messages.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && t.Assembly != s_Own && m == null; t = t.BaseType)
                m = t.GetMethod(name, AllInstance, null, Type.EmptyTypes, null);
            return s_Messages[(type, name)] = m;
        }

        // Method by name taking 0 or (if allowed) 1 argument, as SendMessage / StartCoroutine(string) find it.
        internal static MethodInfo FindMethod(Type type, string name, bool withArg, object value = null)
        {
            if (!s_Methods.TryGetValue((type, name), out var found))
            {
                found = Array.Empty<MethodInfo>();
                for (var t = type; t != null && t.Assembly != s_Own && found.Length == 0; t = t.BaseType)
                    found = t.GetMethods(AllInstance).Where(x => x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length <= 1).ToArray();
                s_Methods[(type, name)] = found;
            }
            MethodInfo zero = found.FirstOrDefault(x => x.GetParameters().Length == 0);
            MethodInfo one = withArg ? found.FirstOrDefault(x => x.GetParameters().Length == 1) : null;
            return value != null && one != null ? one : zero ?? one;
        }

        internal static object ArgFor(ParameterInfo p, object value)
        {
            var pt = p.ParameterType;
            if (value == null) return pt.IsValueType ? Activator.CreateInstance(pt) : null;
            if (pt.IsInstanceOfType(value)) return value;
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(pt) && !pt.IsEnum) return Convert.ChangeType(value, pt, System.Globalization.CultureInfo.InvariantCulture);
            throw new ArgumentException("argument of type " + value.GetType().Name + " does not fit parameter " + p.Name + " of type " + pt.Name);
        }

        internal static object Call(Object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, target); }
            catch (Exception e) { Debug.LogException(e, target); }
            return null;
        }

        static object CallMessage(MonoBehaviour mb, string name)
        {
            var m = FindMessage(mb.GetType(), name);
            return m == null ? null : Call(mb, m, null);
        }

        internal static Type ResolveType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            var asms = AppDomain.CurrentDomain.GetAssemblies();
            if (asms.Length != s_TypeCacheAssemblies) { s_TypeCache.Clear(); s_TypeCacheAssemblies = asms.Length; }
            if (s_TypeCache.TryGetValue(name, out var hit)) return hit;
            Type found = null;
            foreach (var asm in asms)
            {
                if (asm != s_Own && !asm.GetReferencedAssemblies().Any(r => r.Name == s_Own.GetName().Name)) continue;
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                found = types.FirstOrDefault(t => t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t));
                if (found != null) break;
            }
            return s_TypeCache[name] = found;
        }

        // Public or [SerializeField] instance fields declared outside this assembly (what Unity serializes).
        static FieldInfo[] SerializedFields(Type type)
        {
            if (s_SerFields.TryGetValue(type, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t.Assembly != s_Own; t = t.BaseType)
                foreach (var f in t.GetFields(AllInstance))
                    if (!f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        list.Add(f);
            return s_SerFields[type] = list.ToArray();
        }

        // Fields an Instantiate copies: the serialized ones above, plus every non-[NonSerialized] field of the stand-in's own types.
        static FieldInfo[] CopyFields(Type type)
        {
            if (s_CopyFields.TryGetValue(type, out var fs)) return fs;
            var list = new List<FieldInfo>(SerializedFields(type));
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
                if (t.Assembly == s_Own)
                    foreach (var f in t.GetFields(AllInstance))
                        if (!f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)) list.Add(f);
            return s_CopyFields[type] = list.ToArray();
        }

        // ---------------- components and activation ----------------

        static Type Concrete(Type t)
        {
            if (!t.IsAbstract) return t;
            // Unity refuses an abstract component type and returns null. Here Collider becomes
            // BoxCollider and Renderer becomes MeshRenderer, and only other abstract types are
            // refused.
            if (t == typeof(Collider)) return typeof(BoxCollider);
            if (t == typeof(Renderer)) return typeof(MeshRenderer);
            return null;
        }

        static Component Create(GameObject go, Type type)
        {
            var prev = s_NewOwner;
            s_NewOwner = go;
            try { var c = (Component)Activator.CreateInstance(type, true); c.m_GameObject = go; return c; }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, go); return null; }
            catch (Exception e) { Debug.LogException(e, go); return null; }
            finally { s_NewOwner = prev; }
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (IsDeadObj(go)) { Debug.LogError("AddComponent on a destroyed GameObject"); return null; }
            if (type == null || !typeof(Component).IsAssignableFrom(type)) { Debug.LogError("AddComponent asking for invalid type " + type); return null; }
            if (type == typeof(Transform)) return go.m_Transform;
            var concrete = Concrete(type);
            if (concrete == null) { Debug.LogError("Cannot add component of abstract type " + type.Name); return null; }
            foreach (RequireComponent rc in concrete.GetCustomAttributes(typeof(RequireComponent), true))
                if (rc.m_Type0 != null && go.GetComponent(rc.m_Type0) is null) AddComponent(go, rc.m_Type0);
            var c = Create(go, concrete);
            if (c is null) return null;
            go.m_Components.Add(c);
            if (go.m_Placeholder) FillPlaceholderFields(c);
            if (c is MonoBehaviour mb && go.IsLive) Wake(mb);
            return c;
        }

        static bool IsDeadObj(Object o) => Object.IsDead(o) || o.m_Dying;

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_Awoken) { mb.m_Awoken = true; CallMessage(mb, "Awake"); }
            if (mb.m_Enabled && !mb.m_EnableCalled && !IsDeadObj(mb) && mb.m_GameObject.IsLive)
            {
                mb.m_EnableCalled = true;
                CallMessage(mb, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_EnableCalled) return;
            mb.m_EnableCalled = false;
            CallMessage(mb, "OnDisable");
        }

        internal static void LiveChanged(GameObject go, bool was)
        {
            bool now = go.IsLive;
            if (!was && now) Activate(go);
            else if (was && !now) Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                if (!go.IsLive) return;
                if (c is MonoBehaviour mb && !IsDeadObj(mb)) Wake(mb);
            }
            foreach (var t in go.m_Transform.m_Children.ToArray())
                if (go.IsLive && t.m_GameObject.IsLive) Activate(t.m_GameObject);
        }

        static void Deactivate(GameObject go)
        {
            if (go.IsLive) return;
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb) { StopCoroutines(mb, _ => true); Disable(mb); }
            foreach (var t in go.m_Transform.m_Children.ToArray()) Deactivate(t.m_GameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is not MonoBehaviour mb || IsDeadObj(mb) || mb.m_GameObject is null || !mb.m_GameObject.IsLive) return;
            if (mb.m_Enabled) Wake(mb); else Disable(mb);
        }

        // ---------------- placeholders ----------------

        static readonly HashSet<Type> s_Filling = new HashSet<Type>();

        internal static GameObject NewObject(string name, bool inScene)
        {
            int saved = s_AssetDepth;
            s_AssetDepth = inScene ? 0 : 1;
            try { return new GameObject(name); } finally { s_AssetDepth = saved; }
        }

        static GameObject NewChild(GameObject parent, string name)
        {
            var go = NewObject(name, parent.m_InScene);
            go.m_Placeholder = parent.m_Placeholder;
            go.m_Layer = parent.m_Layer;
            go.m_Transform.m_Parent = parent.m_Transform;
            parent.m_Transform.m_Children.Add(go.m_Transform);
            return go;
        }

        internal static Transform FindChildPath(Transform from, string path, bool invent)
        {
            var cur = from;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in cur.m_Children) if (c.m_GameObject.m_Name == part) { next = c; break; }
                if (next is null)
                {
                    if (!invent) return null;
                    next = NewChild(cur.m_GameObject, part).m_Transform;
                }
                cur = next;
            }
            return cur;
        }

        // A component added on a placeholder tree gets its null Component/GameObject fields filled with blank children named after the field
        // (an existing child of that name is used); null arrays and lists become empty ones.
        static void FillPlaceholderFields(Component c)
        {
            var type = c.GetType();
            if (!s_Filling.Add(type)) return;
            try
            {
                foreach (var f in SerializedFields(type))
                {
                    var ft = f.FieldType;
                    if (ft.IsArray && ft.GetArrayRank() == 1 || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        if (f.GetValue(c) == null) f.SetValue(c, ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : Activator.CreateInstance(ft));
                        continue;
                    }
                    if (ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft)) continue;
                    if (!Object.IsDead(f.GetValue(c) as Object)) continue;
                    Type ct = ft == typeof(GameObject) || ft == typeof(Component) ? typeof(Transform) : Concrete(ft);
                    if (ct == null || ct == typeof(MonoBehaviour) || ct == typeof(Behaviour) || s_Filling.Contains(ct)) continue;
                    // a component the object itself carries is the one the field refers to
                    var own = ft == typeof(GameObject) || ft == typeof(Component) ? null : c.m_GameObject.GetComponent(ft);
                    if (own is not null) { f.SetValue(c, own); continue; }
                    var child = FindChildPath(c.m_GameObject.m_Transform, f.Name, true).m_GameObject;
                    object v = ft == typeof(GameObject) ? child : (object)(child.GetComponent(ct) ?? AddComponent(child, ct));
                    if (v != null) f.SetValue(c, v);
                }
            }
            finally { s_Filling.Remove(type); }
        }

        internal static GameObject CreatePlaceholder(string name, IEnumerable<Type> types)
        {
            var go = NewObject(name, true);
            go.m_ActiveSelf = false;
            foreach (var t in types) AddComponent(go, t);
            go.m_Placeholder = true;
            foreach (var c in go.m_Components.ToArray()) FillPlaceholderFields(c);
            go.SetActive(true);
            return go;
        }

        // ---------------- destroy ----------------

        internal static void Destroy(Object obj, float t)
        {
            if (Object.IsDead(obj)) return;
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
            s_DestroyQueue.Add((obj, Time.s_Time + Math.Max(0f, t)));
        }

        static void ProcessDestroyQueue()
        {
            for (int round = 0; round < 8; round++)
            {
                float now = Time.s_Time + 1e-5f;
                var due = s_DestroyQueue.Where(e => e.time <= now).Select(e => e.obj).ToList();
                if (due.Count == 0) return;
                s_DestroyQueue.RemoveAll(e => e.time <= now);
                foreach (var o in due) DestroyImmediate(o);
            }
        }

        internal static void DestroyImmediate(Object obj)
        {
            if (IsDeadObj(obj)) return;
            switch (obj)
            {
                case GameObject go: DestroyGameObject(go); break;
                case Transform _: Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); break;
                case Component c: DestroyComponent(c); break;
                default: obj.m_Destroyed = true; break;
            }
        }

        static void DestroyGameObject(GameObject go)
        {
            var all = new List<GameObject>();
            void Walk(GameObject g) { all.Add(g); g.m_Dying = true; foreach (var c in g.m_Transform.m_Children.ToArray()) Walk(c.m_GameObject); }
            Walk(go);
            foreach (var g in all)
                foreach (var c in g.m_Components.ToArray())
                    if (c is MonoBehaviour mb) { StopCoroutines(mb, _ => true); Disable(mb); }
            foreach (var g in all)
                foreach (var c in g.m_Components.ToArray())
                    if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Dying) { mb.m_Dying = true; CallMessage(mb, "OnDestroy"); }
            foreach (var g in all)
            {
                foreach (var c in g.m_Components) { c.m_Destroyed = true; if (c is MonoBehaviour mb) StopCoroutines(mb, _ => true); }
                s_Invokes.RemoveAll(i => ReferenceEquals(i.Target.m_GameObject, g));
                g.m_Destroyed = true;
                s_Objects.Remove(g);
            }
            go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
            go.m_Transform.m_Parent = null;
        }

        static void DestroyComponent(Component c)
        {
            c.m_Dying = true;
            if (c is MonoBehaviour mb)
            {
                Disable(mb);
                StopCoroutines(mb, _ => true);
                if (mb.m_Awoken) CallMessage(mb, "OnDestroy");
                s_Invokes.RemoveAll(i => ReferenceEquals(i.Target, mb));
            }
            c.m_GameObject?.m_Components.Remove(c);
            c.m_Destroyed = true;
        }

        // ---------------- instantiate ----------------

        internal static Object Instantiate(Object original, Transform unused)
        {
            // The Transform argument is never read, so the clone is always a root at the source's
            // world position and rotation. Unity's Instantiate with a parent places the clone
            // under that parent.
            if (Object.IsDead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var srcGo = original as GameObject ?? (original as Component)?.m_GameObject;
            if (srcGo is null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyInto(original, copy, map);
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            var pairs = new List<(Component, Component)>();
            var order = new List<GameObject>();
            GameObject root;
            s_AssetDepth++;
            try { root = CloneTree(srcGo, map, pairs, order); } finally { s_AssetDepth--; }
            foreach (var (s, d) in pairs) CopyInto(s, d, map);
            root.m_Name = srcGo.m_Name + "(Clone)";
            root.m_Transform.m_LocalPosition = srcGo.m_Transform.position;
            root.m_Transform.m_LocalRotation = srcGo.m_Transform.rotation;
            foreach (var g in order) { g.m_InScene = true; Register(g); }
            if (root.IsLive) Activate(root);
            return original is Component ? (Object)map[original] : root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs, List<GameObject> order)
        {
            var go = new GameObject(src.m_Name)
            {
                m_ActiveSelf = src.m_ActiveSelf, m_Tag = src.m_Tag, m_Layer = src.m_Layer, m_IsStatic = src.m_IsStatic,
                m_Placeholder = src.m_Placeholder, m_HideFlags = src.m_HideFlags
            };
            map[src] = go;
            map[src.m_Transform] = go.m_Transform;
            order.Add(go);
            var t = go.m_Transform;
            t.m_LocalPosition = src.m_Transform.m_LocalPosition;
            t.m_LocalRotation = src.m_Transform.m_LocalRotation;
            t.m_LocalScale = src.m_Transform.m_LocalScale;
            foreach (var c in src.m_Components)
            {
                if (c is Transform) continue;
                var d = Create(go, c.GetType());
                if (d is null) continue;
                go.m_Components.Add(d);
                map[c] = d;
                pairs.Add((c, d));
            }
            foreach (var ch in src.m_Transform.m_Children)
            {
                var cg = CloneTree(ch.m_GameObject, map, pairs, order);
                cg.m_Transform.m_Parent = t;
                t.m_Children.Add(cg.m_Transform);
            }
            return go;
        }

        static void CopyInto(Object src, Object dst, Dictionary<object, object> map)
        {
            foreach (var f in CopyFields(src.GetType()))
                if (CopyValue(f.GetValue(src), map, out var v)) f.SetValue(dst, v);
        }

        // Shallow copy with references into the cloned tree remapped; arrays and List<T> get a fresh container.
        // Types Unity does not serialize (delegates, dictionaries, non-[Serializable] classes) keep the clone's own value;
        // a [Serializable] class is copied field by field.
        static bool CopyValue(object v, Dictionary<object, object> map, out object result)
        {
            result = v;
            if (v is null || v is string) return true;
            if (v is Object o) { if (map.TryGetValue(o, out var m)) result = m; return true; }
            var t = v.GetType();
            if (t.IsValueType) return true;
            if (v is Array a && t.GetArrayRank() == 1)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, out var e) ? e : a.GetValue(i), i);
                result = na;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) nl.Add(CopyValue(e, map, out var x) ? x : e);
                result = nl;
                return true;
            }
            if (v is Delegate) return false;
            if ((t.Attributes & TypeAttributes.Serializable) == 0 || t.Assembly == typeof(object).Assembly || (t.Namespace ?? "").StartsWith("System")) return false;
            // a serializable class is copied by value, as Unity does, with its references remapped
            if (map.TryGetValue(v, out var done)) { result = done; return true; }
            var copy = Activator.CreateInstance(t, true);
            map[v] = copy;
            foreach (var f in CopyFields(t))
                if (CopyValue(f.GetValue(v), map, out var fv)) f.SetValue(copy, fv);
            result = copy;
            return true;
        }

        // ---------------- lookups ----------------

        internal static Object[] FindObjects(Type type, bool firstOnly)
        {
            var list = new List<Object>();
            foreach (var go in s_Objects)
            {
                if (!go.IsLive) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                else foreach (var c in go.m_Components) if (type.IsInstanceOfType(c)) list.Add(c);
                if (firstOnly && list.Count > 0) break;
            }
            return list.ToArray();
        }

        internal static GameObject FindByPath(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            var parts = name.Split('/').Where(p => p.Length > 0).ToArray();
            if (parts.Length == 0) return null;
            bool rooted = name.StartsWith("/");
            foreach (var go in s_Objects)
            {
                if (!go.IsLive || go.m_Name != parts[parts.Length - 1]) continue;
                var t = go.m_Transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.m_Parent; ok = t is not null && t.m_GameObject.m_Name == parts[i]; }
                if (ok && rooted && t.m_Parent is not null) ok = false;
                if (ok) return go;
            }
            return null;
        }

        // ---------------- messages ----------------

        internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options) => SendMessageTo(new[] { go }, name, value, options);

        internal static void SendMessageTo(IEnumerable<GameObject> gos, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var go in gos)
            {
                if (!go.IsLive) continue;
                foreach (var c in go.m_Components.ToArray())
                {
                    if (c is not MonoBehaviour mb || IsDeadObj(mb)) continue;
                    var m = FindMethod(mb.GetType(), name, true, value);
                    if (m == null) continue;
                    received = true;
                    var ps = m.GetParameters();
                    object[] args;
                    try { args = ps.Length == 0 ? null : new[] { ArgFor(ps[0], value) }; }
                    catch (Exception e) { Debug.LogError("SendMessage " + name + ": " + e.Message); continue; }
                    Call(mb, m, args);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---------------- coroutines and invoke ----------------

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (IsDeadObj(mb) || mb.m_GameObject is null || !mb.m_GameObject.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = mb, m_Method = method };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (var co in s_Coroutines) if (ReferenceEquals(co.m_Owner, mb) && which(co)) co.m_Done = true;
        }

        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                var top = co.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e, co.m_Owner); co.m_Done = true; return; }
                if (co.m_Done) return;
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) { co.m_Done = true; return; }
                    continue;
                }
                var y = top.Current;
                co.m_WaitFrame = Time.s_FrameCount;
                co.m_WaitObj = null;
                switch (y)
                {
                    case IEnumerator ie: co.m_Stack.Push(ie); continue;
                    case WaitForSeconds w: co.m_Wait = Wait.Seconds; co.m_ResumeAt = Time.s_Time + w.m_Seconds; break;
                    case WaitForEndOfFrame _: co.m_Wait = Wait.EndOfFrame; break;
                    case WaitForFixedUpdate _: co.m_Wait = Wait.Fixed; break;
                    case WWW _:
                    case AsyncOperation _:
                    case Coroutine _: co.m_Wait = Wait.Until; co.m_WaitObj = y; break;
                    default: co.m_Wait = Wait.NextFrame; break;
                }
                return;
            }
        }

        static bool Ready(Coroutine co, Phase phase)
        {
            if (co.m_Done) return false;
            if (IsDeadObj(co.m_Owner) || !co.m_Owner.m_GameObject.IsLive) { co.m_Done = true; return false; }
            switch (co.m_Wait)
            {
                case Wait.EndOfFrame: return phase == Phase.EndOfFrame;
                case Wait.Fixed: return phase == Phase.Fixed;
            }
            if (phase != Phase.Update || co.m_WaitFrame >= Time.s_FrameCount) return false;
            switch (co.m_Wait)
            {
                case Wait.Seconds: return Time.s_Time + 1e-4f >= co.m_ResumeAt;
                case Wait.Until:
                    return co.m_WaitObj switch
                    {
                        WWW w => w.isDone,
                        AsyncOperation a => a.isDone,
                        Coroutine c => c.m_Done,
                        _ => true
                    };
                default: return true;
            }
        }

        static void ResumeCoroutines(Phase phase)
        {
            foreach (var co in s_Coroutines.ToArray())
                if (Ready(co, phase)) Advance(co);
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
            => s_Invokes.Add(new InvokeEntry { Target = mb, Method = method, Time = Time.s_Time + time, Repeat = repeat });

        static void RunInvokes()
        {
            float now = Time.s_Time + 1e-4f;
            foreach (var i in s_Invokes.Where(i => i.Time <= now).OrderBy(i => i.Time).ToList())
            {
                if (!s_Invokes.Contains(i)) continue;
                if (IsDeadObj(i.Target)) { s_Invokes.Remove(i); continue; }
                if (i.Repeat > 0) i.Time = Math.Max(i.Time + i.Repeat, Time.s_Time); else s_Invokes.Remove(i);
                var m = FindMessage(i.Target.GetType(), i.Method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.Target.GetType().Name + "." + i.Method + " couldn't be called.");
                else Call(i.Target, m, null);
            }
        }

        // ---------------- the frame ----------------

        static List<MonoBehaviour> LiveBehaviours(bool started, string message)
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in s_Objects.ToArray())
            {
                if (!go.IsLive) continue;
                foreach (var c in go.m_Components)
                    if (c is MonoBehaviour mb && mb.m_Enabled && mb.m_Awoken && mb.m_Started == started && (message == null || FindMessage(mb.GetType(), message) != null))
                        list.Add(mb);
            }
            return list;
        }

        static bool StillRunning(MonoBehaviour mb) => !IsDeadObj(mb) && mb.m_Enabled && mb.m_GameObject.IsLive;

        static void CallAll(string message)
        {
            foreach (var mb in LiveBehaviours(true, message))
                if (StillRunning(mb)) CallMessage(mb, message);
        }

        static void RunStarts()
        {
            foreach (var mb in LiveBehaviours(false, null))
            {
                if (!StillRunning(mb) || mb.m_Started) continue;
                mb.m_Started = true;
                if (CallMessage(mb, "Start") is IEnumerator e) StartCoroutine(mb, e, "Start");
            }
        }

        internal static void Step(float dt)
        {
            if (s_InStep) throw new InvalidOperationException("PlayerLoop.Step called from inside a frame");
            s_InStep = true;
            s_MainThread = Environment.CurrentManagedThreadId;
            try
            {
                Time.s_DeltaTime = dt * Time.s_TimeScale;
                Time.s_Time += Time.s_DeltaTime;
                Time.s_UnscaledTime += dt;
                Time.s_FrameCount++;
                while (s_Posted.TryDequeue(out var a))
                {
                    try { a(); } catch (Exception e) { Debug.LogException(e); }
                }
                Input.NextFrame();
                foreach (var op in s_CompleteNextFrame.ToArray()) op.m_Done = true;
                s_CompleteNextFrame.Clear();
                foreach (var (level, op) in s_PendingAsyncLoads.ToArray())
                {
                    s_PendingAsyncLoads.RemoveAt(0);
                    DoLoadLevel(level);
                    op.m_Done = true;
                }

                float fdt = Time.fixedDeltaTime;
                s_FixedAccum += Time.s_DeltaTime;
                // At most ten FixedUpdate steps run per frame, and any owed time over one step is
                // then dropped. Unity has no such count; it bounds a frame's time by
                // Time.maximumDeltaTime instead.
                for (int n = 0; fdt > 0 && s_FixedAccum + 1e-6f >= fdt && n < 10; n++)
                {
                    s_FixedAccum -= fdt;
                    CallAll("FixedUpdate");
                    ResumeCoroutines(Phase.Fixed);
                }
                if (s_FixedAccum > fdt) s_FixedAccum = 0;

                RunStarts();
                CallAll("Update");
                ResumeCoroutines(Phase.Update);
                RunInvokes();
                foreach (var go in s_Objects.ToArray())
                    if (go.IsLive)
                        foreach (var c in go.m_Components.ToArray())
                            if (c is Animation an && an.m_Enabled && !an.m_Destroyed) an.Tick(Time.s_DeltaTime);
                            else if (c is Animator ar && ar.m_Enabled && !ar.m_Destroyed) ar.Tick(Time.s_DeltaTime);
                CallAll("LateUpdate");
                GUI.BeginPass();
                // OnGUI is called once a frame here. Unity calls it at least twice (layout and
                // repaint), plus once for each input event.
                CallAll("OnGUI");
                if (s_PendingLevel != null) { var l = s_PendingLevel; s_PendingLevel = null; DoLoadLevel(l); }
                ProcessDestroyQueue();
                ResumeCoroutines(Phase.EndOfFrame);
                ProcessDestroyQueue();
                if (s_QuitRequested && !s_QuitDelivered) DeliverQuit();
                s_Coroutines.RemoveAll(c => c.m_Done);
            }
            finally { s_InStep = false; }
        }

        internal static void DeliverQuit()
        {
            s_QuitDelivered = true;
            foreach (var go in s_Objects.ToArray())
                if (go.IsLive)
                    foreach (var c in go.m_Components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_Awoken && !IsDeadObj(mb)) CallMessage(mb, "OnApplicationQuit");
        }

        internal static void LoadLevel(string name)
        {
            if (s_InStep) s_PendingLevel = name; else DoLoadLevel(name);
        }

        static void DoLoadLevel(string name)
        {
            foreach (var go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || go.m_Transform.m_Parent is not null) continue;
                if (go.m_DontDestroy || (go.m_HideFlags & HideFlags.DontSave) != 0) continue;
                foreach (var t in go.m_Transform.GetComponentsInChildren<Transform>(true))
                    if (t.m_GameObject.m_DontDestroy && !ReferenceEquals(t, go.m_Transform)) t.SetParent(null, true);
                DestroyImmediate(go);
            }
            Application.s_LoadedLevelName = name;
            var builder = PlayerLoop.SceneBuilder;
            if (builder != null)
            {
                try { builder(name); } catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal static void Reset()
        {
            while (s_Posted.TryDequeue(out _)) { }
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_PendingAsyncLoads.Clear();
            s_CompleteNextFrame.Clear();
            s_PendingLevel = null;
            foreach (var go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent is null) DestroyImmediate(go);
            s_Objects.Clear();
            s_DestroyQueue.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_QuitRequested = s_QuitDelivered = false;
            s_FixedAccum = 0;
            s_AssetDepth = 0;
            s_NewOwner = null;
            s_Filling.Clear();
            Time.ResetClock();
            Input.Reset();
            Screen.Reset();
            Application.ResetState();
            Resources.ClearCache();
            PlayerPrefs.Reload();
        }
    }
}
