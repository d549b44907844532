/*
 * Checks bridges between rooms. The hero walks through one to City Park and back, ends at the far
 * bridge's walk-to point, and leaves an autosave and its screenshot on disk. A bridge bound to one
 * event and action fires its exit hook only for that pair.
 */
using System.IO;
using Example;
using UnityEngine;
using Xunit;

public class RoomTests : GameTest
{
	[Fact]
	public void BridgesLeadToTheNextRoomAndBack()
	{
		EngineHost.RegisterScene("City Main", () =>
		{
			Example.Assets.Room("City Main");
			Example.Assets.Bridge("City Park", -140, -40);
		});
		Load("City Main");
		Run("wait 2");
		ClickWorld("Exit to City Park");
		Run("wait 6");

		Assert.Equal("City Park", ActiveScene);
		Assert.Equal("City Park", GameState.Scenes[Players.Dropsy]);
		AssertAtWalkToPoint("Exit to City Main");

		ClickWorld("Exit to City Main");
		Run("wait 6");

		Assert.Equal("City Main", ActiveScene);
		AssertAtWalkToPoint("Exit to City Park");
		var save = StorageSerialization.AtomFromBytes(File.ReadAllBytes(Path.Combine(DataPath, "Save", "auto.sav")));
		Assert.Equal("City Park", (string)save["CurrentScene"]);
		Assert.True(File.Exists(Path.Combine(DataPath, "Save", "auto.png")));
		AssertNoErrors();
	}

	/// <summary>
	/// A bridge that leaves on one event and action runs its exit hook for that pair alone.
	/// </summary>
	[Fact]
	public void ABridgeOnAnEventLeavesOnlyOnThatEventAndAction()
	{
		var hooked = 0;
		LoadRoom("City Main", () =>
		{
			var bridge = Example.Assets.Bridge("City Park", -140, -40);
			bridge.onEvent = "Arrive";
			bridge.withAction = "Key";
			// The hook counts its calls and returns false, and the room still changes after it
			// runs.
			bridge.ExitHook = () => { hooked++; return false; };
		});
		ClickWorld("Exit to City Park");
		Run("wait 4");
		// A plain click walks to the bridge without the Key action, so neither the hook nor the
		// exit runs.
		Assert.Equal(0, hooked);

		Clickable.FireEventOn(GameObject.Find("Exit to City Park"), "Arrive", "Key");
		Run("wait 6");
		Assert.Equal(1, hooked);
		Assert.Equal("City Park", ActiveScene);
		AssertNoErrors();
	}

	void AssertAtWalkToPoint(string bridge)
	{
		var point = GameObject.Find(bridge).transform.Find("WalkToPoint").position;
		Assert.True(Vector2.Distance(Player.Dropsy.transform.position, point) < 1, "hero at " + Player.Dropsy.transform.position);
	}
}
