/*
 * Title screen tests. With no autosave, a click goes to the intro video. With an autosave, Play
 * restores the scene, flags and inventory. Quit or Escape sets EngineHost.QuitRequested. Restart
 * between steps empties the live inventory, as the restore test asserts.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
	[Fact]
	public void ClickWithNoAutosaveStartsANewGame()
	{
		Load("Title");
		Run("wait 1");
		Assert.Null(GameObject.Find("Buttons"));
		Assert.NotNull(GameObject.Find("Clicker"));
		Run("click 960 540", "wait 3");
		Assert.Equal("Video Intro", ActiveScene);
	}

	[Fact]
	public void ContinueRestoresTheAutosave()
	{
		Load("City Main");
		Run("wait 1");
		Flags.Set("Test Flag", true);
		Inventory.Add("Coin", false);
		Inventory.Add("Sock", false);
		Storage.SaveGame("auto");

		Restart();
		Load("Title");
		Run("wait 1");
		Assert.Empty(Inventory.Contents);
		Assert.True(GameObject.Find("Buttons").activeSelf);
		ClickTitleButton("Play");
		Run("wait 3");

		Assert.Equal("City Main", ActiveScene);
		Assert.True(GameState.FlagExists("Test Flag") && GameState.Flags["Test Flag"]);
		// Ordering makes the comparison independent of the order in which the items are restored.
		Assert.Equal(new[] { "Coin", "Sock" }, Inventory.Contents.OrderBy(i => i));
	}

	[Fact]
	public void QuitButtonAndEscapeEndTheProgram()
	{
		Load("City Main");
		Run("wait 1");
		Storage.SaveGame("auto");
		Restart();
		Load("Title");
		Run("wait 1");
		ClickTitleButton("Quit");
		Run("wait 2");
		Assert.True(EngineHost.QuitRequested);

		Restart();
		Load("Title");
		// Escape alone, with no button click, must request the quit.
		Run("press Escape");
		Assert.True(EngineHost.QuitRequested);
	}

	/// <summary>
	/// Title buttons are tested against the title's own cursor, which follows the virtual cursor.
	/// </summary>
	void ClickTitleButton(string name)
	{
		// The position maps to a click at 960 + 6x + 3, 540 + 6y + 3, and the int cast truncates.
		// For example, a button at (10, -5) gives "click 1023 513".
		var p = GameObject.Find("Buttons/" + name).transform.position;
		Run("click " + (int)(960 + 6 * p.x + 3) + " " + (int)(540 + 6 * p.y + 3));
	}
}
