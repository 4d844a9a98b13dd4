// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, Camera, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model so scripts can run without the engine. Destroyed objects
    /// compare equal to null. Each GameObject keeps its Transform as the first entry of its
    /// component list. Activation, enabling, coroutines and Invoke are handed to EngineLoop.
    /// Instantiate rebuilds a hierarchy, then copies serialized fields with references remapped
    /// into the clone.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        string m_Name = "";
        internal bool m_Destroyed, m_PendingDestroy;

        public virtual string name { get => m_Name; set => m_Name = value; }

        // A destroyed object compares equal to null and tests false, as in Unity.
        static bool Dead(Object o) => o is null || o.m_Destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object b ? this == b : o == null && m_Destroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => EngineLoop.Destroy(obj);
        public static T Instantiate<T>(T original) where T : Object => Cloner.Instantiate(original);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_ActiveSelf = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] types)
        {
            Init(name, Array.IndexOf(types, typeof(RectTransform)) >= 0);
            EngineLoop.roots.Add(transform);
            foreach (var t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        internal GameObject(string name, bool rect) { Init(name, rect); }
        void Init(string n, bool rect)
        {
            name = n;
            transform = rect ? new RectTransform() : new Transform();
            transform.m_GameObject = this;
            components.Add(transform);
        }

        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && (transform.m_Parent is null || transform.m_Parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            EngineLoop.ActivationChanged(this, was);
        }

        public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            components.Add(c);
            if (c is MonoBehaviour m && activeInHierarchy) EngineLoop.WakeScript(m);
            return c;
        }

        // The object itself and its active children, depth first.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(this, l, includeInactive);
            return l.ToArray();
        }
        static void Collect<T>(GameObject g, List<T> l, bool all)
        {
            foreach (var c in g.components) if (c is T t) l.Add(t);
            foreach (var ch in g.transform.children) if (all || ch.gameObject.m_ActiveSelf) Collect(ch.gameObject, l, all);
        }

        // Calls the method on every script of this (active) object, private ones too.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            if (activeInHierarchy)
                foreach (var c in components.ToArray())
                    if (c is MonoBehaviour m && EngineLoop.FindMethod(m.GetType(), methodName, value == null ? 0 : 1) is MethodInfo mi)
                    {
                        found = true;
                        EngineLoop.Call(m, mi, value);
                    }
            if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;
        public override string name
        {
            get => m_GameObject is null ? base.name : m_GameObject.name;
            set { if (m_GameObject is null) base.name = value; else m_GameObject.name = value; }
        }
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; if (this is MonoBehaviour m) EngineLoop.EnabledChanged(m); }
        }
        public bool isActiveAndEnabled => m_Enabled && !(m_GameObject is null) && m_GameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started, startQueued;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine, null);
        // Finds the coroutine method by name (any access); only this form can be stopped by name.
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var mi = EngineLoop.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (mi == null || !typeof(IEnumerator).IsAssignableFrom(mi.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            // On an inactive object Unity logs an error and returns null; this stub logs nothing
            // and instead hands EngineLoop a null routine under the method name, returning
            // whatever that gives.
            if (!gameObject.activeInHierarchy) return EngineLoop.StartCoroutine(this, null, methodName);
            return EngineLoop.StartCoroutine(this, (IEnumerator)EngineLoop.Call(this, mi, value), methodName);
        }
        public void StopCoroutine(string methodName) => EngineLoop.StopCoroutines(this, c => c.name == methodName);
        public void StopCoroutine(Coroutine routine) { if (routine != null) EngineLoop.StopCoroutines(this, c => c == routine); }
        public void StopAllCoroutines() => EngineLoop.StopCoroutines(this, c => true);

        // Calls the method (any access) after time seconds of scaled game time.
        public void Invoke(string methodName, float time)
        {
            if (EngineLoop.FindMethod(GetType(), methodName, 0) == null)
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
            else EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, name = methodName, at = EngineLoop.now + time });
        }
    }

    // Positions without rotation: world = parent.TransformPoint(localPosition).
    public class Transform : Component
    {
        [SerializeField] internal Vector3 m_LocalPosition;
        [SerializeField] internal Vector3 m_LocalScale = Vector3.one;
        internal Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 lossyScale => m_Parent is null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
        public Vector3 position
        {
            get => m_Parent is null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
            set => m_LocalPosition = m_Parent is null ? value : m_Parent.InverseTransformPoint(value);
        }
        public Vector3 TransformPoint(Vector3 p) => position + Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p) => Divide(p - position, lossyScale);
        static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

        public Transform parent { get => m_Parent; set => SetParent(value, true); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        internal List<Transform> siblings => m_Parent is null ? EngineLoop.roots : m_Parent.children;
        public int GetSiblingIndex() => siblings.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            var s = siblings;
            s.Remove(this);
            s.Insert(Math.Clamp(index, 0, s.Count), this);
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        // Same parent: nothing moves. A new parent appends it as the last child.
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_Parent)) return;
            bool was = gameObject.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            siblings.Remove(this);
            m_Parent = p;
            siblings.Add(this);
            if (worldPositionStays)
            {
                m_LocalScale = p is null ? scale : Divide(scale, p.lossyScale);
                position = pos;
            }
            EngineLoop.ActivationChanged(gameObject, was);
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5;
        // The first active, enabled camera tagged "MainCamera", in hierarchy order.
        public static Camera main => EngineLoop.FindFirst<Camera>(c => c.gameObject.tag == "MainCamera");
    }

    // Instantiate: clones a hierarchy, copying serialized fields and remapping references into the clone.
    static class Cloner
    {
        internal static T Instantiate<T>(T original) where T : Object
        {
            var src = original as GameObject ?? (original as Component)?.gameObject;
            // Only a GameObject or a component on one can be cloned here; any other Object, such
            // as a Material, throws, unlike Unity, which clones any Object.
            if (src == null) throw new ArgumentException("The Object you want to instantiate is null or not a GameObject or component.");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var clone = Make(src, null, map);
            clone.name = src.name + "(Clone)";
            foreach (var kv in map) if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map);
            EngineLoop.roots.Add(clone.transform);
            if (clone.m_ActiveSelf) EngineLoop.Wake(clone);
            return (T)map[original];
        }

        static GameObject Make(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, src.transform is RectTransform) { m_ActiveSelf = src.m_ActiveSelf, tag = src.tag };
            map[src] = g;
            map[src.transform] = g.transform;
            if (!(parent is null)) { g.transform.m_Parent = parent; parent.children.Add(g.transform); }
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (var ch in src.transform.children) Make(ch.gameObject, g.transform, map);
            return g;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        // Unity's serialized fields: public or [SerializeField], not [NonSerialized], of a serializable type.
        static FieldInfo[] Fields(Type t)
        {
            if (fieldCache.TryGetValue(t, out var f)) return f;
            var l = new List<FieldInfo>();
            for (var k = t; k != null && k != typeof(Object); k = k.BaseType)
                foreach (var fi in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!fi.IsInitOnly && !fi.IsDefined(typeof(NonSerializedAttribute), false) && (fi.IsPublic || fi.IsDefined(typeof(SerializeField), false)) && Serializable(fi.FieldType))
                        l.Add(fi);
            return fieldCache[t] = l.ToArray();
        }
        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // The element check recurses, so arrays of arrays and lists of lists such as
            // List<List<int>> count as serializable and are copied into clones, unlike Unity,
            // which does not serialize nested arrays or lists directly.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace?.StartsWith("System") != true
                && t.IsDefined(typeof(SerializableAttribute), false);
        }
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(src.GetType())) f.SetValue(dst, Copy(f.GetValue(src), map));
        }
        static object Copy(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map), i);
                    return r;
                case IList l:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) nl.Add(Copy(x, map));
                    return nl;
            }
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || t.Namespace == "UnityEngine") return v;
            var n = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, n, map);
            return n;
        }
    }
}
