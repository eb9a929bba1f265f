// Stand-in for the CnControls on-screen joystick asset: own code written from its callers.
using System.Collections.Generic;

namespace CnControls
{
    public static class CnInputManager
    {
        private static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        private static readonly HashSet<string> s_ButtonsDown = new HashSet<string>();

        // The value the host set for that axis (0 if none).
        public static float GetAxis(string axisName)
        {
            return s_Axes.TryGetValue(axisName, out float v) ? v : 0f;
        }

        // True during the one frame after the host pressed that button.
        public static bool GetButtonDown(string buttonName)
        {
            return s_ButtonsDown.Contains(buttonName);
        }

        // ---- Host side ----

        // Stays until set again.
        public static void SetAxis(string axisName, float value) { s_Axes[axisName] = value; }

        public static void PressButton(string buttonName) { s_ButtonsDown.Add(buttonName); }

        // called by EngineHost.Step at the end of each frame: clears the one-frame presses.
        public static void EndFrame() { s_ButtonsDown.Clear(); }

        // called by EngineHost.Reset: no axes, no presses.
        public static void Reset()
        {
            s_Axes.Clear();
            s_ButtonsDown.Clear();
        }
    }
}
