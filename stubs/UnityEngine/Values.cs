// Stand-in for the Unity engine: values, time, input, saved settings, the log and the components
// that only show or play something (each logs one line of what it would play or show).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }
    }

    public struct Quaternion
    {
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0f, 1f); }
    }

    public static class Random
    {
        static System.Random source = new System.Random();

        public static void InitState(int seed) { source = new System.Random(seed); }
        public static int Range(int min, int max) { return source.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
    }

    /// <summary>
    /// A fixed frame step; deltaTime and time follow timeScale.
    /// </summary>
    public static class Time
    {
        /// <summary>
        /// Each frame advances a fixed 0.02 seconds times timeScale, unlike Unity, where deltaTime
        /// is the measured frame time.
        /// </summary>
        internal const float step = 0.02f;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        // The host presses a key; it is down during the next frame.
        public static void Press(KeyCode key) { pressed.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory only, whereas Unity's PlayerPrefs persist between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) { return ints.TryGetValue(key, out int value) ? value : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Debug
    {
        public static readonly List<string> lines = new List<string>();

        public static void Log(object message)
        {
            // A null message throws here, while Unity logs it as Null.
            lines.Add(message.ToString());
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
    }

    public class Sprite : Object
    {
    }

    public class Collider2D : Component
    {
    }

    public class ParticleSystem : Component
    {
        public void Play() { Debug.Log("ParticleSystem " + gameObject.name + " plays at " + transform.position); }
    }

    public class Animator : Component
    {
        public void SetTrigger(string name) { Debug.Log("Animator " + gameObject.name + " trigger " + name); }
    }

    public class AudioSource : Component
    {
        public string clip;
        /// <summary>
        /// This stays true after Play until Stop is called, whereas Unity's turns false once a
        /// non-looping clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("AudioSource plays " + clip);
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log("AudioSource stops " + clip);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount;
    }

    public class Button : Component
    {
        public Image image { get { return GetComponent<Image>(); } }
    }
}
