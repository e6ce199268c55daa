// Stand-in for Unity's engine (UnityEngine), not the engine itself: time, input, levels, resources
// and the log, as plain state that Engine and the host set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        private static float _timeScale = 1;

        /// <summary>
        /// Scaled seconds of the current frame.
        /// </summary>
        public static float deltaTime { get; internal set; }

        /// <summary>
        /// Scaled seconds since the run began.
        /// </summary>
        public static float time { get; internal set; }

        public static int frameCount { get; internal set; }

        public static float fixedDeltaTime { get { return 0.02f; } }

        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = value; }
        }
    }

    public static class Application
    {
        /// <summary>
        /// Where saves go; the host sets it.
        /// </summary>
        public static string persistentDataPath = Environment.CurrentDirectory;

        public static bool isEditor { get { return false; } }

        public static bool isPlaying { get { return true; } }

        public static string loadedLevelName { get; internal set; }

        /// <summary>
        /// The loaded level's index in Engine.Levels.
        /// </summary>
        public static int loadedLevel { get { return Engine.Levels.IndexOf(loadedLevelName); } }

        /// <summary>
        /// At the end of the frame every object not kept by DontDestroyOnLoad goes and the level
        /// counts as loaded; the host then builds it.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Engine.pendingLevel = name;
        }

        public static void LoadLevel(int index)
        {
            LoadLevel(Engine.Levels[index]);
        }
    }

    public enum KeyCode
    {
        Escape
    }

    /// <summary>
    /// Key, button and axis state that the host sets; keys and button presses last one frame.
    /// </summary>
    public static class Input
    {
        private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
        private static readonly HashSet<string> _buttons = new HashSet<string>();
        private static readonly HashSet<string> _buttonsDown = new HashSet<string>();
        private static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();

        public static float GetAxis(string axisName)
        {
            float value;
            return _axes.TryGetValue(axisName, out value) ? value : 0;
        }

        public static bool GetButton(string buttonName)
        {
            return _buttons.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return _buttonsDown.Contains(buttonName);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _keysDown.Contains(key);
        }

        public static void SetAxis(string axisName, float value)
        {
            _axes[axisName] = value;
        }

        public static void SetButton(string buttonName, bool held)
        {
            if (held && _buttons.Add(buttonName))
            {
                _buttonsDown.Add(buttonName);
            }
            else if (!held)
            {
                _buttons.Remove(buttonName);
            }
        }

        public static void PressKey(KeyCode key)
        {
            _keysDown.Add(key);
        }

        internal static void EndFrame()
        {
            _buttonsDown.Clear();
            _keysDown.Clear();
        }

        internal static void Clear()
        {
            _axes.Clear();
            _buttons.Clear();
            EndFrame();
        }
    }

    public static class Resources
    {
        /// <summary>
        /// The art and prefabs are missing, so each path answers a blank placeholder prefab named
        /// after its last part.
        /// </summary>
        public static Object Load(string path)
        {
            return new GameObject(path.Substring(path.LastIndexOf('/') + 1), false);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        public static float Range(float min, float max)
        {
            return min + (float)_random.NextDouble() * (max - min);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public sealed class Coroutine
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }
}
