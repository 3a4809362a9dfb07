// Stand-in for Unity's static services: Time (a fixed 1/60 s frame), Input (fed by EngineHost),
// Screen, Application, Debug, PlayerPrefs (in memory), Random (seedable), the legacy Network
// (records the state only: a game server is not rebuilt) and the attributes and enums the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static int s_iFrames;
        public static float time => s_iFrames / 60f;
        public static float deltaTime => 1f / 60f;
    }

    public enum KeyCode { Escape }
    public enum TouchPhase { Began, Moved, Ended }
    public enum ScreenOrientation { LandscapeLeft, AutoRotation }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        private static bool s_bDown, s_bUp;
        private static readonly HashSet<KeyCode> s_aKeys = new HashSet<KeyCode>();
        private static Touch[] s_aTouches = new Touch[0];
        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Only button 0 can report a press or release here, while Unity also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && s_bDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && s_bUp;
        public static bool GetKeyDown(KeyCode key) => s_aKeys.Contains(key);
        public static int touchCount => s_aTouches.Length;
        public static Touch GetTouch(int index) => s_aTouches[index];

        /// <summary>For the host: the mouse in screen pixels, and a press or release in the next frame.</summary>
        public static void SetMouse(float x, float y, bool bDown = false, bool bUp = false)
        {
            mousePosition = new Vector3(x, y, 0);
            s_bDown |= bDown;
            s_bUp |= bUp;
        }
        public static void PressKey(KeyCode key) => s_aKeys.Add(key);
        public static void SetTouches(params Touch[] aTouches) => s_aTouches = aTouches;

        internal static void EndFrame()
        {
            s_bDown = s_bUp = false;
            s_aKeys.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is a fixed 1600 x 768 at 160 dpi, where Unity reports the real display's
        /// values, and setting orientation or the autorotate flags changes nothing here.
        /// </summary>
        public static int width => 1600;
        public static int height => 768;
        public static float dpi => 160;
        public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
        public static ScreenOrientation orientation;
    }

    public static class Application
    {
        public static bool runInBackground;
        /// <summary>Ends the Player (EngineHost.Quit).</summary>
        public static void Quit() { Debug.Log("Application.Quit"); EngineHost.Quit = true; }
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> s_aValues = new Dictionary<string, object>();
        public static bool HasKey(string key) => s_aValues.ContainsKey(key);
        public static string GetString(string key, string defaultValue = "") => s_aValues.TryGetValue(key, out object v) ? (string)v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => s_aValues.TryGetValue(key, out object v) ? (float)v : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => s_aValues.TryGetValue(key, out object v) ? (int)v : defaultValue;
        public static void SetString(string key, string value) => s_aValues[key] = value;
        public static void SetFloat(string key, float value) => s_aValues[key] = value;
        public static void SetInt(string key, int value) => s_aValues[key] = value;
    }

    public static class Random
    {
        private static System.Random s_oRandom = new System.Random();
        public static void InitState(int seed) => s_oRandom = new System.Random(seed);
        /// <summary>
        /// NextDouble stays below 1, so max is never returned, while Unity's float Range can return
        /// max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)s_oRandom.NextDouble() * (max - min);
    }

    public static class Network
    {
        /// <summary>The address of the last Connect, null after Disconnect.</summary>
        public static string connectedTo { get; private set; }
        public static void Connect(string address) => connectedTo = address;
        public static void Disconnect() => connectedTo = null;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
