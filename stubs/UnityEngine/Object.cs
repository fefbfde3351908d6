// Part of the Unity stand-in: plays UnityEngine.Object, GameObject, Component, Behaviour and Transform (the object model).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextID;
        [NonSerialized] internal bool m_Destroyed, m_Dying;
        [NonSerialized] internal string m_Name = "";
        [NonSerialized] readonly int m_InstanceID = Interlocked.Increment(ref s_NextID);
        [NonSerialized] internal HideFlags m_HideFlags;

        public string name
        {
            get => this is Component c && c.m_GameObject is not null ? c.m_GameObject.m_Name : m_Name;
            set { if (this is Component c && c.m_GameObject is not null) c.m_GameObject.m_Name = value; else m_Name = value; }
        }

        public HideFlags hideFlags { get => m_HideFlags; set => m_HideFlags = value; }
        public override int GetHashCode() => m_InstanceID;
        public override bool Equals(object other) => other is Object o ? this == o : other is null && this == null;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        internal static bool IsDead(Object o) => o is null || o.m_Destroyed;
        public static bool operator ==(Object x, Object y)
        {
            bool xd = IsDead(x), yd = IsDead(y);
            return xd || yd ? xd && yd : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !IsDead(exists);

        public static Object Instantiate(Object original) => Engine.Instantiate(original, null);

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
        public static void DestroyImmediate(Object obj) => Engine.DestroyImmediate(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // This flags any object, including a child, while Unity honours DontDestroyOnLoad only
            // for root GameObjects (or components on them) and warns otherwise.
            if (go is not null) go.m_DontDestroy = true;
        }

        public static Object FindObjectOfType(Type type) { var a = Engine.FindObjects(type, true); return a.Length > 0 ? a[0] : null; }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object[] FindObjectsOfType(Type type) => Engine.FindObjects(type, false);
        public static T[] FindObjectsOfType<T>() where T : Object => Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal Transform m_Transform;
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal bool m_ActiveSelf = true, m_InScene, m_Placeholder, m_DontDestroy, m_IsStatic;
        [NonSerialized] internal string m_Tag = "Untagged";
        [NonSerialized] internal int m_Layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, params Type[] components)
        {
            m_Name = name ?? "";
            m_Transform = new Transform { m_GameObject = this };
            m_Components.Add(m_Transform);
            m_InScene = Engine.s_AssetDepth == 0;
            if (m_InScene) Engine.Register(this);
            if (components != null) foreach (var t in components) AddComponent(t);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public int layer { get => m_Layer; set => m_Layer = value; }
        public bool isStatic { get => m_IsStatic; set => m_IsStatic = value; }
        /// <summary>
        /// Any string is accepted here, and null becomes "Untagged". Unity throws when the tag is
        /// not defined in its tag list.
        /// </summary>
        public string tag { get => m_Tag; set => m_Tag = value ?? "Untagged"; }
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy
        {
            get { for (var t = m_Transform; t is not null; t = t.m_Parent) if (!t.m_GameObject.m_ActiveSelf) return false; return true; }
        }
        internal bool IsLive => m_InScene && !m_Destroyed && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (m_Destroyed || m_ActiveSelf == value) return;
            bool was = IsLive;
            m_ActiveSelf = value;
            Engine.LiveChanged(this, was);
        }

        // ---- components ----
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (var c in m_Components) { var t = c.GetType(); if (t.Name == type || t.FullName == type) return c; }
            var rt = Engine.ResolveType(type);
            return rt != null ? GetComponent(rt) : null;
        }

        public T[] GetComponents<T>() => Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c);
        public Component[] GetComponents(Type type) => m_Components.FindAll(c => type.IsInstanceOfType(c)).ToArray();

        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));
        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy) return null;
            var c = GetComponent(type);
            if (c is not null) return c;
            foreach (var ch in m_Transform.m_Children)
            {
                c = ch.m_GameObject.GetComponentInChildren(type);
                if (c is not null) return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            if (includeInactive || activeInHierarchy) Collect(this, type, includeInactive, list);
            return list.ToArray();
        }
        static void Collect(GameObject go, Type type, bool includeInactive, List<Component> list)
        {
            foreach (var c in go.m_Components) if (type.IsInstanceOfType(c)) list.Add(c);
            foreach (var ch in go.m_Transform.m_Children)
                if (includeInactive || ch.m_GameObject.m_ActiveSelf) Collect(ch.m_GameObject, type, includeInactive, list);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType) => Engine.AddComponent(this, componentType);
        public Component AddComponent(string className)
        {
            var t = Engine.ResolveType(className);
            if (t == null) { Debug.LogError("AddComponent: no component class named '" + className + "'"); return null; }
            return AddComponent(t);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options) => Engine.SendMessage(this, methodName, value, options);
        public void SendMessageUpwards(string methodName) => SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            var list = new List<GameObject>();
            for (var t = m_Transform; t is not null; t = t.m_Parent) list.Add(t.m_GameObject);
            Engine.SendMessageTo(list, methodName, value, options);
        }

        public Collider collider => GetComponent<Collider>();

        // ---- lookups ----
        public static GameObject Find(string name) => Engine.FindByPath(name);
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // This returns the first live object in Engine.s_Objects order. A tag that is not
            // defined gives null in this stub, unlike Unity, which throws.
            foreach (var go in Engine.s_Objects) if (go.m_Tag == tag && go.IsLive) return go;
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public Component() { m_GameObject = Engine.s_NewOwner; }

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.m_Transform;
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);

        public void SendMessageUpwards(string methodName) => m_GameObject.SendMessageUpwards(methodName);

        public Animation animation => GetComponent<Animation>();
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; Engine.EnabledChanged(this); }
        }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition = Vector3.zero, m_LocalScale = Vector3.one;
        internal Quaternion m_LocalRotation = Quaternion.identity;

        internal Transform() { }

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                var m = Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale);
                return m_Parent is null ? m : m_Parent.localToWorldMatrix * m;
            }
        }
        public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

        public Vector3 position
        {
            get => m_Parent is null ? m_LocalPosition : m_Parent.localToWorldMatrix.MultiplyPoint3x4(m_LocalPosition);
            set => localPosition = m_Parent is null ? value : m_Parent.worldToLocalMatrix.MultiplyPoint3x4(value);
        }
        public Quaternion rotation
        {
            get => m_Parent is null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => localRotation = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }
        public Vector3 lossyScale => m_Parent is null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

        public Transform parent { get => m_Parent; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.m_Parent is not null) t = t.m_Parent; return t; } }
        public int childCount => m_Children.Count;
        /// <summary>
        /// An index out of range throws the List's ArgumentOutOfRangeException here, while Unity
        /// throws its own exception reporting that the transform child is out of bounds.
        /// </summary>
        public Transform GetChild(int index) => m_Children[index];
        public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();
        public bool IsChildOf(Transform parent) { for (var t = this; t is not null; t = t.m_Parent) if (ReferenceEquals(t, parent)) return true; return false; }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (IsDead(newParent)) newParent = null;
            if (ReferenceEquals(newParent, m_Parent) || m_Destroyed) return;
            if (newParent is not null && newParent.IsChildOf(this)) { Debug.LogError("SetParent: a transform cannot become a child of itself or its own descendant"); return; }
            if (newParent is not null && newParent.m_GameObject.m_InScene != m_GameObject.m_InScene)
            {
                Debug.LogError("Setting the parent of a transform which resides in a prefab is disabled to prevent data corruption.");
                return;
            }
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            bool was = m_GameObject.IsLive;
            m_Parent?.m_Children.Remove(this);
            m_Parent = newParent;
            newParent?.m_Children.Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                var ps = newParent is null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3(ps.x != 0 ? ws.x / ps.x : ws.x, ps.y != 0 ? ws.y / ps.y : ws.y, ps.z != 0 ? ws.z / ps.z : ws.z);
            }
            Engine.LiveChanged(m_GameObject, was);
        }

        public void DetachChildren() { foreach (var c in m_Children.ToArray()) c.SetParent(null, true); }

        // Finds by "a/b/c" among the children (inactive ones too). On a placeholder tree a missing child is made blank.
        public Transform Find(string name)
        {
            var t = Engine.FindChildPath(this, name, false);
            if (t is null && m_GameObject.m_Placeholder) t = Engine.FindChildPath(this, name, true);
            return t;
        }
        public Transform FindChild(string name) => Find(name);

        public Vector3 TransformPoint(Vector3 p) => localToWorldMatrix.MultiplyPoint3x4(p);
        public Vector3 InverseTransformPoint(Vector3 p) => worldToLocalMatrix.MultiplyPoint3x4(p);
        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : TransformDirection(translation);

        public void Rotate(Vector3 eulerAngles, Space relativeTo)
        {
            var q = Quaternion.Euler(eulerAngles);
            if (relativeTo == Space.Self) localRotation = m_LocalRotation * q;
            else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
        public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }

        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
        }
    }
}
