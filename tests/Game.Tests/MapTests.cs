/*
 * Checks travel by clown car through the world map between two bare rooms. TwoVisitedRooms
 * registers both rooms, each with a car, and loads them in turn so both count as visited. Map
 * points light up only for visited rooms, and a chosen point passes through the Car Trip scene.
 * Flags can lock the car.
 */
using Example;
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
	/// <summary>
	/// Two rooms with a clown car each; the car is parked in "City North", and both rooms have
	/// been visited.
	/// </summary>
	void TwoVisitedRooms()
	{
		foreach (var room in new[] { "City North", "City Playground" })
		{
			EngineHost.RegisterScene(room, () =>
			{
				Example.Assets.Room(room);
				Example.Assets.ClownCar(-60, 10);
			});
		}
		Flags.DropsyHasClownCar = true;
		Strings.ClownCarScene = "City North";
		Load("City Playground");
		Run("wait 1");
		// City North is loaded last, so each test starts there, in the room that ClownCarScene
		// names.
		Load("City North");
		Run("wait 2");
	}

	[Fact]
	public void DriveFromOneVisitedRoomToAnotherThroughTheMap()
	{
		TwoVisitedRooms();
		Run("press Select", "release Select", "wait 0.5");

		Assert.True(WorldMap.IsOpen);
		Assert.True(Point("City North").enabled && Point("City Playground").enabled);
		Assert.False(Point("City Main").enabled);

		ClickUI("Map City Playground");
		Run("wait 4");
		Assert.Equal("Car Trip", ActiveScene);
		Assert.False(WorldMap.IsOpen);

		// A mouse press ends the trip. The car's scene then follows the hero, and he stands at the
		// car's walk-to point.
		Run("press mouse0", "release mouse0", "wait 4");
		Assert.Equal("City Playground", ActiveScene);
		Assert.Equal("City Playground", Strings.ClownCarScene);
		var car = GameObject.Find("Clown Car").GetComponent<ClownCar>();
		Assert.True(Vector2.Distance(Player.Dropsy.transform.position, car.walkToPoint) < 1, "hero at " + Player.Dropsy.transform.position);
		AssertNoErrors();
	}

	[Fact]
	public void TheLockedCarNeitherOpensTheMapNorDrives()
	{
		// These two flags lock the car until DropsyHasBirdysMom is set below. While it is locked,
		// the toolbar still opens the map, but choosing a point leaves the scene unchanged.
		Flags.EughhAvailable = Flags.BirdyHasRejoined = true;
		TwoVisitedRooms();
		ClickWorld("Clown Car");
		Run("wait 3");
		Assert.False(WorldMap.IsOpen);

		Run("move 960 1075", "wait 1");
		ClickUI("BtnMap");
		Assert.True(WorldMap.IsOpen);
		ClickUI("Map City Playground");
		Run("wait 4");
		Assert.Equal("City North", ActiveScene);
		ClickUI("Close Map");
		Assert.False(WorldMap.IsOpen);

		Flags.DropsyHasBirdysMom = true;
		ClickWorld("Clown Car");
		Run("wait 3");
		Assert.True(WorldMap.IsOpen);
		AssertNoErrors();
	}

	static SpriteRenderer Point(string scene) => GameObject.Find("Map " + scene).GetComponent<SpriteRenderer>();
}
