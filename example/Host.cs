// The example's host: does Unity's part. It loads the scenes the game asks for, runs steps, feeds input and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Digo.Example
{
    public class Host
    {
        private readonly StringBuilder _out = new StringBuilder();

        public Host()
        {
            // Reset comes before Load so nothing from an earlier host stays in the engine. Load
            // has already awoken the Main scene, so this one Step runs its Start methods.
            Engine.Reset();
            Load("Main");
            Engine.Step();
        }

        public string Scene { get; private set; }
        /// <summary>
        /// True once the game asks to quit; Program then stops reading commands.
        /// </summary>
        public bool Ended { get { return Engine.QuitRequested; } }

        // Runs one command and gives back what it printed
        public string Run(string line)
        {
            _out.Clear();
            // Runs of spaces give no empty words. A blank line gives no words and prints nothing.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length > 0) { Do(words); }
            }
            catch (Exception e)
            {
                // A failing command is printed and the host goes on. Methods called through
                // reflection wrap the game's exception, so the inner message is shown when there
                // is one; a missing word shows as an index error.
                _out.AppendLine("error: " + (e.InnerException ?? e).Message);
            }
            return _out.ToString();
        }

        private void Do(string[] words)
        {
            // Every command but swipe, wait and show acts and then takes one Step. Swipe steps
            // inside Swipe, wait steps as long as its time covers, and show steps before printing.
            switch (words[0])
            {
                case "click":
                    // The target is written as Type.Method, with an optional whole number as the
                    // method's argument.
                    Click(words[1], words.Length > 2 ? words[2] : null);
                    Step();
                    break;
                case "key":
                    // The word is joined to "Arrow" and parsed as a case-sensitive KeyCode name,
                    // so "key Up" presses UpArrow.
                    Engine.PressKey(Enum.Parse<KeyCode>(words[1] + "Arrow"));
                    Step();
                    break;
                case "back":
                    Engine.PressKey(KeyCode.Escape);
                    Step();
                    break;
                case "swipe":
                    // With no length given, the swipe is a fifth of the screen height, e.g. 200
                    // pixels on a 1000-pixel-high screen.
                    Swipe(words[1], words.Length > 2 ? Number(words[2]) : Screen.height / 5f);
                    break;
                case "pause":
                    Engine.Broadcast("OnApplicationPause", true);
                    Step();
                    break;
                case "wait":
                    // Seconds become whole steps, at least one. "wait 1" is 1 / 0.02 = 50 steps;
                    // "wait 0.01" is 0.5, which rounds to 0 and is raised to 1.
                    int steps = Math.Max(1, (int)Math.Round(Number(words[1]) / Engine.StepTime));
                    for (int i = 0; i < steps; i++) { Step(); }
                    break;
                case "put":
                    Put(words);
                    Step();
                    break;
                case "show":
                    // The step comes first, so a scene loaded by the last command has run Start
                    // before it is printed.
                    Step();
                    Show();
                    break;
                default:
                    _out.AppendLine("unknown command " + words[0]);
                    break;
            }
        }

        private void Step()
        {
            Engine.Step();
            // A load the game asked for during the step is done right after it. One more engine
            // step then gives the new scene's components Start.
            if (Engine.SceneToLoad != null)
            {
                Load(Engine.SceneToLoad);
                Engine.Step();
            }
        }

        private void Load(string scene)
        {
            Engine.ClearScene();
            // Cleared before the build. A load that the new scene asks for in Awake stays pending
            // and is taken up after a later Step.
            Engine.SceneToLoad = null;
            Scene = scene;
            Engine.Building = true;
            // The finally turns Building off even when the scene name is unknown, so later scenes
            // can still wake.
            try { Scenes.Build(scene); }
            finally { Engine.Building = false; }
            // Objects wake only after the whole scene exists, so each Awake runs with every object
            // of the scene already made.
            Engine.AwakenAll();
        }

        // A button press: the public method of the active component of that type
        private void Click(string target, string number)
        {
            string[] parts = target.Split('.');
            // Matched on the class name without namespace. With several matches, the one made
            // earliest wins, since Engine.Objects keeps creation order.
            MonoBehaviour component = Active<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == parts[0]);
            if (component == null)
            {
                _out.AppendLine("no active " + parts[0]);
                return;
            }
            // Only public methods are found. The optional number is parsed as an int and passed as
            // the one argument.
            MethodInfo method = component.GetType().GetMethod(parts[1]);
            method.Invoke(component, number == null ? null : new object[] { int.Parse(number) });
        }

        // A finger down in the middle of the screen, dragged, then lifted
        private void Swipe(string direction, float pixels)
        {
            // The swipe starts at the screen centre; "Up" adds to y.
            Vector3 start = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            Vector3 end = start + (direction == "Up" ? new Vector3(0f, pixels, 0f)
                : direction == "Down" ? new Vector3(0f, -pixels, 0f)
                : direction == "Right" ? new Vector3(pixels, 0f, 0f)
                : direction == "Left" ? new Vector3(-pixels, 0f, 0f)
                : throw new ArgumentException("no direction " + direction));
            // There are three frames: down at the start, held and moved to the end, then up at the
            // end. Each needs its own Step, because the engine clears the down and up flags after
            // every step.
            Engine.Finger(true, true, false, start);
            Step();
            Engine.Finger(false, true, false, end);
            Step();
            Engine.Finger(false, false, true, end);
            Step();
        }

        // A level object at (X, Z), its fields set as the editor does
        private void Put(string[] words)
        {
            // Types are looked up in the game's assembly by name, so a type inside a namespace
            // needs its full name.
            Type type = typeof(LevelContoller).Assembly.GetType(words[1]) ?? throw new ArgumentException("no type " + words[1]);
            // X and Z are ground-plane positions; Place adds the collider and fills empty art and
            // UI fields.
            Component placed = Scenes.Place(type, Number(words[2]), Number(words[3]));
            foreach (string setting in words.Skip(4))
            {
                string[] pair = setting.Split('=');
                // Each further word is field=value, set on a public field of the placed component.
                FieldInfo field = type.GetField(pair[0]) ?? throw new ArgumentException("no field " + pair[0]);
                field.SetValue(placed, Parse(field.FieldType, pair[1]));
            }
            _out.AppendLine("put " + placed.gameObject.name);
        }

        private static object Parse(Type type, string value)
        {
            // Parse turns a value into the field's type. Numbers use the invariant culture. An
            // array value is split on commas and each item is parsed as the element type, e.g.
            // "Up,Left" for an enum array.
            if (type == typeof(float)) { return Number(value); }
            if (type == typeof(int)) { return int.Parse(value); }
            if (type == typeof(bool)) { return bool.Parse(value); }
            if (type.IsEnum) { return Enum.Parse(type, value); }
            if (type.IsArray)
            {
                string[] items = value.Split(',');
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) { array.SetValue(Parse(type.GetElementType(), items[i]), i); }
                return array;
            }
            // Any other type is read as the name of a scene object: the GameObject itself, or its
            // component of the field's type.
            GameObject go = GameObject.Find(value) ?? throw new ArgumentException("no object " + value);
            return type == typeof(GameObject) ? go : go.GetComponent(type);
        }

        // What the screen shows: texts, images, the level's objects and animations, the sounds and addresses since the last show
        private void Show()
        {
            _out.AppendLine("scene " + Scene);
            // Only active objects are printed, in creation order. One object can print several
            // lines: text, image, level object and animation.
            foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
            {
                Text text = go.GetComponent<Text>();
                if (text != null) { _out.AppendLine("text " + go.name + ": " + text.text); }

                Image image = go.GetComponent<Image>();
                if (image != null)
                {
                    Vector3 p = image.transform.localPosition;
                    // An image at the local origin prints no position; one at (30, 0) prints " at
                    // 30,0".
                    string at = p.x == 0f && p.y == 0f ? "" : " at " + Number(p.x) + "," + Number(p.y);
                    _out.AppendLine("image " + go.name + ": " + (image.sprite == null ? "-" : image.sprite.name) + at);
                }

                MonoBehaviour logic = go.GetComponents<MonoBehaviour>().FirstOrDefault(IsLevelObject);
                // An object counts here if it has a behaviour that IsLevelObject accepts, or if
                // its parent is named PlacerLobs, in which case it prints as "tile". The position
                // shown is world x and z.
                if (logic != null || go.transform.parent != null && go.transform.parent.gameObject.name == "PlacerLobs")
                {
                    Vector3 p = go.transform.position;
                    _out.AppendLine((logic == null ? "tile" : logic.GetType().Name) + " " + go.name + " at " + Number(p.x) + "," + Number(p.z) + State(logic));
                }

                Animator anim = go.GetComponent<Animator>();
                // An animator is printed only once there is something to show: a trigger was set,
                // a bool is true, or it was disabled. Only the last trigger is named, and Show
                // never clears triggers, so it keeps printing.
                if (anim != null && (anim.Triggers.Count > 0 || anim.Bools.ContainsValue(true) || !anim.enabled))
                {
                    IEnumerable<string> state = anim.Bools.Where(b => b.Value).Select(b => b.Key);
                    if (anim.Triggers.Count > 0) { state = state.Append("last " + anim.Triggers[anim.Triggers.Count - 1]); }
                    if (!anim.enabled) { state = state.Append("stopped"); }
                    _out.AppendLine("anim " + go.name + ": " + string.Join(", ", state));
                }
            }

            // The mute line is printed on every show while the volume is 0.
            if (AudioListener.volume == 0f) { _out.AppendLine("sound muted"); }
            // Sources on inactive objects are included here too. Played clips and opened URLs are
            // cleared after printing, so each show lists only what happened since the previous
            // one.
            foreach (AudioSource source in Engine.Objects.SelectMany(o => o.GetComponents<AudioSource>()))
            {
                foreach (AudioClip clip in source.Played) { _out.AppendLine("sound " + clip.name); }
                source.Played.Clear();
            }
            foreach (string url in Engine.OpenedUrls) { _out.AppendLine("url " + url); }
            Engine.OpenedUrls.Clear();
        }

        private static bool IsLevelObject(MonoBehaviour b)
        {
            // Any behaviour whose class name ends in Logic counts, plus HeroMan and MarkerPointer.
            return b.GetType().Name.EndsWith("Logic") || b is HeroMan || b is MarkerPointer;
        }

        private static string State(MonoBehaviour logic)
        {
            // State adds a door's open or closed state, or the directions a stop allows in Up,
            // Right, Down, Left order, e.g. " allows Right,Down". Anything else, including a tile
            // with null logic, adds nothing.
            if (logic is DoorLogic door) { return door.IsOpen ? " open" : " closed"; }
            if (!(logic is StopLogic stop)) { return ""; }
            string[] ways = { stop.CanMoveUp ? "Up" : null, stop.CanMoveRight ? "Right" : null, stop.CanMoveDown ? "Down" : null, stop.CanMoveLeft ? "Left" : null };
            return " allows " + string.Join(",", ways.Where(w => w != null));
        }

        private IEnumerable<T> Active<T>()
        {
            // Components of type T on active objects, in creation order; whether a component is
            // enabled is not checked.
            return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>());
        }

        private static float Number(string value)
        {
            // The invariant culture makes "0.5" parse the same on any locale.
            return float.Parse(value, CultureInfo.InvariantCulture);
        }

        private static string Number(float value)
        {
            // At most two decimals, with trailing zeros dropped: 3.456 prints as 3.46 and 2.0 as
            // 2.
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }
    }
}
