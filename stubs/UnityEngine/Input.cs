// Stand-in for the Unity engine: Input reads the device state that EngineHost sets.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static Vector2 mouse;
		internal static readonly HashSet<int> mouseButtons = new HashSet<int>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly HashSet<string> buttons = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition => mouse;

		public static bool GetMouseButton(int button) => mouseButtons.Contains(button);

		public static bool GetKey(KeyCode key) => keys.Contains(key);

		/// <summary>
		/// An unset name gives false here, and GetAxis gives 0 for one; Unity throws for names not
		/// in its input settings.
		/// </summary>
		public static bool GetButton(string buttonName) => buttonName != null && buttons.Contains(buttonName);

		public static float GetAxis(string axisName) => axisName != null && axes.TryGetValue(axisName, out float v) ? v : 0f;

		internal static void Reset()
		{
			mouse = Vector2.zero;
			mouseButtons.Clear();
			keys.Clear();
			buttons.Clear();
			axes.Clear();
		}
	}

	public enum KeyCode
	{
		Return = 13,
		Escape = 27,
		Space = 32,
		Tilde = 126,
	}
}
