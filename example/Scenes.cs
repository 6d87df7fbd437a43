// The example's scenes, built in code as the Unity scenes held them. Art and sounds are blank placeholders named after
// their field; UI that the game shows itself starts hidden; references between level objects are set by hand.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Stores;
using UnityEngine;
using UnityEngine.UI;

namespace Digo.Example
{
    /// <summary>
    /// Each Build makes a scene's objects in Engine.Objects: a controller whose empty public fields
    /// Fill turns into child objects, plus level objects placed with colliders. Build does not wake
    /// anything; the host awakens the whole scene afterwards.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Fill creates these fields' objects inactive. The object takes the field's name, so these
        /// strings must match the field names.
        /// </summary>
        private static readonly HashSet<string> Hidden = new HashSet<string>
        {
            "PanelOptions", "PanelFriend", "PanelLives", "PanelRate", "PanelPause", "PanelLose", "PanelWin",
            "PanelTutorial", "PanelIntro", "Substrate", "LngRusBtn", "LngEngBtn", "TutorialBtn", "AdvBtn",
            "ExitOpenTxt", "PrizeTime5Txt", "PrizeTime15Txt", "PrizeTime30Txt", "HurryupTxt"
        };
        /// <summary>
        /// Field names on ObjectBuilderScript, set by reflection; each gets a bare object made into
        /// a prefab.
        /// </summary>
        private static readonly string[] Tiles = { "LobDirectPref", "LobTurnPref", "LobCrossPref", "LobStopPref", "LobFourPref", "LobNonePref" };
        /// <summary>
        /// Reset on each Build, it numbers placed objects so their names are unique, e.g.
        /// StopLogic_1, StopLogic_2. Prefabs made through Place use up numbers too.
        /// </summary>
        private static int _placed;

        public static void Build(string scene)
        {
            _placed = 0;
            int level;
            if (scene == "Main")
            {
                Fill(Controller<MainController>("MainController"));
            }
            else if (scene == "Map")
            {
                BuildMap();
            }
            else if (scene == "Tutorial" || scene.StartsWith("Level") && int.TryParse(scene.Substring(5), out level) && level >= 1 && level <= 16)
            {
                BuildLevel(scene == "Tutorial");
            }
            else
            {
                throw new ArgumentException("no scene " + scene);
            }
        }

        // A level object at grid position (x, z), with its collider: a circle in the ground plane
        public static Component Place(Type type, float x, float z)
        {
            GameObject go = new GameObject(type.Name + "_" + (++_placed));
            go.transform.localPosition = new Vector3(x, 0f, z);
            Component c = go.AddComponent(type);
            // Doors and FiendLogic get no collider. The hero, running enemies and rolling stones
            // get a solid circle of 0.5; everything else gets a trigger of 0.1, so the hero
            // touches a key within 0.5 + 0.1 = 0.6.
            if (type != typeof(DoorLogic) && type != typeof(FiendLogic))
            {
                bool solid = type == typeof(HeroMan) || type == typeof(EnemyRunLogic) || type == typeof(RollstoneLogic);
                Collider collider = go.AddComponent<Collider>();
                collider.isTrigger = !solid;
                collider.radius = solid ? 0.5f : 0.1f;
            }
            // Fill runs after the component is added, so the component's fields become children of
            // this object.
            Fill(c);
            return c;
        }

        private static T Controller<T>(string name) where T : Component
        {
            GameObject go = new GameObject(name);
            // The controller's object also carries an AudioSource.
            go.AddComponent<AudioSource>();
            return go.AddComponent<T>();
        }

        private static void BuildMap()
        {
            MapController map = Controller<MapController>("MapController");
            Fill(map);
            // The map's point images are laid out 10 apart by the number in the field name:
            // PointLevel3 goes to x = 10 * (3 + 1) = 40. Only CurrentPoint stays active.
            foreach (FieldInfo f in typeof(LevelPointsPanelUI).GetFields().Where(f => f.FieldType == typeof(Image)))
            {
                Image point = (Image)f.GetValue(map.PointsPlace);
                if (f.Name.StartsWith("PointLevel"))
                {
                    point.transform.localPosition = new Vector3(10 * (int.Parse(f.Name.Substring(10)) + 1), 0f, 0f);
                }
                point.gameObject.SetActive(f.Name == "CurrentPoint");
            }
            // The purchaser sits on an object tagged ZePurch.
            new GameObject("ZePurch") { tag = "ZePurch" }.AddComponent<ZePurchaser>();
        }

        // Start at (0, 0) running right, two keys on the way to a turn that needs Down, the third key, the exit
        private static void BuildLevel(bool tutorial)
        {
            // These two prefabs are registered in Engine.Prefabs under these keys before the
            // controller is built.
            Engine.Prefabs["Prefabs/HeroPref"] = Prefab(typeof(HeroMan), "HeroPref");
            Engine.Prefabs["Prefabs/Traps/rollstonePref"] = Prefab(typeof(RollstoneLogic), "rollstonePref");
            new GameObject("Enemies");

            LevelContoller level = Controller<LevelContoller>("LevelController");
            level.gameObject.tag = "LevelController";
            level.TotalTime = 40f;
            level.Tutorial = tutorial;
            Fill(level);
            level.CameraLogic.transform.localPosition = new Vector3(20f, 20f, 0f);
            foreach (Image key in new[] { level.PanelAction.Key1Img, level.PanelAction.Key2Img, level.PanelAction.Key3Img })
            {
                // Fill gives these images no Animator, so one is added to each key.
                key.gameObject.AddComponent<Animator>();
            }

            // Stop takes x, z, then Up, Right, Down, Left. The start allows only Right, the turn
            // at (0, 6) allows Down or Left, and the stop at the exit allows only Up.
            Stop(0, 0, false, true, false, false);
            Stop(0, 6, false, false, true, true);
            Stop(6, 6, true, false, false, false);
            Place(typeof(GoldKeyLogic), 0, 2);
            Place(typeof(GoldKeyLogic), 0, 4);
            Place(typeof(GoldKeyLogic), 3, 6);
            level.ExitLogic = (ExitLogic)Place(typeof(ExitLogic), 6, 6);
            // The exit is wired to the controller here; Fill only creates art and UI fields.
            level.ExitLogic.Controller = level;
            if (tutorial)
            {
                ((TutorialPointLogic)Place(typeof(TutorialPointLogic), 0, 1)).TutorialNum = 5;
                ((TutorialPointLogic)Place(typeof(TutorialPointLogic), 0, 3)).TutorialNum = 2;
            }

            // Each builder prefab is a placed object taken out of the scene with its children, so
            // it never runs or prints.
            ObjectBuilderScript builder = new GameObject("ObjectBuilder").AddComponent<ObjectBuilderScript>();
            builder.StopPref = Prefab(typeof(StopLogic), "StopPref");
            builder.JumperPref = Prefab(typeof(JumperLogic), "JumperPref");
            builder.ThornsPref = Prefab(typeof(TrapHlopLogic), "ThornsPref");
            builder.BtnDoorPref = Prefab(typeof(GroundButtonLogic), "BtnDoorPref");
            builder.BtnJumperPref = Prefab(typeof(ButtonJumpLogic), "BtnJumperPref");
            builder.DoorPref = Prefab(typeof(DoorLogic), "DoorPref");
            foreach (string tile in Tiles)
            {
                typeof(ObjectBuilderScript).GetField(tile).SetValue(builder, Engine.MakePrefab(new GameObject(tile)));
            }
            // Fill runs last. The prefab fields set above are kept, since Fill only fills null
            // fields.
            Fill(builder);
        }

        private static void Stop(float x, float z, bool up, bool right, bool down, bool left)
        {
            StopLogic stop = (StopLogic)Place(typeof(StopLogic), x, z);
            stop.CanMoveUp = up;
            stop.CanMoveRight = right;
            stop.CanMoveDown = down;
            stop.CanMoveLeft = left;
        }

        private static GameObject Prefab(Type type, string name)
        {
            // Place gives the prefab its collider and filled fields. It is then renamed and
            // removed from Engine.Objects by MakePrefab.
            GameObject go = Place(type, 0, 0).gameObject;
            go.name = name;
            return Engine.MakePrefab(go);
        }

        // Fills a component's empty fields of UI, art and sound with fresh objects, children of its own
        private static void Fill(Component owner)
        {
            Type ownerType = owner.GetType();
            // Types ending in UI or Controller count as UI owners, and their GameObject fields
            // also get an Image.
            bool ui = ownerType.Name.EndsWith("UI") || ownerType.Name.EndsWith("Controller");
            foreach (FieldInfo f in ownerType.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type t = f.FieldType;
                // Fields already set are left alone, so values assigned before Fill stay.
                if (f.GetValue(owner) != null)
                {
                    continue;
                }
                if (t == typeof(AudioClip))
                {
                    f.SetValue(owner, new AudioClip { name = f.Name });
                }
                else if (t == typeof(Sprite))
                {
                    f.SetValue(owner, new Sprite { name = f.Name });
                }
                else if (t == typeof(GUIStyle))
                {
                    f.SetValue(owner, new GUIStyle());
                }
                else if (t == typeof(Animator))
                {
                    // Every Animator field uses the owner object's one animator, made on first
                    // need.
                    f.SetValue(owner, owner.gameObject.GetComponent<Animator>() ?? owner.gameObject.AddComponent<Animator>());
                }
                else if (t == typeof(GameObject) || t == typeof(Text) || t == typeof(Image) || t == typeof(ParticleSystem)
                    || t == typeof(MarkerPointer) || t == typeof(LevelCameraLogic) || t.Name.EndsWith("UI"))
                {
                    GameObject go = new GameObject(f.Name);
                    go.transform.SetParent(owner.transform);
                    go.SetActive(!Hidden.Contains(f.Name));
                    // ImageButtonUI and ToggleImageButtonUI read the Image on their own object
                    // when they set a sprite, so one is added.
                    if (t == typeof(ImageButtonUI) || t == typeof(ToggleImageButtonUI) || t == typeof(GameObject) && ui)
                    {
                        go.AddComponent<Image>();
                    }
                    if (t == typeof(GameObject))
                    {
                        f.SetValue(owner, go);
                        continue;
                    }
                    Component c = go.AddComponent(t);
                    // Behaviours are filled recursively, so a panel's Substrate, texts and buttons
                    // get objects too; Text and Image are not filled.
                    if (c is MonoBehaviour) { Fill(c); }
                    f.SetValue(owner, c);
                }
            }
        }
    }
}
