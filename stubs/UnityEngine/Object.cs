// Stand-in for the Unity engine (UnityEngine.CoreModule): objects, GameObjects, components and
// their life cycle, written for this project so that its scripts run outside Unity. Plain: no
// rendering, no editor; the frame loop itself is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class Object
    {
        internal bool m_destroyed;
        private string m_name;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        public override string ToString() { return name; }

        private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object o) { return o is Object && this == (Object)o; }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Destruction is immediate: OnDisable runs, and the object reads as null straight after
        /// this call. Unity defers Destroy to the end of the current frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (IsNull(o)) return;
            // Destroying a Transform removes its whole GameObject here. Unity refuses to destroy a
            // Transform and logs an error instead.
            if (o is Component && !(o is Transform)) ((Component)o).DestroyComponent();
            else if (o is GameObject) ((GameObject)o).DestroyObject();
            else if (o is Transform) ((Transform)o).gameObject.DestroyObject();
            else o.m_destroyed = true;
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject) return ((GameObject)original).Clone(null);
            if (original is Component) return ((Component)original).gameObject.Clone(null).GetComponent(original.GetType());
            // Only GameObjects and components can be cloned here. Unity's Instantiate also clones
            // other Object types, such as assets.
            throw new ArgumentException("Instantiate: only GameObjects and components");
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Instantiate(original);
            Transform t = o is GameObject ? ((GameObject)o).transform : ((Component)o).transform;
            t.position = position;
            t.rotation = rotation;
            return o;
        }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object[] FindObjectsOfType(Type type)
        {
            if (type == typeof(GameObject)) return GameObject.s_all.Where(g => g.activeInHierarchy).ToArray();
            return Engine.s_components.Where(c => !c.m_destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToArray<Object>();
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
    }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> s_all = new List<GameObject>();
        internal List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_prefab;
        private Transform m_transform;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            s_all.Add(this);
            Type tt = components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            m_transform = (Transform)AddComponent(tt);
            foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get { return !m_destroyed && !m_prefab && m_activeSelf && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            List<Component> before = HierarchyComponents().Where(c => c.IsLive).ToList();
            m_activeSelf = value;
            if (value) Engine.WakeAll(HierarchyComponents());
            else foreach (Component c in before) c.Deactivated();
        }

        /// <summary>The stand-in's own: keeps this object out of the scene as a prefab asset.</summary>
        public void MakePrefab() { m_prefab = true; }

        internal IEnumerable<Component> HierarchyComponents()
        {
            foreach (Component c in m_components.ToArray()) yield return c;
            foreach (Transform child in m_transform.m_children.ToArray())
                foreach (Component c in child.gameObject.HierarchyComponents()) yield return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            Engine.s_components.Add(c);
            if (!(c is Transform)) Engine.WakeAll(new[] { c });
            return c;
        }

        public Component GetComponent(Type type) { return m_components.FirstOrDefault(c => !c.m_destroyed && type.IsInstanceOfType(c)); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>() { return m_components.Where(c => !c.m_destroyed && c is T).Cast<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return HierarchyComponents().Where(c => !c.m_destroyed && c is T && (includeInactive || c.gameObject.activeInHierarchy)).Cast<T>().ToArray();
        }

        public void SendMessage(string method, object value, SendMessageOptions options)
        {
            Deliver(m_components, method, value, options);
        }

        public void BroadcastMessage(string method, object value, SendMessageOptions options)
        {
            Deliver(HierarchyComponents().Where(c => c.gameObject.activeInHierarchy), method, value, options);
        }

        private void Deliver(IEnumerable<Component> components, string method, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && !c.m_destroyed) received |= Engine.Call(c, method, value, true);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver on " + name);
        }

        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject g in s_all.ToArray())
            {
                if (g.name != path[0] || !g.activeInHierarchy) continue;
                if (path.Length == 1) return g;
                Transform t = g.transform.Find(name.Substring(path[0].Length + 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        internal void DestroyObject()
        {
            foreach (Transform child in m_transform.m_children.ToArray()) child.gameObject.DestroyObject();
            List<Component> live = m_components.Where(c => c.IsLive).ToList();
            m_destroyed = true;
            foreach (Component c in live) c.Deactivated();
            foreach (Component c in m_components) { c.m_destroyed = true; Engine.s_components.Remove(c); }
            if (m_transform.parent != null) m_transform.parent.m_children.Remove(m_transform);
            s_all.Remove(this);
        }

        internal GameObject Clone(Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            Engine.s_suspend++;
            GameObject copy;
            try { copy = CloneTree(parent, map); }
            finally { Engine.s_suspend--; }
            foreach (var pair in map)
            {
                if (!(pair.Key is Component) || pair.Key is Transform) continue;
                // Every instance field from the concrete type down to Behaviour is copied,
                // including private fields and the enabled flag. References that point into the
                // copied tree are remapped to their copies. Unity copies only serialized fields,
                // so its private non-serialized fields start at their default values.
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(pair.Key);
                        Object mapped;
                        if (v is Object && map.TryGetValue((Object)v, out mapped)) v = mapped;
                        f.SetValue(pair.Value, v);
                    }
            }
            Engine.WakeAll(copy.HierarchyComponents());
            return copy;
        }

        private GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name, m_transform.GetType());
            copy.tag = tag; copy.layer = layer; copy.m_activeSelf = m_activeSelf;
            map[this] = copy;
            map[m_transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = m_transform.localPosition;
            copy.transform.localRotation = m_transform.localRotation;
            foreach (Component c in m_components)
                if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in m_transform.m_children) child.gameObject.CloneTree(copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool m_awoken, m_started, m_enabledCalled;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

        internal virtual bool IsEnabled { get { return true; } }
        internal bool IsLive { get { return !m_destroyed && m_awoken && IsEnabled && m_gameObject.activeInHierarchy; } }

        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void BroadcastMessage(string method, object value, SendMessageOptions options) { m_gameObject.BroadcastMessage(method, value, options); }

        internal void Deactivated()
        {
            if (m_enabledCalled) { m_enabledCalled = false; Engine.Call(this, "OnDisable", null, false); }
            Engine.StopCoroutines(this);
        }

        internal void DestroyComponent()
        {
            if (IsLive) Deactivated();
            m_destroyed = true;
            m_gameObject.m_components.Remove(this);
            Engine.s_components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        private bool m_enabled = true;

        internal override bool IsEnabled { get { return m_enabled; } }

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                bool wasLive = IsLive;
                m_enabled = value;
                if (value) Engine.WakeAll(new Component[] { this });
                else if (wasLive && m_enabledCalled) { m_enabledCalled = false; Engine.Call(this, "OnDisable", null, false); }
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator m_routine;
        internal MonoBehaviour m_owner;
        internal bool m_done;
        internal object m_wait;
        internal float m_resumeTime;
        internal int m_minFrame;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string method)
        {
            MethodInfo m = Engine.FindMethod(GetType(), method, 0);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }

        public void StopAllCoroutines() { Engine.StopCoroutines(this); }

        public void Invoke(string method, float delay)
        {
            Engine.Schedule(delay, this, () => Engine.Call(this, method, null, false));
        }

    }
}
