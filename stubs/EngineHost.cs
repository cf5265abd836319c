// A stand-in for the Unity engine: the frame loop, scenes, taps and keys, driven by a host program
// in place of the engine's player. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        // One frame is 1/32 s of game time, a step that adds up without rounding.
        public const float FrameTime = 1f / 32;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static double clock;
        internal static int frame;
        internal static string sceneName;

        public static bool QuitRequested { get; internal set; }
        public static IEnumerable<GameObject> Roots => roots.ToArray();

        // Clears the world, time, keys, PlayerPrefs and the ad outcome; registered scenes stay.
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) go.Kill();
            coroutines.Clear();
            keysDown.Clear();
            PlayerPrefs.DeleteAll();
            clock = 0;
            frame = 0;
            QuitRequested = false;
            Advertisements.Advertisement.outcome = Advertisements.ShowResult.Finished;
        }

        public static void Scene(string name, Action build) => scenes[name] = build;

        // A Resources path's asset; a GameObject stays out of the scene, as a prefab does.
        public static void Asset(string path, Object asset)
        {
            if (asset is GameObject go) roots.Remove(go);
            Resources.assets[path] = asset;
        }

        internal static void Load(string name)
        {
            foreach (GameObject go in roots.Where(go => !go.kept).ToArray()) go.Kill();
            sceneName = name;
            scenes[name]();
        }

        public static void Press(KeyCode key) => keysDown.Add(key);

        // A tap reaches the object only where it has an enabled BoxCollider2D.
        public static bool Tap(GameObject go)
        {
            BoxCollider2D collider = go?.GetComponent<BoxCollider2D>();
            if (go == null || !go.activeInHierarchy || collider == null || !collider.enabled) return false;
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
                Call(b, "OnMouseDown");
            return true;
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += FrameTime) Frame();
        }

        // Start once before the first Update, Update on active enabled behaviours, then coroutines.
        public static void Frame()
        {
            clock += FrameTime;
            frame++;
            MonoBehaviour[] live = Active().SelectMany(go => go.GetComponents<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
                if (Runs(b)) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in live)
                if (Runs(b) && b.started) Call(b, "Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (coroutines.Contains(c) && frame >= c.resumeFrame && clock >= c.resumeAt) c.Step();
            }
            keysDown.Clear();
        }

        static bool Runs(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        internal static IEnumerable<GameObject> Active()
        {
            var stack = new Stack<GameObject>(roots.Where(go => go.activeSelf).Reverse());
            while (stack.Count > 0)
            {
                GameObject go = stack.Pop();
                yield return go;
                for (int i = go.transform.children.Count - 1; i >= 0; i--)
                    if (go.transform.children[i].gameObject.activeSelf) stack.Push(go.transform.children[i].gameObject);
            }
        }

        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // Calls a script method by name, private or not, where the script has one; an exception is
        // logged and the frame goes on.
        internal static bool Call(object target, string name, object value, out object result)
        {
            result = null;
            MethodInfo m = target.GetType().GetMethods(Any).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            if (m == null) return false;
            try { result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return true;
        }

        internal static void Call(object target, string name) => Call(target, name, null, out _);
    }
}
