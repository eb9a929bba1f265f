// Stand-in for Unity's Input (mouse, touches), fed by the host instead of a device (Unity is not available here).
namespace UnityEngine
{
    public enum KeyCode
    {
        Mouse0 = 323
    }

    public enum TouchPhase
    {
        Moved = 1
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static Vector3 s_MousePosition;
        private static bool s_Mouse;
        private static bool s_MouseDown;
        private static bool s_MouseClick; // pressed by PressKey: released at frame end
        private static Touch[] s_Touches = new Touch[0];

        public static Vector3 mousePosition { get { return s_MousePosition; } }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_MouseDown;
        }

        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }

        // ---- Host side (not Unity API) ----

        // Stays until set again.
        public static void SetMousePosition(Vector3 position) { s_MousePosition = position; }

        // Button 0 only. Pressing edges GetKeyDown(Mouse0) for the next frame. The held state stays
        // until set again.
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && !s_Mouse) s_MouseDown = true;
            s_Mouse = pressed;
        }

        // Mouse0 only: a click, the button is released at the end of the next frame.
        public static void PressKey(KeyCode key)
        {
            SetMouseButton(0, true);
            s_MouseClick = true;
        }

        // The touches stay as given until set again; SetTouches() lifts every finger.
        public static void SetTouches(params Touch[] touches)
        {
            s_Touches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
        }

        // called by EngineHost.Step at the end of each frame: clears the one-frame edges.
        public static void EndFrame()
        {
            s_MouseDown = false;
            if (s_MouseClick) { s_MouseClick = false; s_Mouse = false; }
        }

        // called by EngineHost.Reset: no buttons or touches, mouse at the origin.
        public static void Reset()
        {
            s_MousePosition = Vector3.zero;
            s_Mouse = false; s_MouseDown = false; s_MouseClick = false;
            s_Touches = new Touch[0];
        }
    }
}
