// Stands in for Unity's Input: what the player pressed this frame (set by Host.Tap and Host.Key
// for one Step).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        internal static bool MouseDown;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) => KeysDown.Contains(key);

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && MouseDown;
        }

        internal static void ClearFrame()
        {
            KeysDown.Clear();
            MouseDown = false;
        }
    }
}
