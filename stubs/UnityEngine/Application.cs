// Stand-in for the Unity engine: Application, Screen, Time, Debug, Social, Cursor and LayerMask.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>
		/// The PERSISTENT_DATA_PATH environment variable (read each time), else ~/.local/share/Program.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (!string.IsNullOrEmpty(path)) return path;
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "Program");
			}
		}

		public static int targetFrameRate { get; set; } = -1;

		/// <summary>
		/// Only sets a flag here, where Unity closes the running player.
		/// </summary>
		public static void Quit() => EngineHost.QuitRequested = true;
	}

	public struct Resolution
	{
		public int width;
		public int height;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		public static bool fullScreen { get; set; } = true;

		// The display's size.
		public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}

		internal static void Reset() => SetResolution(1920, 1080, true);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Reset()
		{
			deltaTime = 0;
			timeScale = 1;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Runtime.Log(message == null ? "Null" : message.ToString());
	}

	public static class Social
	{
		public static void ShowAchievementsUI() => Runtime.Log("achievements: shown");
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}

	public static class LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			// Only Default and UI are known; other names give -1, unlike Unity, which also finds
			// the project's own layers.
			return layerName == "UI" ? 5 : layerName == "Default" ? 0 : -1;
		}
	}
}
