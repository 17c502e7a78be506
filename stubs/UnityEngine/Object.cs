// Stand-in for the Unity engine (UnityEngine): objects, components and their lifecycle, run by the host one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;

        /// <summary>
        /// Destruction is immediate here, with OnDestroy called at once; Unity defers it to the end
        /// of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj))
                return;
            if (obj is GameObject go)
                go.DestroyAll();
            else if (obj is Component c)
                c.gameObject.Remove(c);
            obj.m_Destroyed = true;
        }

        public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).m_Persistent = true;

        /// <summary>
        /// Copies only the source object's own components and their non-Object fields; Unity also
        /// clones children and carries Object references over.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var source = (original as Component)?.gameObject ?? original as GameObject;
            var clone = new GameObject(source.name + "(Clone)");
            clone.SetActive(false);
            foreach (var c in source.m_Components.Where(c => !(c is Transform)))
            {
                var copy = clone.AddComponent(c.GetType());
                foreach (var f in Serialization.Fields(c.GetType()).Where(f => !Serialization.IsReference(f.FieldType)))
                    f.SetValue(copy, f.GetValue(c));
            }
            clone.SetActive(true);
            return original is Component ? (T)(Object)clone.GetComponent(original.GetType()) : clone as T;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.s_All.Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> s_All = new List<GameObject>();
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Persistent;
        private readonly Transform m_Transform;
        private bool m_ActiveSelf = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            s_All.Add(this);
            m_Transform = new Transform { m_GameObject = this };
            m_Components.Add(m_Transform);
        }

        public Transform transform => m_Transform;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && !m_Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.m_GameObject = this;
            m_Components.Add(c);
            foreach (var f in Serialization.Fields(type).Where(f => f.GetValue(c) == null))
                f.SetValue(c, Serialization.Default(f, this));
            if (activeInHierarchy)
                c.Enable();
            return c;
        }

        public T GetComponent<T>() where T : class => m_Components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => m_Components.FirstOrDefault(type.IsInstanceOfType);

        /// <summary>
        /// Deactivating calls no OnDisable here, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = value;
            if (!wasActive && activeInHierarchy)
                foreach (var g in s_All.ToList().Where(g => g.activeInHierarchy && g.transform.IsChildOf(transform)))
                    g.m_Components.ForEach(c => c.Enable());
        }

        /// <summary>
        /// A method that no component has is silently ignored here; Unity's default SendMessage
        /// logs an error.
        /// </summary>
        public void SendMessage(string methodName) => m_Components.ToList().ForEach(c => c.Call(methodName));

        public static GameObject Find(string name) => s_All.FirstOrDefault(g => g.activeInHierarchy && (g.Path == name || g.Path.EndsWith("/" + name)));

        internal string Path => transform.parent == null ? name : transform.parent.gameObject.Path + "/" + name;

        internal void Remove(Component c)
        {
            if (m_Components.Remove(c) && c.m_Awake)
                c.Call("OnDestroy");
            c.m_Destroyed = true;
        }

        internal void DestroyAll()
        {
            transform.m_Children.ToList().ForEach(t => Destroy(t.gameObject));
            transform.parent = null;
            m_Components.ToList().ForEach(Remove);
            s_All.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awake;
        internal bool m_Started;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }

        internal void Enable()
        {
            if (!m_Awake)
            {
                m_Awake = true;
                Call("Awake");
            }
            Call("OnEnable");
        }

        internal void Call(string methodName)
        {
            for (var t = GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null)
                    continue;
                try
                {
                    m.Invoke(this, null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
                return;
            }
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> m_Children = new List<Transform>();
        private Transform m_Parent;

        public Vector3 localPosition { get; set; }

        public Transform parent
        {
            get => m_Parent;
            set
            {
                m_Parent?.m_Children.Remove(this);
                m_Parent = value;
                value?.m_Children.Add(this);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public bool IsChildOf(Transform other) => this == other || (parent != null && parent.IsChildOf(other));
    }

    public static class PlayerLoop
    {
        public static void RunFrame(float deltaTime = 1f / 30f)
        {
            Time.deltaTime = deltaTime;
            SceneManager.LoadPending();
            var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var b in behaviours.Where(b => !b.m_Started))
            {
                b.m_Started = true;
                b.Call("Start");
            }
            foreach (var b in behaviours.Where(b => b.m_Started && !b.m_Destroyed && b.gameObject.activeInHierarchy))
                b.Call("Update");
        }

        public static void Reset()
        {
            GameObject.s_All.Where(g => g.transform.parent == null).ToList().ForEach(Object.Destroy);
        }
    }

    internal static class Serialization
    {
        public static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        yield return f;
        }

        public static bool IsReference(Type type) => typeof(Object).IsAssignableFrom(type) ||
            (typeof(IList).IsAssignableFrom(type) && type != typeof(string) && IsReference(type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0]));

        /// <summary>
        /// Unset collection, GameObject and Component fields get new empty collections or new child
        /// objects here; Unity leaves unassigned object fields null.
        /// </summary>
        public static object Default(FieldInfo field, GameObject owner)
        {
            var type = field.FieldType;
            if (type.IsArray)
                return Array.CreateInstance(type.GetElementType(), 0);
            if (typeof(IList).IsAssignableFrom(type))
                return Activator.CreateInstance(type);
            if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
                return null;
            var child = new GameObject(field.Name.StartsWith("m_") ? field.Name.Substring(2) : field.Name);
            child.transform.parent = owner.transform;
            if (field.Name.EndsWith("Prefab"))
                child.SetActive(false);
            if (type == typeof(GameObject))
                return child;
            return type == typeof(Transform) ? child.transform : child.AddComponent(type);
        }
    }
}
