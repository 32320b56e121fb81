// Stand-in for Unity's Input: keys (GetKeyDown for one frame, GetKey while held), touches and the
// mouse position, all set by the player (the host) instead of a device.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0, Mouse1
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public int tapCount;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, float> held = new Dictionary<KeyCode, float>();
        static readonly List<(Touch touch, float until)> touchList = new List<(Touch, float)>();

        public static Vector3 mousePosition;

        /// <summary>Presses a key for the next frame.</summary>
        public static void PressKey(KeyCode k) { down.Add(k); held[k] = Time.realtimeSinceStartup; }
        /// <summary>Holds a key down for that many seconds of the loop's time.</summary>
        public static void HoldKey(KeyCode k, float seconds) { down.Add(k); held[k] = Time.realtimeSinceStartup + seconds; }
        /// <summary>Holds a touch at a screen point (origin bottom left) for that many seconds.</summary>
        public static void AddTouch(Vector2 position, float seconds) =>
            touchList.Add((new Touch { fingerId = touchList.Count, position = position, tapCount = 1 }, Time.realtimeSinceStartup + seconds));

        internal static void EndFrame()
        {
            down.Clear();
            foreach (var k in held.Where(h => h.Value <= Time.realtimeSinceStartup).Select(h => h.Key).ToList()) held.Remove(k);
            touchList.RemoveAll(t => t.until <= Time.realtimeSinceStartup);
        }
        internal static void Clear() { held.Clear(); touchList.Clear(); mousePosition = Vector3.zero; }

        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetKey(KeyCode k) => down.Contains(k) || held.ContainsKey(k);
        public static bool GetKeyDown(string name) => GetKeyDown(Parse(name));
        public static bool GetKey(string name) => GetKey(Parse(name));

        /// <summary>Unity's key names: "right", "left", "up", "down", "escape", "space", letters.</summary>
        static KeyCode Parse(string name)
        {
            switch (name.ToLowerInvariant())
            {
                case "right": return KeyCode.RightArrow;
                case "left": return KeyCode.LeftArrow;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "return": case "enter": return KeyCode.Return;
                default: return Enum.TryParse(name, true, out KeyCode k) ? k : KeyCode.None;
            }
        }

        public static Touch[] touches => touchList.Select(t => t.touch).ToArray();
    }
}
