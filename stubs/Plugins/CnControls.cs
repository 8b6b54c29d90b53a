// Stand-in for the CN Controls asset (CnControls.CnInputManager): the on-screen joystick and buttons.
// The host feeds them with SetAxis/SetButton and calls EndFrame after each frame.
using System.Collections.Generic;
namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly HashSet<string> pressed = new HashSet<string>();
        static readonly HashSet<string> released = new HashSet<string>();

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return pressed.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return released.Contains(buttonName); }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        /// <summary>Presses or releases a button; Down/Up then hold until the next EndFrame.</summary>
        public static void SetButton(string buttonName, bool down)
        {
            if (down ? held.Add(buttonName) : held.Remove(buttonName))
                (down ? pressed : released).Add(buttonName);
        }

        /// <summary>Called by the host after each frame: a press or release lasts one frame.</summary>
        public static void EndFrame()
        {
            pressed.Clear();
            released.Clear();
        }
    }
}
