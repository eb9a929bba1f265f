// Stand-in for Unity's Input (mouse, keys, touches), fed by the host instead of a device (Unity is not available here).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        LeftShift = 304,
        LeftControl = 306,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Input
    {
        private static Vector3 s_MousePosition;
        private static readonly bool[] s_Mouse = new bool[3];
        private static readonly bool[] s_MouseDown = new bool[3];
        private static readonly bool[] s_MouseUp = new bool[3];
        private static readonly bool[] s_MouseClick = new bool[3]; // pressed by PressKey: released at frame end
        private static readonly HashSet<KeyCode> s_KeysPressed = new HashSet<KeyCode>(); // held and down this frame
        private static readonly HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();
        private static Touch[] s_Touches = new Touch[0];

        public static Vector3 mousePosition { get { return s_MousePosition; } }

        public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && s_Mouse[button]; }
        public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && s_MouseDown[button]; }
        public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && s_MouseUp[button]; }

        public static bool GetKey(KeyCode key)
        {
            int b = MouseIndex(key);
            return b >= 0 ? s_Mouse[b] : s_KeysPressed.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            int b = MouseIndex(key);
            return b >= 0 ? s_MouseDown[b] : s_KeysPressed.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            int b = MouseIndex(key);
            return b >= 0 ? s_MouseUp[b] : s_KeysUp.Contains(key);
        }

        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }

        // ---- Host side (not Unity API) ----

        // Stays until set again.
        public static void SetMousePosition(Vector3 position) { s_MousePosition = position; }

        // Pressing edges GetMouseButtonDown (and GetKeyDown(Mouse0..2)) for the next frame; releasing
        // edges GetMouseButtonUp likewise. The held state stays until set again.
        public static void SetMouseButton(int button, bool pressed)
        {
            if (button < 0 || button >= 3) return;
            if (pressed && !s_Mouse[button]) s_MouseDown[button] = true;
            if (!pressed && s_Mouse[button]) s_MouseUp[button] = true;
            s_Mouse[button] = pressed;
        }

        // GetKeyDown and GetKey are true during the next frame only, GetKeyUp in the frame after it
        // (Mouse0..2: a click, the button is released at the end of the next frame).
        public static void PressKey(KeyCode key)
        {
            int b = MouseIndex(key);
            if (b >= 0) { SetMouseButton(b, true); s_MouseClick[b] = true; return; }
            s_KeysPressed.Add(key);
        }

        // The touches stay as given until set again; SetTouches() lifts every finger.
        public static void SetTouches(params Touch[] touches)
        {
            s_Touches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
        }

        // called by EngineHost.Step at the end of each frame: clears the one-frame edges.
        public static void EndFrame()
        {
            for (int i = 0; i < 3; i++)
            {
                s_MouseDown[i] = false;
                s_MouseUp[i] = false;
                if (s_MouseClick[i]) { s_MouseClick[i] = false; s_Mouse[i] = false; s_MouseUp[i] = true; }
            }
            s_KeysUp.Clear();
            s_KeysUp.UnionWith(s_KeysPressed);
            s_KeysPressed.Clear();
        }

        // called by EngineHost.Reset: no buttons, keys or touches, mouse at the origin.
        public static void Reset()
        {
            s_MousePosition = Vector3.zero;
            for (int i = 0; i < 3; i++) { s_Mouse[i] = false; s_MouseDown[i] = false; s_MouseUp[i] = false; s_MouseClick[i] = false; }
            s_KeysPressed.Clear();
            s_KeysUp.Clear();
            s_Touches = new Touch[0];
        }

        private static int MouseIndex(KeyCode key)
        {
            return key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2 ? key - KeyCode.Mouse0 : -1;
        }
    }
}
