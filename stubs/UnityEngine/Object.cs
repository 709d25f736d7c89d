// Stand-in for the Unity engine, not Unity itself: objects, components and the MonoBehaviour
// lifecycle, with only the members that the game's scripts and its start program call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        /// <summary>
        /// Destroys at once, while Unity defers destruction to the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj)
            {
                obj.DestroyNow();
            }
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        /// <summary>
        /// Only a GameObject is accepted here; a component throws on the cast, whereas Unity keeps
        /// the component's object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are returned, so FindObjectsOfType<GameObject> gives an empty array
            // here, unlike Unity.
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be cloned here; passing a component throws, whereas Unity
            // clones its object and returns the matching component.
            var clone = ((GameObject)(Object)original).Copy(null);
            if (clone.activeSelf && !SceneManagement.SceneManager.loading)
            {
                clone.Enable();
            }
            return (T)(Object)clone;
        }

        internal Object CloneMembers()
        {
            return (Object)MemberwiseClone();
        }
    }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool kept;
        private bool active = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            all.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name)
        {
            return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            var behaviour = component as MonoBehaviour;
            if (behaviour != null && activeInHierarchy && !SceneManagement.SceneManager.loading)
            {
                behaviour.Enable();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (value == active)
            {
                return;
            }
            active = value;
            if (activeInHierarchy && !SceneManagement.SceneManager.loading)
            {
                Enable();
            }
        }

        internal void Enable()
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (activeInHierarchy)
                {
                    behaviour.Enable();
                }
            }
            foreach (var child in transform.children.ToList())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    child.gameObject.Enable();
                }
            }
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name + "(Clone)", transform.GetType());
            copy.active = active;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            foreach (var component in components.Skip(1))
            {
                // Shallow copies: fields that point into the original hierarchy still point there,
                // whereas Unity remaps them to the matching copies.
                var clone = (Component)component.CloneMembers();
                var behaviour = clone as MonoBehaviour;
                if (behaviour != null)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                copy.Attach(clone);
            }
            foreach (var child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }

        private void Attach(Component component)
        {
            component.gameObject = this;
            component.name = name;
            components.Add(component);
        }

        internal override void DestroyNow()
        {
            foreach (var child in transform.children.ToList())
            {
                child.gameObject.DestroyNow();
            }
            transform.SetParent(null);
            destroyed = true;
            all.Remove(this);
            foreach (var component in components)
            {
                component.DestroyNow();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            // Position is a plain sum of local offsets up the parents; rotation and scale, which
            // Unity applies, are ignored.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            var world = position;
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            parent = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            position = world;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            // anchoredPosition is only localPosition here, not measured from the anchors as in
            // Unity.
            set { localPosition = value; }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        internal bool Live
        {
            get { return awoken && !destroyed && gameObject.activeInHierarchy; }
        }

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (!destroyed)
            {
                Call("OnEnable");
            }
        }

        internal override void DestroyNow()
        {
            var wasAwake = awoken && !destroyed;
            destroyed = true;
            if (wasAwake)
            {
                Call("OnDestroy");
            }
        }

        internal object Call(string method)
        {
            for (var type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (info != null)
                {
                    return info.Invoke(this, null);
                }
            }
            return null;
        }
    }
}
