// A stand-in for the Unity engine, not the engine: objects, components and their hierarchy, as the
// game's scripts call them. No rendering, no forces, no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;

        public string name { get; set; }

        // A destroyed object compares equal to null, as the scripts' null checks expect.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be passed here: a component makes this cast throw
            // InvalidCastException, whereas Unity clones the component's whole GameObject and
            // returns the copy of that component.
            var source = (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            return (T)(Object)copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform transform = ((GameObject)(Object)copy).transform;
            transform.position = position;
            transform.rotation = rotation;
            return copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.m_active = source.m_active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = parent == null ? source.transform.position : source.transform.localPosition;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            if (parent != null)
            {
                copy.transform.m_parent = parent;
                parent.children.Add(copy.transform);
            }
            foreach (Component component in source.components)
            {
                if (component is Transform)
                    continue;
                var added = (Component)Activator.CreateInstance(component.GetType());
                copy.Attach(added);
                map[component] = added;
            }
            foreach (Transform child in source.transform.children.ToArray())
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        // Field values are copied; references into the original's own hierarchy point into the copy.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type type = from.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(flags))
                {
                    // Private fields are copied too, unless marked NonSerialized, while Unity
                    // carries over only serialized fields, the public or SerializeField ones of
                    // serializable types.
                    if (!field.IsDefined(typeof(NonSerializedAttribute), false))
                        field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped))
                return mapped;
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            // Lists, arrays of non-Object elements and other reference values come back as the
            // same instance, so original and copy share them, whereas Unity gives the clone its
            // own copy of serialized collections.
            return value;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        [NonSerialized] internal bool m_active = true;
        [NonSerialized] internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return m_active; }
        }

        public bool activeInHierarchy
        {
            get { return m_active && !destroyed && (transform.m_parent == null || transform.m_parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            m_active = value;
            if (!was && activeInHierarchy)
            {
                foreach (Component component in GetComponentsInChildren<Component>())
                    component.OnActivated();
                Engine.Enable(this);
            }
            else if (was && !activeInHierarchy)
            {
                Engine.ForgetInactivePairs();
            }
        }

        internal void Attach(Component component)
        {
            component.m_gameObject = this;
            components.Add(component);
            component.OnActivated();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                    return found;
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        /// <summary>
        /// Inactive objects and their components are included here, while Unity's parameterless
        /// GetComponentsInChildren and GetComponentInChildren skip inactive GameObjects.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            foreach (Component component in go.components)
            {
                if (component is T t)
                    found.Add(t);
            }
            foreach (Transform child in go.transform.children)
                Collect(child.gameObject, found);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.Objects)
            {
                if (go.name == name && go.activeInHierarchy)
                    return go;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws a
        /// UnityException.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Engine.Objects)
            {
                if (go.tag == tag && go.activeInHierarchy)
                    return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        internal virtual void OnActivated()
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        [NonSerialized] internal Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // World position: the parent's position plus the local one; rotation and scale stay local.
        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                Vector3 world = position;
                if (m_parent != null)
                    m_parent.children.Remove(this);
                m_parent = value;
                if (value != null)
                    value.children.Add(this);
                position = world;
            }
        }

        public Vector3 forward
        {
            get { return rotation * new Vector3(0, 0, 1); }
        }

        public Vector3 right
        {
            get { return rotation * new Vector3(1, 0, 0); }
        }
    }
}
