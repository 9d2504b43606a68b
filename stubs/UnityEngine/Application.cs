// Stand-in for Unity's API (Application, Time, Screen, Debug): written for this project from its callers.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal static string dataPath = "userdata";

        /// <summary>The folder the host sets (./userdata by default); made if missing.</summary>
        public static string persistentDataPath { get { Directory.CreateDirectory(dataPath); return dataPath; } }
        public static string loadedLevelName => Engine.loadedLevel;
        /// <summary>The scene changes at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.Request(name, null);

        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation();
            Engine.Request(name, op);
            return op;
        }

        public static void Quit() => Debug.Log("Application.Quit");
    }

    /// <summary>Simulated: each frame advances by EngineHost.Step (deltaTime = Step * timeScale).</summary>
    public static class Time
    {
        internal static double scaled, real;
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time => (float)scaled;
        public static float realtimeSinceStartup => (float)real;
        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            frameCount++;
            deltaTime = step * timeScale;
            scaled += deltaTime;
            real += step;
        }

        internal static void Reset()
        {
            scaled = real = 0;
            deltaTime = 0;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 640;
        public static int height { get; internal set; } = 960;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }
}
