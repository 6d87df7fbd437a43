// Stand-in of the Unity engine (not Unity): time, input, screen, application, resources, physics, saved prefs, scenes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Engine.StepTime; } }
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        Escape,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow
    }

    // Keys and the finger are set by the host for a step
    public static class Input
    {
        internal static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
        internal static bool _mouseDown;
        internal static bool _mouseHeld;
        internal static bool _mouseUp;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) { return _keysDown.Contains(key); }
        /// <summary>
        /// Only button 0 can ever report pressed in this stub, unlike Unity, where buttons 1 and 2
        /// also report.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && _mouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && _mouseHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && _mouseUp; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here, unlike Unity, which reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    // Quit and the addresses opened are recorded for the host to show
    public static class Application
    {
        public static void Quit() { Engine.QuitRequested = true; }
        public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); }
    }

    public static class Resources
    {
        /// <summary>
        /// The requested type is ignored here, so any prefab under the path comes back, unlike
        /// Unity, which gives null when the asset is not of that type.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Engine.Prefabs.TryGetValue(path, out GameObject prefab);
            return prefab;
        }
    }

    public static class Physics
    {
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            Engine.IgnoreLayers(layer1, layer2, ignore);
        }
    }

    // A circle in the ground plane (x, z)
    public class Collider : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class Collision
    {
        internal Collision(Collider other) { collider = other; }

        public Collider collider { get; private set; }
    }

    // Kept in a small file in the working folder, so that it outlives the program
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, int> _values;

        private static Dictionary<string, int> Values
        {
            get
            {
                if (_values != null) { return _values; }
                _values = new Dictionary<string, int>();
                if (File.Exists(FileName))
                {
                    foreach (string line in File.ReadAllLines(FileName))
                    {
                        string[] pair = line.Split('=');
                        _values[pair[0]] = int.Parse(pair[1]);
                    }
                }
                return _values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        /// <summary>
        /// Changes memory only, and the file is written just by Save, unlike Unity, which also
        /// writes preferences to disk when the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (var pair in Values) { lines.Add(pair.Key + "=" + pair.Value); }
            File.WriteAllLines(FileName, lines);
        }

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(FileName);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // The host builds the scene that was asked for
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.SceneToLoad = sceneName; }
    }
}
