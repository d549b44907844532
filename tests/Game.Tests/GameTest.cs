using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine and game state, the example's scenes and prefabs, a fresh
/// persistent data path and a captured log; it drives the game through the example's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter Log = new StringWriter();
	protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "program-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
		Restart();
	}

	public void Dispose()
	{
		EngineHost.Reset();
		if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
	}

	/// <summary>
	/// Runs the example's input commands, one a line.
	/// </summary>
	protected void Run(params string[] commands)
	{
		foreach (var command in commands) Program.Run(command);
	}

	/// <summary>
	/// Loads a scene as the game does and runs the frame that builds it; a room loaded first gets
	/// the persistent audio objects that the splash scene would have left, and the Save folder.
	/// </summary>
	protected void Load(string scene)
	{
		if (GameObject.Find("Audio") == null && scene != "Splash")
		{
			Example.Assets.PersistentAudio();
			_ = Storage.AutosaveExists;
		}
		SceneManager.LoadScene(scene);
		EngineHost.Frame(Program.FrameSeconds);
	}

	protected string ActiveScene => SceneManager.GetActiveScene().name;

	/// <summary>
	/// The engine logs an exception thrown in a script's message as an "error:" line.
	/// </summary>
	protected void AssertNoErrors() => Assert.DoesNotContain("error:", Log.ToString());

	/// <summary>
	/// Loads a bare room holding what the builder adds and lets the hero walk in.
	/// </summary>
	protected void LoadRoom(string name, Action build)
	{
		EngineHost.RegisterScene(name, () => { Example.Assets.Room(name); build(); });
		Load(name);
		Run("wait 2");
	}

	/// <summary>
	/// An object the hero can click: a Clickable and a w by h polygon collider.
	/// </summary>
	protected static GameObject Thing(string name, float x, float y, float w = 30, float h = 40, GameObject parent = null)
	{
		var go = Example.Assets.Make(name, parent, x, y);
		go.AddComponent<Clickable>();
		Example.Assets.Box(go.AddComponent<PolygonCollider2D>(), w, h);
		return go;
	}

	/// <summary>
	/// Adds UseWalkToPoint after the object's own handlers, with its "WalkToPoint" child.
	/// </summary>
	protected static void WalkedTo(GameObject go, float x, float y)
	{
		go.AddComponent<UseWalkToPoint>();
		Example.Assets.Make("WalkToPoint", go, x, y);
	}

	/// <summary>
	/// Stops the program and starts it again on the same data path: a clean engine and the
	/// example's assets, the game's statics as a new run has them.
	/// </summary>
	protected void Restart()
	{
		EngineHost.Reset();
		EngineHost.Log = Log;
		GameState.Clear();
		Inventory.Clear();
		Director.Cancel();
		Settings.Music = Settings.Sound = Settings.ShowHovers = true;
		Settings.Clownshoes = false;
		Settings.ScreenSize = Settings.ScreenSizes.Full;
		RoomProperties.CurrentSceneName = RoomProperties.PreviousSceneName = null;
		SceneBridge.BridgePointToUse = "";
		SceneBridge.BlockPlacement = GameState.IsLoading = MapPoint.IgnoreNextClick = false;
		Cursor.CursorAction = "Click";
		Toolbar.ForceOpen = Toolbar.ForceHide = false;
		OptionsWindow.IsOpen = FileWindow.IsOpen = InventoryWindow.IsOpen = CloseupWindow.IsOpen = SleepClockWindow.IsOpen = false;
		// A new run reads the save files again.
		typeof(Storage).GetField("hasPopulatedSaveCache", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		for (int i = 0; i < 6; i++)
		{
			Storage.SaveCache[i] = null;
			Storage.ScreenshotCache[i] = null;
		}
		Example.Assets.Register();
	}

	/// <summary>
	/// The screen pixel over a world point, as the game camera sees it.
	/// </summary>
	protected static string Pixel(Vector3 world)
	{
		var camera = CameraSystem.gameCamera.transform.position;
		return Px(world.x - camera.x) + " " + Py(world.y - camera.y);
	}

	/// <summary>
	/// The screen pixel over a UI point (the UI layer sits 5000 units up).
	/// </summary>
	protected static string UIPixel(Vector3 ui) => Px(ui.x) + " " + Py(ui.y - 5000);

	static string Px(float x) => ((int)System.Math.Round(960 + 6 * x) + 3).ToString();
	static string Py(float y) => ((int)System.Math.Round(540 + 6 * y) + 3).ToString();

	protected void ClickWorld(Vector3 world) => Run("click " + Pixel(world));
	protected void ClickWorld(string name) => ClickWorld(GameObject.Find(name).transform.position);
	protected void ClickUI(string name) => Run("click " + UIPixel(GameObject.Find(name).transform.position));

	/// <summary>
	/// Runs frames until the condition holds (failing after the given seconds) and returns the
	/// seconds it took.
	/// </summary>
	protected static float WaitFor(Func<bool> condition, float seconds = 15)
	{
		float t = 0;
		for (; !condition() && t < seconds; t += Program.FrameSeconds) Program.Wait(Program.FrameSeconds);
		Assert.True(condition(), "timed out");
		return t;
	}

	/// <summary>
	/// Takes an item out of the inventory as a player does: Return opens the window after the
	/// hero's ReachInPants, and a click on the item's slot makes it the cursor action.
	/// </summary>
	protected void PickItem(string item)
	{
		WaitFor(() => !Director.BlockControl);
		Run("press Return", "release Return");
		WaitFor(() => InventoryWindow.IsOpen && !Director.BlockControl);
		ClickUI("Item Container/" + item);
		Assert.Equal(item, Cursor.CursorAction);
	}
}
