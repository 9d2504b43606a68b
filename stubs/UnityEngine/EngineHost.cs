// The host's hooks into the Unity stand-in (not Unity's API): only example/ and tests call these.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Frame step in seconds (scaled by Time.timeScale for deltaTime).</summary>
        public static float Step = 1f / 30f;
        /// <summary>The Android activity stand-in; null = none (AndroidJavaClass/Object calls throw).</summary>
        public static object Activity;

        public static event Action<string> SceneLoaded;
        /// <summary>Raised every frame after LateUpdate and animations.</summary>
        public static event Action LateTick;
        public static event Action Cleared;

        public static void RegisterScene(string name, Action build) => Engine.scenes[name] = build;

        /// <summary>Resources.Load(path) returns it; a GameObject leaves the scene with its children: a prefab.</summary>
        public static void RegisterAsset(string path, Object asset) => Resources.Register(path, asset);

        /// <summary>Loads at once, as a requested load at the end of a frame would.</summary>
        public static void LoadScene(string name) => Engine.LoadScene(name);

        public static void Frame() => Engine.Frame();

        /// <summary>Frames until that much unscaled step time has passed (at least one).</summary>
        public static void Run(float seconds)
        {
            int n = Math.Max(1, (int)Math.Ceiling(seconds / Step - 1e-4));
            for (int i = 0; i < n; i++) Frame();
        }

        public static void KeyUp(KeyCode key) => Input.KeyUp(key);
        public static void MouseUp(Vector3 screenPos) => Input.MouseUp(screenPos);
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

        public static void SetDataPath(string path)
        {
            Directory.CreateDirectory(path);
            Application.dataPath = path;
            PlayerPrefs.Reload();
        }

        /// <summary>Sends the message (with arg) to every component of every active scene object that has it.</summary>
        public static void Broadcast(string message, object arg)
        {
            foreach (var g in Engine.objects.ToArray())
                if (g.activeSelf && !g.destroyed) g.Send(message, arg, true);
        }

        /// <summary>Every GameObject in the scene, active or not (kept ones included), not prefabs.</summary>
        public static List<GameObject> SceneObjects() => new List<GameObject>(Engine.objects);

        /// <summary>A blank world: objects, scene, builders, assets, time and input gone; Activity null.</summary>
        public static void Clear()
        {
            Engine.Clear();
            Resources.Clear();
            Time.Reset();
            Input.Reset();
            Activity = null;
            Cleared?.Invoke();
        }

        internal static void RaiseSceneLoaded(string name) => SceneLoaded?.Invoke(name);
        internal static void RaiseLateTick() => LateTick?.Invoke();
    }
}
