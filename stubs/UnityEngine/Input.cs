// Stand-in for the Unity engine: Input, fed by the console player and tests (axes, buttons, keys, mouse, touches, accelerometer, pads).
using System.Collections.Generic;
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Ended }
    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }
    public enum KeyCode { Escape = 27, Mouse0 = 323, JoystickButton0 = 330 }

    public sealed class Input
    {
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        static readonly HashSet<string> s_Buttons = new HashSet<string>();
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_PendingDown = new HashSet<KeyCode>(), s_PendingUp = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        static Touch[] s_Touches = new Touch[0];
        static int s_TouchAge;
        static string[] s_JoystickNames = new string[0];

        public static Vector3 mousePosition { get; private set; }
        public static Vector3 acceleration { get; private set; }
        public static Touch[] touches => (Touch[])s_Touches.Clone();
        public static int touchCount => s_Touches.Length;

        public static void SetAxis(string axisName, float value) => s_Axes[axisName] = value;
        public static void SetButton(string buttonName, bool down) { if (down) s_Buttons.Add(buttonName); else s_Buttons.Remove(buttonName); }
        public static void SetKey(KeyCode key, bool down)
        {
            if (down && s_Held.Add(key)) s_PendingDown.Add(key);
            else if (!down && s_Held.Remove(key)) s_PendingUp.Add(key);
        }
        public static void SetMouse(Vector3 position, bool button0) { mousePosition = position; SetKey(KeyCode.Mouse0, button0); }
        public static void SetTouches(params Touch[] touches) { s_Touches = touches ?? new Touch[0]; s_TouchAge = 0; }
        public static void SetJoystickNames(params string[] names) => s_JoystickNames = names ?? new string[0];
        public static void SetAcceleration(Vector3 value) => acceleration = value;

        // Called by PlayerLoop at each frame start: key edges fed since the last frame show for this frame; touches last one frame.
        public static void NewFrame()
        {
            s_Down = new HashSet<KeyCode>(s_PendingDown); s_Up = new HashSet<KeyCode>(s_PendingUp);
            s_PendingDown.Clear(); s_PendingUp.Clear();
            if (s_TouchAge++ > 0) s_Touches = new Touch[0];
        }
        public static void Reset()
        {
            s_Axes.Clear(); s_Buttons.Clear(); s_Held.Clear(); s_PendingDown.Clear(); s_PendingUp.Clear(); s_Down.Clear(); s_Up.Clear();
            s_Touches = new Touch[0]; s_JoystickNames = new string[0]; mousePosition = Vector3.zero; acceleration = Vector3.zero;
        }

        // "Horizontal" has the keys' value, or else the connected joysticks' X axis, as Unity's default input settings give it.
        public static float GetAxis(string axisName)
        {
            // An axis that was never set reads 0 here; Unity throws an ArgumentException for an
            // axis missing from its input settings.
            float v = s_Axes.TryGetValue(axisName, out float k) ? k : 0f;
            for (int i = 1; axisName == "Horizontal" && v == 0f && i <= s_JoystickNames.Length; i++) v = GetAxis(i + "_X axis");
            return v;
        }
        /// <summary>
        /// Gives the same value as GetAxis; in Unity only GetAxis applies sensitivity and
        /// smoothing.
        /// </summary>
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        /// <summary>
        /// An unknown button name gives false here; Unity throws for a button missing from its
        /// input settings.
        /// </summary>
        public static bool GetButton(string buttonName) => s_Buttons.Contains(buttonName);
        public static bool GetKey(KeyCode key) => s_Held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);
        /// <summary>
        /// Only button 0 is tracked, so buttons 1 and 2 always read false here.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && GetKey(KeyCode.Mouse0);
        public static bool GetMouseButtonDown(int button) => button == 0 && GetKeyDown(KeyCode.Mouse0);
        public static bool GetMouseButtonUp(int button) => button == 0 && GetKeyUp(KeyCode.Mouse0);
        public static string[] GetJoystickNames() => (string[])s_JoystickNames.Clone();
    }
}
