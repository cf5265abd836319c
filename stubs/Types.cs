// A stand-in for the Unity engine: its value types, statics and the components the game uses.
// Not the engine; only the members the game calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    }

    public static class Mathf
    {
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Sin(float f) => (float)Math.Sin(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// Never returns max, since NextDouble stays below 1; Unity's float Range can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float time => (float)EngineHost.clock;
        /// <summary>
        /// Fixed at 1/32 s; in Unity it is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => EngineHost.FrameTime;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => EngineHost.keysDown.Contains(key);
    }

    public static class Application
    {
        public static void Quit() => EngineHost.QuitRequested = true;
    }

    // Writes to standard error, so the log stays apart from what a host prints.
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        public static bool HasKey(string key) => strings.ContainsKey(key);
        public static string GetString(string key) => strings.TryGetValue(key, out string v) ? v : "";
        public static void SetString(string key, string value) => strings[key] = value;
        public static void DeleteAll() => strings.Clear();
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static Object Load(string path) => assets.TryGetValue(path, out Object o) ? o : null;
        public static Object Load(string path, Type systemTypeInstance) =>
            systemTypeInstance.IsInstanceOfType(Load(path)) ? Load(path) : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        // The last clip given to PlayOneShot, for a host to read.
        public AudioClip oneShot { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop; in Unity it turns false when a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => oneShot = clip;
    }

    public class Animator : Behaviour
    {
        // The state last played, for a host to read.
        public string state { get; private set; }
        public void Play(string stateName) => state = stateName;
    }

    public class BoxCollider2D : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    // LoadScene destroys every object not kept by DontDestroyOnLoad and builds the named scene.
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = EngineHost.sceneName };
        /// <summary>
        /// Loads at once, inside the calling method; Unity's LoadScene completes in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) => EngineHost.Load(sceneName);
    }
}
