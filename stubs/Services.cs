// Stand-in for Unity: debug output, time, keys, PlayerPrefs, layers, and the device and platform
// services (URL opener, leaderboard, speaker), which print what they are asked to do.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        /// <summary>
        /// Editor gizmos: nothing is drawn here.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 direction, Color color, float duration)
        {
        }
    }

    public static class Time
    {
        public static float deltaTime => 1 / 60f;
    }

    public enum KeyCode
    {
        S,
        W,
        DownArrow,
        UpArrow,
    }

    public static class Input
    {
        internal static KeyCode[] down = new KeyCode[0];

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class PlayerPrefs
    {
        static System.Collections.Generic.Dictionary<string, int> ints = new System.Collections.Generic.Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public struct LayerMask
    {
        /// <summary>
        /// The layer's number from the game's settings file (ProjectSettings/TagManager.txt), or -1.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            foreach (string line in Resources.ReadText("TagManager", out _).Split('\n'))
            {
                string[] parts = line.Trim().Split(' ', 2);
                if (parts.Length == 2 && parts[1] == layerName)
                {
                    return int.Parse(parts[0]);
                }
            }
            return -1;
        }
    }

    public enum SystemLanguage
    {
        Chinese,
        English,
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("Application: open " + url);
    }

    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("Social: report " + score + " to " + board);
            callback(true);
        }
    }

    /// <summary>
    /// Blank placeholders: the game has no art or sound here, only the names it asks for.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("AudioSource: play " + clip.name);
    }
}
