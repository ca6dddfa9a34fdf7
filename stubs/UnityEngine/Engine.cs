// Stand-in for the Unity engine's services: Debug, PlayerPrefs (kept in memory), Random, Screen,
// Input, Application, AudioSource (prints what plays), the inspector attributes, and Scene, the part
// a host uses to play the engine: its root objects, one frame of Update, and a clean slate.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> Ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Ints.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value) => Ints[key] = value;

        public static bool HasKey(string key) => Ints.ContainsKey(key);

        public static void DeleteAll() => Ints.Clear();
    }

    public static class Random
    {
        private static readonly System.Random Generator = new System.Random();

        public static int Range(int min, int max) => Generator.Next(min, max);
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;

        public static int height { get; set; } = 1080;
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        internal static KeyCode Pressed;

        public static bool GetKeyDown(KeyCode key) => key == Pressed;

        public static void PressKey(KeyCode key) => Pressed = key;
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public class AudioSource : MonoBehaviour
    {
        public float volume { get; set; } = 1;

        public void Play()
        {
            var path = gameObject.name;
            for (var parent = transform.parent; parent != null; parent = parent.parent)
            {
                path = parent.name + "/" + path;
            }
            Debug.Log($"plays {path} at volume {volume}");
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class Header : Attribute
    {
        public Header(string header)
        {
        }
    }

    public static class Scene
    {
        public static readonly List<GameObject> Roots = new List<GameObject>();

        /// <summary>
        /// Sends Update to every shown object, then lets go of the key pressed for this frame.
        /// </summary>
        public static void Frame()
        {
            foreach (var root in Roots.ToArray())
            {
                root.BroadcastMessage("Update");
            }
            Input.Pressed = KeyCode.None;
        }

        public static void Clear()
        {
            Roots.Clear();
            PlayerPrefs.DeleteAll();
            Input.Pressed = KeyCode.None;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Screen.width = 1920;
            Screen.height = 1080;
        }
    }
}
