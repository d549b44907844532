/*
 * Checks the options and file windows and the save format. The music setting and the screen size
 * are kept across Restart. A save to slot 2 is loaded back after the state changes. Save atoms are
 * parsed and converted, and restarting the game asks for confirmation. Restart keeps DataPath, so
 * whatever the settings hold after it was read from files written there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class OptionsTests : GameTest
{
	[Fact]
	public void MusicToggleSurvivesARestart()
	{
		Load("City Main");
		Run("wait 1", "press Start", "release Start");
		ClickUI("Toggle Music");
		Assert.False(Settings.Music);

		Restart();
		Load("Splash");
		// Restart sets Settings.Music to true, so reading false here proves the value was loaded
		// back from the data path.
		Assert.False(Settings.Music);
		Assert.True(Settings.Sound);
		AssertNoErrors();
	}

	[Fact]
	public void SaveThenLoadThroughTheFileWindowRestoresTheState()
	{
		EngineHost.RegisterScene("City Main", () =>
		{
			Example.Assets.Room("City Main");
			Example.Assets.Bridge("City Park", -140, -40);
		});
		Load("City Main");
		Run("wait 1");
		Flags.Set("Test Flag", true);
		Inventory.Add("Sock", false);
		ClickWorld(new Vector3(-40, -20, 0));
		Run("wait 3");

		Run("press Start", "release Start");
		ClickUI("File");
		ClickUI("File2");
		// An empty slot offers no Load button until something is saved in it.
		Assert.Null(GameObject.Find("File Window/Load"));
		ClickUI("Save");
		ClickUI("Confirm");
		var save = Path.Combine(DataPath, "Save", "game2");
		var date = DateTime.Parse((string)StorageSerialization.AtomFromBytes(File.ReadAllBytes(save + ".sav"))["Date"]);
		// The screenshot must begin with the four-byte PNG file signature.
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(save + ".png").Take(4));
		var stamp = GameObject.Find("Timestamp2").transform;
		// Children 2 and 7 are left out, and the eight others each show one digit in their sprite
		// name past its eighth character. Read in order, the digits must equal the save's Date in
		// MMddHHmm form.
		var digits = new[] { 0, 1, 3, 4, 5, 6, 8, 9 }.Select(i => stamp.GetChild(i).GetComponent<SpriteRenderer>());
		Assert.All(digits, d => Assert.True(d.enabled));
		Assert.Equal(date.ToString("MMddHHmm"), string.Concat(digits.Select(d => d.sprite.name.Substring(8))));

		ClickWorld("Exit to City Park");
		Run("wait 6");
		Assert.Equal("City Park", ActiveScene);
		// The flag is turned off and a Coin is added after saving, so the load must undo both:
		// Test Flag back on and the inventory holding only the Sock.
		Flags.Set("Test Flag", false);
		Inventory.Add("Coin", false);

		Run("press Start", "release Start");
		ClickUI("File");
		ClickUI("File2");
		ClickUI("Load");
		ClickUI("Confirm");
		Run("wait 2");
		Assert.Equal("City Main", ActiveScene);
		Assert.True(Vector2.Distance(new Vector2(-40, -20), Player.Dropsy.transform.position) < 1, "hero at " + Player.Dropsy.transform.position);
		Assert.True(GameState.Flags["Test Flag"]);
		Assert.Equal(new[] { "Sock" }, Inventory.Contents);
		AssertNoErrors();
	}

	/// <summary>
	/// The save format's atoms: a name is found past a nested list, a parsed list converts to a
	/// dictionary of its entries, and number lists convert to vectors.
	/// </summary>
	[Fact]
	public void SaveAtomsFindNamesPastNestedListsAndConvertLists()
	{
		var atom = Atom.Parse("Scenes: [Dropsy: Trailer]\nTest Flag");
		Assert.True(atom.Has("Test Flag"));
		Dictionary<string, Atom> entries = atom;
		Assert.Equal("Trailer", (string)entries["Scenes"]["Dropsy"]);
		Assert.Equal(new Vector2(4, 7), (Vector2)new Atom { value = new List<int> { 4, 7 } });
		Assert.Equal(new Vector3(1, 2, 3), (Vector3)new Atom { value = new List<float> { 1, 2, 3 } });
	}

	[Fact]
	public void RestartGameAsksThenClearsTheGameAndSmallscreenResizes()
	{
		Load("City Main");
		Run("wait 1");
		Inventory.Add("Sock", false);
		Run("press Escape", "release Escape");
		ClickUI("Restart Game");
		ClickUI("Cancel");
		Assert.Null(GameObject.Find("Options Confirm"));
		ClickUI("Restart Game");
		ClickUI("Confirm");
		Assert.Equal("Splash", ActiveScene);
		Assert.Empty(Inventory.Contents);
		Run("wait 10");
		Assert.Equal("Title", ActiveScene);

		Load("City Main");
		Run("wait 1", "press Escape", "release Escape");
		ClickUI("Smallscreen");
		Run("wait 0.1");
		// Smallscreen gives a 640 by 360 window. Restart resets the size to Full, so the same
		// check after it shows the size is read back from the data path.
		Assert.Equal((640, 360, false), (Screen.width, Screen.height, Screen.fullScreen));

		Restart();
		Load("Splash");
		Run("wait 0.1");
		Assert.Equal((640, 360, false), (Screen.width, Screen.height, Screen.fullScreen));
		AssertNoErrors();
	}
}
