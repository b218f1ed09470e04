// Stand-in for the engine's static services: time, randomness, logging, saved data and input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 1f / Host.FramesPerSecond;
        public static float time => (float)Host.frame / Host.FramesPerSecond;
        public static float timeSinceLevelLoad => time;
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>
        /// max is excluded.
        /// </summary>
        public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        /// <summary>
        /// Nothing renders here, so the line is not drawn.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    /// <summary>
    /// Ints kept in PlayerPrefs.txt (key=value a line) in the working directory, read at first use
    /// and written on each change.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Where(l => l.Contains('=')).ToDictionary(l => l[..l.LastIndexOf('=')], l => int.Parse(l[(l.LastIndexOf('=') + 1)..]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var value) ? value : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(FileName, values.Select(p => p.Key + "=" + p.Value));
    }

    public enum KeyCode
    {
        Delete,
        P,
    }

    /// <summary>
    /// Keys and axes are what the host sets: a key is down for one frame, an axis holds its value.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
    }

    public class Sprite : Object
    {
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    // Stand-in: reads the same axes as the engine's Input.
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) => UnityEngine.Input.GetAxis(name);
    }
}

namespace UnityEngine.UI
{
    // Stand-in UI widgets: the values a player would see, nothing drawn.
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color;
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    // Placeholder: the namespace is only named in a using line.
    public static class SceneManager
    {
    }
}

namespace XInputDotNetPure
{
    // Placeholder: the namespace is only named in a using line.
    public static class GamePad
    {
    }
}
