// Stand-in of the Unity engine (not Unity): objects, components and transforms, plain.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool _destroyed;

        /// <summary>
        /// Only a GameObject original is copied here. Unity also clones a component's object and
        /// returns the clone's matching component, whereas here a component original is cast to
        /// GameObject, giving null, and the result is cast back to T.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Engine.Copy(original as GameObject);
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            Engine.Awaken(copy);
            return copy as T;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.DestroyLater(obj, t);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool _active = true;
        internal readonly List<Component> _components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            _components.Add(transform);
            Engine.Objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy
        {
            get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            _active = value;
            Engine.Awaken(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            _components.Add(c);
            Engine.Awaken(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
            {
                if (c is T found) { return found; }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return _components.Find(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in _components)
            {
                if (c is T t) { found.Add(t); }
            }
            return found.ToArray();
        }

        public static GameObject Find(string name)
        {
            // Matches the name exactly, so a path with '/' finds nothing here, unlike Unity, which
            // walks the hierarchy for such paths.
            return Engine.Objects.Find(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined just finds nothing here, giving null, unlike Unity, which
            // throws for an undefined tag.
            return Engine.Objects.Find(go => go.tag == tag && go.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal bool _awoken;
        internal bool _started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    // World position is the parent's plus the local one; rotation and scale stay local.
    public class Transform : Component
    {
        internal readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Quaternion rotation
        {
            get { return localRotation; }
            set { localRotation = value; }
        }

        public Vector3 eulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parent != null) { parent._children.Remove(this); }
            parent = newParent;
            if (parent != null) { parent._children.Add(this); }
            position = world;
        }

        public void Rotate(Vector3 axis, float angle)
        {
            localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        }
    }
}
