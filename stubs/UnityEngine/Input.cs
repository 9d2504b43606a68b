// Stand-in for Unity's API (Input, KeyCode): written for this project; the host gives input for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds key and left-button releases that the host queues, and shows them only between
    /// BeginFrame and EndFrame of one frame.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Home = 278, Menu = 319
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
        static bool nextUp, up;
        static Vector3 nextPos, pos;

        public static bool GetKeyUp(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static Vector3 mousePosition => pos;

        internal static void KeyUp(KeyCode key) => nextKeys.Add(key);
        internal static void MouseUp(Vector3 p) { nextUp = true; nextPos = p; }

        internal static void BeginFrame()
        {
            keys.UnionWith(nextKeys);
            nextKeys.Clear();
            up = nextUp;
            pos = nextPos;
            nextUp = false;
            nextPos = Vector3.zero;
        }

        internal static void EndFrame()
        {
            keys.Clear();
            up = false;
            pos = Vector3.zero;
        }

        internal static void Reset()
        {
            EndFrame();
            nextKeys.Clear();
            nextUp = false;
            nextPos = Vector3.zero;
        }
    }
}
