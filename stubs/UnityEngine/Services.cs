// Stand-in for the Unity engine (UnityEngine): time, input, saved preferences, logging, the application
// and the Social API. The host sets the input through EngineHost; Social keeps scores in memory.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        Escape, RightArrow, LeftArrow, UpArrow, DownArrow
    }

    public enum TouchPhase
    {
        Began, Ended, Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pressedThisFrame = new HashSet<KeyCode>();
        internal static bool mouseHeld, mousePressedThisFrame, mouseReleasedThisFrame;

        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressedThisFrame.Contains(key);
        /// <summary>
        /// Only button 0 is tracked here, so buttons 1 and 2 always give false, unlike Unity, which
        /// reports them.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mousePressedThisFrame;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseReleasedThisFrame;
    }

    /// <summary>Ints and floats by key, kept in memory for the life of the process.</summary>
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        /// <summary>
        /// Save does nothing in this stub, unlike Unity, which writes the preferences to storage.
        /// </summary>
        public static void Save() { }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        /// <summary>
        /// Prints the address to the console instead of opening it, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL: " + url); }
        /// <summary>
        /// Prints a line instead of closing the application as Unity does in a built player.
        /// </summary>
        public static void Quit() { Console.WriteLine("Application.Quit"); }
    }

    /// <summary>Signs in at once and keeps each leaderboard's best score.</summary>
    public static class Social
    {
        internal static readonly SortedDictionary<string, long> boards = new SortedDictionary<string, long>(StringComparer.Ordinal);
        internal static bool signedIn;

        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!boards.TryGetValue(board, out long best) || score > best)
            {
                boards[board] = score;
            }
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            foreach (KeyValuePair<string, long> board in boards)
            {
                Console.WriteLine("Leaderboard " + board.Key + ": " + board.Value);
            }
        }

        private sealed class LocalUser : ILocalUser
        {
            public bool authenticated => signedIn;

            public void Authenticate(Action<bool> callback)
            {
                signedIn = true;
                callback(true);
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}
