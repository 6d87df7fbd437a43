// Stand-in of the Unity engine (not Unity): the running part that the host drives. One step is a frame of 0.02 s:
// Start, FixedUpdate, physics messages, Update, OnGUI, then the destroys that are due. Messages are found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Time advances by exactly this much each step, while Unity's frame time varies.
        /// </summary>
        public const float StepTime = 0.02f;

        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        private static readonly List<(GameObject Target, float Time)> _destroys = new List<(GameObject, float)>();
        private static readonly HashSet<(int, int)> _ignoredLayers = new HashSet<(int, int)>();
        private static List<(Collider A, Collider B)> _touching = new List<(Collider, Collider)>();
        private static int _holdAwake;

        // The scene's objects, in the order they were made
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
        public static readonly List<string> OpenedUrls = new List<string>();

        // While the host builds a scene, nothing wakes
        public static bool Building;
        public static string SceneToLoad;
        public static bool QuitRequested;

        // A fresh start: no scene, no prefabs, nothing asked for
        public static void Reset()
        {
            Objects.Clear();
            Prefabs.Clear();
            OpenedUrls.Clear();
            _destroys.Clear();
            _touching.Clear();
            _ignoredLayers.Clear();
            SceneToLoad = null;
            QuitRequested = false;
            Time.time = 0f;
            ReleaseInput();
        }

        // The scene's objects go, as when another scene loads
        public static void ClearScene()
        {
            foreach (GameObject go in Objects.ToArray()) { Forget(go); }
            Objects.Clear();
            _destroys.Clear();
            _touching.Clear();
        }

        // A prefab lives outside the scene
        public static GameObject MakePrefab(GameObject go)
        {
            Objects.Remove(go);
            foreach (Transform child in go.transform._children) { MakePrefab(child.gameObject); }
            return go;
        }

        public static void AwakenAll()
        {
            foreach (GameObject go in Objects.ToArray()) { Awaken(go); }
        }

        internal static void Awaken(GameObject go)
        {
            if (Building || _holdAwake > 0 || !go.activeInHierarchy || !Objects.Contains(go)) { return; }
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                // Unity calls Awake even on a disabled component of an active object; here
                // disabled behaviours are skipped.
                if (b._awoken || !b.enabled) { continue; }
                b._awoken = true;
                Send(b, "Awake");
            }
            foreach (Transform child in go.transform._children.ToArray()) { Awaken(child.gameObject); }
        }

        public static void PressKey(KeyCode key)
        {
            Input._keysDown.Add(key);
        }

        public static void Finger(bool down, bool held, bool up, Vector3 position)
        {
            Input._mouseDown = down;
            Input._mouseHeld = held;
            Input._mouseUp = up;
            Input.mousePosition = position;
        }

        public static void Step()
        {
            foreach (MonoBehaviour b in Running())
            {
                if (b._started || !IsRunning(b)) { continue; }
                b._started = true;
                Send(b, "Start");
            }
            // Sent exactly once per step, while Unity may run FixedUpdate zero or several times in
            // a frame.
            SendToStarted("FixedUpdate");
            Physics();
            SendToStarted("Update");
            // Sent once per step, while Unity calls OnGUI several times a frame, once per GUI
            // event.
            SendToStarted("OnGUI");

            foreach (var due in _destroys.ToArray())
            {
                if (due.Time > Time.time) { continue; }
                _destroys.Remove(due);
                DestroyNow(due.Target);
            }
            Time.time += StepTime;
            ReleaseInput();
        }

        public static void Broadcast(string message, object arg)
        {
            foreach (MonoBehaviour b in Running()) { Send(b, message, arg); }
        }

        private static void ReleaseInput()
        {
            Input._keysDown.Clear();
            Input._mouseDown = false;
            Input._mouseUp = false;
        }

        private static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> running = new List<MonoBehaviour>();
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.activeInHierarchy) { running.AddRange(go.GetComponents<MonoBehaviour>()); }
            }
            return running.FindAll(IsRunning);
        }

        private static bool IsRunning(MonoBehaviour b)
        {
            return b._awoken && b.enabled && !b.gameObject._destroyed && b.gameObject.activeInHierarchy;
        }

        private static void SendToStarted(string message)
        {
            foreach (MonoBehaviour b in Running())
            {
                if (b._started && IsRunning(b)) { Send(b, message); }
            }
        }

        private static void Send(Component c, string message, object arg = null)
        {
            Type type = c.GetType();
            if (!_messages.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, AnyInstance);
                _messages[(type, message)] = method;
            }
            if (method == null) { return; }
            method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { arg });
        }

        private static void SendToObject(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                if (IsRunning(b)) { Send(b, message, arg); }
            }
        }

        // Colliders touch when their circles meet in the ground plane (x, z); two triggers never touch
        private static void Physics()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in Objects)
            {
                if (go.activeInHierarchy) { colliders.AddRange(go.GetComponents<Collider>()); }
            }

            List<(Collider A, Collider B)> touching = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    if (a.gameObject == b.gameObject || (a.isTrigger && b.isTrigger) || IsIgnored(a.gameObject.layer, b.gameObject.layer)) { continue; }
                    Vector3 pa = a.transform.position;
                    Vector3 pb = b.transform.position;
                    float dx = pa.x - pb.x;
                    float dz = pa.z - pb.z;
                    float reach = a.radius + b.radius;
                    if (dx * dx + dz * dz <= reach * reach) { touching.Add((a, b)); }
                }
            }

            foreach (var pair in touching)
            {
                bool trigger = pair.A.isTrigger || pair.B.isTrigger;
                bool wasTouching = _touching.Contains(pair);
                if (trigger)
                {
                    Both(pair, wasTouching ? "OnTriggerStay" : "OnTriggerEnter", false);
                }
                else if (!wasTouching)
                {
                    // Unity also sends OnCollisionStay and OnCollisionExit; this stub sends only
                    // OnCollisionEnter for solid pairs.
                    Both(pair, "OnCollisionEnter", true);
                }
            }
            foreach (var pair in _touching)
            {
                if (!touching.Contains(pair) && (pair.A.isTrigger || pair.B.isTrigger) && IsAlive(pair.A) && IsAlive(pair.B))
                {
                    Both(pair, "OnTriggerExit", false);
                }
            }
            _touching = touching;
        }

        private static bool IsAlive(Collider c)
        {
            return !c.gameObject._destroyed && c.gameObject.activeInHierarchy;
        }

        private static void Both((Collider A, Collider B) pair, string message, bool collision)
        {
            SendToObject(pair.A.gameObject, message, collision ? new Collision(pair.B) : (object)pair.B);
            SendToObject(pair.B.gameObject, message, collision ? new Collision(pair.A) : (object)pair.A);
        }

        internal static void IgnoreLayers(int a, int b, bool ignore)
        {
            if (ignore) { _ignoredLayers.Add((Math.Min(a, b), Math.Max(a, b))); }
            else { _ignoredLayers.Remove((Math.Min(a, b), Math.Max(a, b))); }
        }

        private static bool IsIgnored(int a, int b)
        {
            return _ignoredLayers.Contains((Math.Min(a, b), Math.Max(a, b)));
        }

        internal static void DestroyLater(Object obj, float delay)
        {
            if (obj is GameObject go) { _destroys.Add((go, Time.time + delay)); }
        }

        private static void DestroyNow(GameObject go)
        {
            if (go._destroyed) { return; }
            Forget(go);
            if (go.transform.parent != null) { go.transform.parent._children.Remove(go.transform); }
        }

        private static void Forget(GameObject go)
        {
            foreach (Transform child in go.transform._children.ToArray()) { Forget(child.gameObject); }
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                if (b._awoken) { Send(b, "OnDestroy"); }
            }
            go._destroyed = true;
            Objects.Remove(go);
        }

        // A copy of a prefab with its children and components; references into the prefab point into the copy
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            // Unity's Instantiate calls Awake on an active copy during the call; Copy holds Awake
            // back and wakes nothing itself.
            _holdAwake++;
            GameObject copy = CopyTree(original, null, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component from && !(from is Transform)) { CopyFields(from, pair.Value, map); }
            }
            _holdAwake--;
            copy.name = original.name + "(Clone)";
            return copy;
        }

        private static GameObject CopyTree(GameObject from, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(from.name) { tag = from.tag, layer = from.layer, _active = from._active };
            go.transform.SetParent(parent);
            go.transform.localPosition = from.transform.localPosition;
            go.transform.localRotation = from.transform.localRotation;
            go.transform.localScale = from.transform.localScale;
            map[from] = go;
            map[from.transform] = go.transform;
            foreach (Component c in from._components)
            {
                if (!(c is Transform)) { map[c] = go.AddComponent(c.GetType()); }
            }
            foreach (Transform child in from.transform._children) { CopyTree(child.gameObject, go.transform, map); }
            return go;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    if (value is ICollection && !(value is Array)) { continue; }
                    f.SetValue(to, value != null && map.TryGetValue(value, out object mapped) ? mapped : value);
                }
            }
        }
    }
}
