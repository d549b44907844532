// Stand-in for the Unity engine: the host's handle on it (scenes, assets, frames, device, log, reset).
using System;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>
		/// Scene loads ("scene: NAME"), sounds ("sound: CLIP"), Debug.Log and errors in messages go here.
		/// </summary>
		public static TextWriter Log = Console.Out;

		// Set by Application.Quit().
		public static bool QuitRequested;

		// Builds a scene that has no registered builder; gets the scene name.
		public static Action<string> SceneFallback;

		public static void RegisterScene(string name, Action build) => Runtime.Scenes[name] = build;

		/// <summary>
		/// Makes an asset loadable by Resources under this path. A GameObject is kept inactive as a
		/// prefab template: left out of frames, finders and physics, and kept through scene loads.
		/// </summary>
		public static void RegisterAsset(string path, object asset)
		{
			if (asset is GameObject go)
			{
				go.template = true;
				go.SetActive(false);
			}
			Runtime.Assets[path] = asset;
		}

		/// <summary>
		/// One frame: Start, Update, coroutines, LateUpdate, pending destroys, pending scene loads.
		/// </summary>
		public static void Frame(float seconds) => Runtime.Frame(seconds);

		// Screen pixels, origin bottom left.
		public static Vector2 MousePosition
		{
			get { return Input.mouse; }
			set { Input.mouse = value; }
		}

		public static void SetMouseButton(int button, bool down) => Set(Input.mouseButtons, button, down);

		public static void SetKey(KeyCode key, bool down) => Set(Input.keys, key, down);

		public static void SetButton(string name, bool down) => Set(Input.buttons, name, down);

		public static void SetAxis(string name, float value) => Input.axes[name] = value;

		static void Set<T>(System.Collections.Generic.HashSet<T> set, T item, bool down)
		{
			if (down) set.Add(item);
			else set.Remove(item);
		}

		/// <summary>
		/// Destroys every object (templates too) and clears scenes, assets, the fallback, the device,
		/// pending loads, coroutines, time and screen, so that a test starts clean.
		/// </summary>
		public static void Reset()
		{
			Runtime.Reset();
			SceneFallback = null;
			QuitRequested = false;
			Input.Reset();
			Time.Reset();
			Screen.Reset();
			Random.Reset();
			Cursor.visible = true;
			Application.targetFrameRate = -1;
			RenderTexture.active = null;
		}
	}
}
