// A stand-in for the Unity engine: the host's side of it, which a start or a test drives in place of
// the engine's player loop, scene files and input devices.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Host {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static readonly HashSet<string> keys = new HashSet<string>();
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static GameObject clicked;
        internal static int loading = -1;

        /// <summary>
        /// The scene loaded last.
        /// </summary>
        public static int scene { get; private set; }

        /// <summary>
        /// Every object of the scene, active or not, in the order they were made.
        /// </summary>
        public static IEnumerable<GameObject> Objects {
            get { return objects; }
        }

        /// <summary>
        /// The builder makes the scene's objects in place of the engine's scene file.
        /// </summary>
        public static void AddScene(int index, Action build) {
            builders[index] = build;
        }
        /// <summary>
        /// Starts the game at a scene as a new run would: every object of an earlier run goes, kept
        /// ones too, time runs at full speed and the prefs are read from their file again.
        /// </summary>
        public static void StartGame(int index) {
            foreach (GameObject o in objects) {
                Discard(o);
            }
            objects.Clear();
            destroying.Clear();
            coroutines.Clear();
            keys.Clear();
            clicked = null;
            loading = -1;
            Time.timeScale = 1;
            PlayerPrefs.Read();
            Load(index);
        }
        /// <summary>
        /// A prefab: an asset that can be instantiated, outside the scene.
        /// </summary>
        public static GameObject Prefab(string name) {
            return new GameObject(name, true);
        }
        /// <summary>
        /// The key reads true from Input.GetKeyDown during the next frame.
        /// </summary>
        public static void PressKey(string name) {
            keys.Add(name);
        }
        /// <summary>
        /// A mouse click on the object, given during the next frame.
        /// </summary>
        public static void Click(GameObject target) {
            clicked = target;
        }
        /// <summary>
        /// One frame of the given length in seconds: input, Start, Update, coroutines, OnGUI, then
        /// the frame's destroys and scene load.
        /// </summary>
        public static void Frame(float seconds) {
            Time.deltaTime = seconds * Time.timeScale;
            List<(MonoBehaviour owner, IEnumerator routine)> running = coroutines.ToList();
            if (clicked != null && clicked.activeInHierarchy && clicked.GetComponent<BoxCollider2D>() is BoxCollider2D collider && collider.enabled) {
                clicked.SendMessage("OnMouseDown");
            }
            clicked = null;
            List<MonoBehaviour> scripts = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started && Live(s)).ToList()) {
                script.started = true;
                Call(script, "Start");
            }
            foreach (MonoBehaviour script in scripts.Where(s => s.started && Live(s)).ToList()) {
                Call(script, "Update");
            }
            foreach ((MonoBehaviour owner, IEnumerator routine) in running) {
                if (!coroutines.Contains((owner, routine))) {
                    continue;
                }
                if (!Live(owner) || !Guard(routine.MoveNext)) {
                    coroutines.Remove((owner, routine));
                }
            }
            foreach (MonoBehaviour script in scripts.Where(Live).ToList()) {
                Call(script, "OnGUI");
            }
            keys.Clear();
            foreach (GameObject o in destroying.ToList()) {
                Remove(o);
            }
            destroying.Clear();
            if (loading >= 0) {
                int index = loading;
                loading = -1;
                objects.Where(o => !Kept(o)).ToList().ForEach(Remove);
                Load(index);
            }
        }

        static void Load(int index) {
            scene = index;
            building = true;
            builders[index]();
            building = false;
            foreach (GameObject o in objects.ToList()) {
                Wake(o);
            }
        }
        /// <summary>
        /// Awake, once, for each script of an object of the scene that is active in the hierarchy, and
        /// of its children.
        /// </summary>
        internal static void Wake(GameObject o) {
            if (building || o.asset || o.destroyed || !o.activeInHierarchy) {
                return;
            }
            foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().Where(s => !s.awoken).ToList()) {
                script.awoken = true;
                Call(script, "Awake");
            }
            foreach (Transform child in o.transform.children.ToList()) {
                Wake(child.gameObject);
            }
        }
        /// <summary>
        /// Calls a script's message by name, public or private. An exception is written out and the
        /// game goes on, as in the engine's console.
        /// </summary>
        internal static object Call(MonoBehaviour script, string name) {
            Type type = script.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method)) {
                method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                methods[(type, name)] = method;
            }
            object result = null;
            if (method != null) {
                Guard(() => { result = method.Invoke(script, null); return true; });
            }
            return result;
        }
        internal static bool Guard(Func<bool> step) {
            try {
                return step();
            }
            catch (Exception e) {
                Console.Error.WriteLine((e as TargetInvocationException)?.InnerException ?? e);
                return false;
            }
        }

        static bool Live(MonoBehaviour script) {
            return !script.destroyed && script.gameObject.activeInHierarchy && script.enabled;
        }
        static bool Kept(GameObject o) {
            return o.transform.parent == null ? o.kept : Kept(o.transform.parent.gameObject);
        }
        static void Remove(GameObject o) {
            if (o.destroyed) {
                return;
            }
            o.transform.SetParent(null);
            foreach (Transform child in o.transform.children.ToList()) {
                Remove(child.gameObject);
            }
            objects.Remove(o);
            Discard(o);
        }
        static void Discard(GameObject o) {
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
        }
    }
}
