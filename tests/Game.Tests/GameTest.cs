using System;
using System.IO;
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
		EngineHost.Reset();
		EngineHost.Log = Log;
		GameState.Clear();
		Inventory.Clear();
		Director.Cancel();
		Example.Assets.Register();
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
	/// Loads a scene as the game does and runs the frame that builds it.
	/// </summary>
	protected void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		EngineHost.Frame(Program.FrameSeconds);
	}

	protected string ActiveScene => SceneManager.GetActiveScene().name;
}
