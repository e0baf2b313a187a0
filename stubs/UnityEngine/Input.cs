// Stand-in for the Unity engine: input fed by the host through Host.Press, Host.Release and Host.SetAxis.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> pressed = new HashSet<string>();
        internal static readonly HashSet<string> released = new HashSet<string>();

        /// <summary>
        /// An axis holds its value until the host sets it again.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static float GetAxisRaw(string axisName)
        {
            return GetAxis(axisName);
        }

        /// <summary>
        /// True for the one frame in which the button was pressed.
        /// </summary>
        public static bool GetButtonDown(string buttonName)
        {
            return pressed.Contains(buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return released.Contains(buttonName);
        }
    }
}
