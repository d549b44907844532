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
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Tilde = 126,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
	}
}
