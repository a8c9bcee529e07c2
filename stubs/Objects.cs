// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform, SerializeField, Coroutine). The frame loop that drives them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

    public class Object
    {
        [NonSerialized] internal bool m_destroyed;
        [NonSerialized] string m_name = "";
        public virtual string name { get => m_name; set => m_name = value; }

        // Unity's "fake null": a destroyed object compares equal to null
        static bool Dead(Object o) => ReferenceEquals(o, null) || o.m_destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && m_destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>
        /// Destruction is immediate here, including OnDestroy and the removal from the GameObject.
        /// Unity defers Destroy until after the current Update loop.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (Dead(o)) return;
            if (o is GameObject g) g.DestroyTree(true);
            else if (o is Component c && !(c is Transform)) { c.gameObject.m_components.Remove(c); c.Kill(); }
            else o.m_destroyed = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays = false) where T : Object => (T)Clone(original, parent, worldPositionStays, null);
        /// <summary>
        /// The rotation argument is ignored because Quaternion holds no data in this stub.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, true, position);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, true, position);

        static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position)
        {
            GameObject src = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Host.s_buildDepth++;
            GameObject root;
            try
            {
                root = CloneTree(src, map);
                foreach (var kv in map)
                    if (kv.Key is Component a) CopyFields(a, (Component)kv.Value, map);
                root.name = src.name + "(Clone)";
                if (parent != null) root.transform.SetParent(parent, worldStays);
                if (position.HasValue) root.transform.position = position.Value;
            }
            finally { Host.s_buildDepth--; }
            Host.WakeTree(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name) { m_active = src.m_active };
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (var c in src.m_components)
                if (!(c is Transform)) map[c] = g.AddComponent(c.GetType());
            foreach (var ch in src.transform.m_children)
                CloneTree(ch.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        // Copies what Unity would serialize: public / [SerializeField] fields of game types, all state of stand-in types.
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    #pragma warning disable SYSLIB0050
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
#pragma warning restore SYSLIB0050
                    bool stub = t.Assembly == typeof(Object).Assembly;
                    if (!stub && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    object v = f.GetValue(from);
                    if (!stub && v is IList list && (v is Array || v.GetType().IsGenericType))
                    {
                        IList copy = v is Array arr ? (IList)arr.Clone() : (IList)Activator.CreateInstance(v.GetType());
                        for (int i = 0; i < list.Count; i++)
                            if (v is Array) copy[i] = Remap(list[i], map); else copy.Add(Remap(list[i], map));
                        v = copy;
                    }
                    f.SetValue(to, Remap(v, map));
                }
        }
        static object Remap(object v, Dictionary<object, object> map) => v != null && map.TryGetValue(v, out var c) ? c : v;
    }

    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_components = new List<Component>();
        [NonSerialized] internal bool m_active = true;
        [NonSerialized] internal SceneData m_scene;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_scene = Host.s_buildScene ?? SceneManager.s_active;
            // Every GameObject gets a RectTransform here, where Unity creates a plain Transform
            // unless a RectTransform is needed.
            transform = new RectTransform();
            transform.Attach(this);
            Host.s_objects.Add(this);
            foreach (var t in components) AddComponent(t);
        }

        public GameObject gameObject => this;
        public bool activeSelf => m_active;
        public bool activeInHierarchy => !m_destroyed && m_active && (transform.m_parent == null || transform.m_parent.gameObject.activeInHierarchy);
        internal SceneData scene => transform.root.gameObject.m_scene;

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            m_active = value;
            if (value) Host.WakeTree(this);
        }

        public T GetComponent<T>()
        {
            foreach (var c in m_components) if (c is T t) return t;
            return default;
        }
        public Component GetComponent(Type type) => m_components.Find(type.IsInstanceOfType);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(this, l, includeInactive);
            return l.ToArray();
        }
        static void Collect<T>(GameObject g, List<T> l, bool all)
        {
            if (!all && !g.activeInHierarchy) return;
            foreach (var c in g.m_components) if (c is T t) l.Add(t);
            foreach (var ch in g.transform.m_children) Collect(ch.gameObject, l, all);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            var c = (Component)Activator.CreateInstance(type);
            c.Attach(this);
            if (c is MonoBehaviour m) Host.s_behaviours.Add(m);
            if (Host.s_buildDepth == 0 && activeInHierarchy) Host.Wake(c);
            return c;
        }

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var parts = name.TrimStart('/').Split('/', 2);
                foreach (var g in Host.s_objects.ToArray())
                    if (g.transform.m_parent == null && g.name == parts[0] && g.activeInHierarchy)
                    {
                        var t = g.transform.Find(parts[1]);
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            foreach (var g in Host.s_objects)
                if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }

        internal void DestroyTree(bool detach)
        {
            if (detach && transform.m_parent != null) transform.m_parent.m_children.Remove(transform);
            foreach (var ch in transform.m_children.ToArray()) ch.gameObject.DestroyTree(false);
            foreach (var c in m_components.ToArray()) c.Kill();
            m_destroyed = true;
            Host.s_objects.Remove(this);
        }
    }

    public class Component : Object
    {
        [NonSerialized] GameObject m_go;
        [NonSerialized] internal bool m_awoken, m_started;
        public GameObject gameObject => m_go;
        public Transform transform => m_go.transform;
        public override string name { get => m_go.name; set => m_go.name = value; }
        internal void Attach(GameObject g) { m_go = g; g.m_components.Add(this); }
        internal void Kill()
        {
            if (m_destroyed) return;
            if (m_awoken && this is MonoBehaviour) Host.Call(this, "OnDestroy");
            m_destroyed = true;
        }
        public T GetComponent<T>() => m_go.GetComponent<T>();
        public Component GetComponent(Type type) => m_go.GetComponent(type);
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class Coroutine
    {
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal MonoBehaviour m_owner;
        internal object m_wait;
        internal bool m_done;
        internal int m_frame;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal readonly List<Transform> m_children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            // World position is the sum of local positions only. Unlike Unity, parent scale and
            // rotation play no part, so localScale never affects position.
            get => m_parent == null ? localPosition : m_parent.position + localPosition;
            set => localPosition = m_parent == null ? value : value - m_parent.position;
        }
        public Transform parent { get => m_parent; set => SetParent(value); }
        public Transform root => m_parent == null ? this : m_parent.root;
        public int childCount => m_children.Count;
        public Transform GetChild(int index) => m_children[index];
        public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            var world = position;
            gameObject.m_scene = gameObject.scene;
            m_parent?.m_children.Remove(this);
            m_parent = p;
            p?.m_children.Add(this);
            if (worldPositionStays) position = world;
            Host.WakeTree(gameObject);
        }
        public void SetSiblingIndex(int index)
        {
            // On a root object this does nothing, while Unity reorders root objects within the
            // scene.
            if (m_parent == null) return;
            var l = m_parent.m_children;
            l.Remove(this);
            l.Insert(Math.Clamp(index, 0, l.Count), this);
        }

        // Unity's Transform.Find: a child by name or a path "a/b", inactive children included
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.m_children.Find(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        /// <summary>
        /// Computed as if the pivot sat at the centre and the anchors coincided. In Unity, the rect
        /// also depends on pivot and anchors.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }
}
