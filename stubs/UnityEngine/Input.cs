// Stand-in for Unity's keyboard Input: a host or test presses and releases keys, and the frame loop turns that into per-frame key-down and key-up states.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space = 32, Escape = 27, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_PendingDown = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_PendingUp = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_Up = new HashSet<KeyCode>();

        // Puts a key down; GetKeyDown reports it during the next frame only.
        public static void Press(KeyCode key)
        {
            if (s_Held.Add(key)) s_PendingDown.Add(key);
        }

        // Lets a key go; GetKeyUp reports it during the next frame only.
        public static void Release(KeyCode key)
        {
            if (s_Held.Remove(key)) s_PendingUp.Add(key);
        }

        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);

        // Called by the frame loop at the start of each frame: what happened since the last frame becomes this frame's state.
        internal static void NewFrame()
        {
            (s_Down, s_PendingDown) = (s_PendingDown, s_Down);
            (s_Up, s_PendingUp) = (s_PendingUp, s_Up);
            s_PendingDown.Clear();
            s_PendingUp.Clear();
        }
    }
}
