// The start: a console host that does the engine's part. It registers the scenes and prefabs
// (Assets.cs), loads "Splash", runs frames of 1/60 s and feeds the device from standard input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
	public static class Program
	{
		public const float FrameSeconds = 1f / 60;

		public static int Main(string[] args)
		{
			Assets.Register();
			SceneManager.LoadScene("Splash");
			EngineHost.Frame(FrameSeconds);

			string line;
			while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
			{
				if (!Run(line)) break;
			}
			return 0;
		}

		/// <summary>
		/// Runs one input command: wait S, move X Y, click X Y, press NAME, release NAME, quit.
		/// Returns false on quit.
		/// </summary>
		public static bool Run(string line)
		{
			var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return true;
			var arg = parts.Length > 1 ? parts[1].Trim() : "";
			switch (parts[0])
			{
				case "wait":
					Wait(float.Parse(arg, CultureInfo.InvariantCulture));
					break;
				case "move":
					EngineHost.MousePosition = Point(arg);
					Wait(FrameSeconds);
					break;
				case "click":
					EngineHost.MousePosition = Point(arg);
					EngineHost.SetMouseButton(0, true);
					Wait(FrameSeconds);
					EngineHost.SetMouseButton(0, false);
					Wait(FrameSeconds);
					break;
				case "press":
					SetDevice(arg, true);
					Wait(FrameSeconds);
					break;
				case "release":
					SetDevice(arg, false);
					Wait(FrameSeconds);
					break;
				case "quit":
					return false;
				default:
					EngineHost.Log.WriteLine("unknown command: " + line);
					break;
			}
			return true;
		}

		/// <summary>
		/// Runs frames for the given seconds, stopping early once the game quits.
		/// </summary>
		public static void Wait(float seconds)
		{
			for (float t = 0; t < seconds - 0.0001f && !EngineHost.QuitRequested; t += FrameSeconds)
			{
				EngineHost.Frame(FrameSeconds);
			}
		}

		static Vector2 Point(string arg)
		{
			var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
		}

		static void SetDevice(string name, bool down)
		{
			if (name == "mouse0" || name == "mouse1") EngineHost.SetMouseButton(name[5] - '0', down);
			else if (Enum.TryParse(name, out KeyCode key)) EngineHost.SetKey(key, down);
			else EngineHost.SetButton(name, down);
		}
	}
}
