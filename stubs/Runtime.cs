// Stand-in for the Unity engine's runtime services (Time, Input, Screen, Application, PlayerPrefs,
// Debug, Resources, yield instructions, attributes) and for the device (joystick names, touches,
// Android build fields, Social UI): state that the host sets, read as the scripts expect.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeValue, unscaledTimeValue;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get { return (float)timeValue; } }
        public static float unscaledTime { get { return (float)unscaledTimeValue; } }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            timeValue = unscaledTimeValue = 0;
            deltaTime = unscaledDeltaTime = 0;
            timeScale = 1;
            frameCount = 0;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode { A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    /// <summary>The device's input: the host presses and releases; "Down" is true on the frame of the press.</summary>
    public static class Input
    {
        private static string[] joystickNames = new string[0];
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly HashSet<string> buttons = new HashSet<string>(), buttonsBefore = new HashSet<string>();
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
        private static readonly HashSet<int> mouse = new HashSet<int>(), mouseBefore = new HashSet<int>();

        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }

        public static string[] GetJoystickNames() { return (string[])joystickNames.Clone(); }
        /// <summary>
        /// A button or axis name the host has not set gives false or 0 here. Unity throws an
        /// ArgumentException for a name not defined in its input settings. Unity's GetAxis also
        /// smooths the value, while this stub returns it exactly as set.
        /// </summary>
        public static bool GetButton(string name) { return buttons.Contains(name); }
        public static bool GetButtonDown(string name) { return buttons.Contains(name) && !buttonsBefore.Contains(name); }
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return mouse.Contains(button) && !mouseBefore.Contains(button); }
        public static bool anyKeyDown { get { return keys.Except(keysBefore).Any() || mouse.Except(mouseBefore).Any(); } }

        // The host's side: what the player does with the device.
        public static void SetJoystickNames(params string[] names) { joystickNames = names; }
        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static void SetButton(string name, bool down) { Set(buttons, name, down); }
        public static void SetKey(KeyCode key, bool down) { Set(keys, key, down); }
        public static void SetMouseButton(int button, bool down) { Set(mouse, button, down); }

        private static void Set<T>(HashSet<T> set, T item, bool down)
        {
            if (down) set.Add(item);
            else set.Remove(item);
        }

        internal static void EndFrame()
        {
            buttonsBefore.Clear(); buttonsBefore.UnionWith(buttons);
            keysBefore.Clear(); keysBefore.UnionWith(keys);
            mouseBefore.Clear(); mouseBefore.UnionWith(mouse);
        }

        internal static void Reset()
        {
            joystickNames = new string[0];
            axes.Clear();
            buttons.Clear(); buttonsBefore.Clear();
            keys.Clear(); keysBefore.Clear(); mouse.Clear(); mouseBefore.Clear();
            mousePosition = Vector3.zero;
            touches = new Touch[0];
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    /// <summary>Opening an address is recorded and printed: there is no browser here.</summary>
    public static class Application
    {
        public static readonly List<string> openedURLs = new List<string>();
        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Console.WriteLine("[Application] open " + url);
        }
    }

    /// <summary>The platform's social UI (achievements, leaderboards): recorded and printed, no sign-in service.</summary>
    public static class Social
    {
        public static readonly List<string> shown = new List<string>();
        public static void ShowAchievementsUI() { Show("achievements"); }
        public static void ShowLeaderboardUI() { Show("leaderboards"); }
        private static void Show(string what)
        {
            shown.Add(what);
            Console.WriteLine("[Social] show " + what);
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class LayerMask
    {
        private static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(builtIn, layerName); }
    }

    /// <summary>A Java class's static fields on the device: the host sets them, the scripts read them.</summary>
    public class AndroidJavaObject
    {
        internal static readonly Dictionary<string, object> statics = new Dictionary<string, object>();
        private readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        /// <summary>
        /// A field the host has not set gives default(T), where Unity's call into Java fails on a
        /// field that does not exist.
        /// </summary>
        public T GetStatic<T>(string fieldName) { return statics.TryGetValue(className + "." + fieldName, out object v) ? (T)v : default(T); }
        public void SetStatic<T>(string fieldName, T value) { statics[className + "." + fieldName] = value; }
        public void Dispose() { }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public class Sprite : Object { }

    /// <summary>
    /// Reads the Resources folder copied beside the running assembly: .csv/.txt give a TextAsset,
    /// .png a Sprite, .prefab an empty GameObject (blank placeholder art); a missing file gives null.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out Object asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".csv")) asset = new TextAsset(File.ReadAllText(file + ".csv"));
            else if (File.Exists(file + ".txt")) asset = new TextAsset(File.ReadAllText(file + ".txt"));
            else if (File.Exists(file + ".png")) asset = new Sprite();
            else if (File.Exists(file + ".prefab")) asset = new GameObject(Path.GetFileName(path), true);
            else return null;
            asset.name = Path.GetFileName(path);
            return loaded[path] = asset;
        }
    }

    public class YieldInstruction { }

    /// <summary>Waits the given seconds of scaled time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Waits while keepWaiting is true, checked once a frame.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type required;
        public RequireComponent(Type required) { this.required = required; }
    }
}
