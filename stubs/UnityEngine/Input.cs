// Stand-in for UnityEngine.Input (Unity engine): a keyboard and mouse fed by the start program or a test.
// SetKey(key, held) holds or releases a key from the next frame on; PressKey(key) holds it for exactly the next
// frame. Each Engine.Frame rolls the state at its start, so GetKeyDown / GetKeyUp are true for one frame, as in
// Unity. Mouse buttons are KeyCode.Mouse0..Mouse6; the mouse does not move.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Input
    {
        private static readonly HashSet<KeyCode> s_Target = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_PressQueue = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_Previous = new HashSet<KeyCode>();

        public static Vector3 mousePosition => Vector3.zero;

        public static bool GetKey(KeyCode key) => s_Held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_Held.Contains(key) && !s_Previous.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !s_Held.Contains(key) && s_Previous.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(MouseKey(button));
        public static bool GetMouseButtonDown(int button) => GetKeyDown(MouseKey(button));
        public static bool GetMouseButtonUp(int button) => GetKeyUp(MouseKey(button));

        #region stand-in feed

        public static void SetKey(KeyCode key, bool held)
        {
            if (held)
            {
                s_Target.Add(key);
            }
            else
            {
                s_Target.Remove(key);
            }
        }

        public static void PressKey(KeyCode key)
        {
            s_PressQueue.Add(key);
        }

        // Frame start: last frame's keys become the previous state; held keys and queued presses become current.
        internal static void RollFrame()
        {
            s_Previous = s_Held;
            s_Held = new HashSet<KeyCode>(s_Target);
            HashSet<KeyCode> pressing = new HashSet<KeyCode>();
            HashSet<KeyCode> later = new HashSet<KeyCode>();
            foreach (KeyCode key in s_PressQueue)
            {
                // A key pressed last frame is released for one frame before it goes down again.
                if (s_Pressed.Contains(key))
                {
                    later.Add(key);
                }
                else
                {
                    pressing.Add(key);
                }
            }
            s_Pressed = pressing;
            s_PressQueue = later;
            s_Held.UnionWith(s_Pressed);
        }

        internal static void ResetState()
        {
            s_Target.Clear();
            s_PressQueue = new HashSet<KeyCode>();
            s_Pressed = new HashSet<KeyCode>();
            s_Held = new HashSet<KeyCode>();
            s_Previous = new HashSet<KeyCode>();
        }

        private static KeyCode MouseKey(int button)
        {
            return button >= 0 && button <= 6 ? KeyCode.Mouse0 + button : KeyCode.None;
        }

        #endregion
    }
}
