using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class InteractTests : GameTest
{
	[Fact]
	public void AClickOnTheFloorWalksTheHeroThere()
	{
		Room();
		ClickWorld(new Vector3(-60, -50, 0));
		var played = Animations(4);

		AssertHeroAt(-60, -50);
		Assert.Contains("Walk Side", played);
		Assert.Equal("Idle Side", Player.Dropsy.controller.Playing);
		Assert.True(Player.Dropsy.controller.flipped);
		Assert.Contains("sound: Audio/Sounds/UISounds/cursor-puff", Log.ToString());
		Assert.Contains("dropsy-walk-normal", Log.ToString());

		// Once he stands, his sprite keeps an offset that a script gives it.
		var sprite = Player.Dropsy.controller.transform;
		sprite.localPosition = new Vector3(0, 6, 0);
		Run("wait 0.1");
		Assert.Equal(6, sprite.localPosition.y);
		AssertNoErrors();
	}

	/// <summary>
	/// A path walks every waypoint, also past one the walker stands on, and a WalkTo given on the
	/// way drops the rest of the path.
	/// </summary>
	[Fact]
	public void AFollowedPathWalksEveryWaypointAndAWalkToDropsTheRest()
	{
		Room();
		var walker = Player.Dropsy.walker;
		walker.Follow(new[] { new Vector2(120, -40), new Vector2(40, -40), new Vector2(40, -70) });
		WaitFor(walker.IsStopped);
		AssertHeroAt(40, -70);

		walker.Follow(new[] { new Vector2(-40, -70), new Vector2(-80, -20) });
		var arrived = false;
		walker.WalkTo(new Vector3(40, -20, 0), Directions.None, () => arrived = true);
		WaitFor(() => arrived);
		Run("wait 1");
		AssertHeroAt(40, -20);
		AssertNoErrors();
	}

	/// <summary>
	/// A strip played from another's finish callback keeps its key frame action.
	/// </summary>
	[Fact]
	public void AStripChainedFromAFinishCallbackFiresItsKeyFrame()
	{
		Room();
		var manager = Player.Dropsy.manager;
		var fired = false;
		manager.PlayCustom("Shrug", () => manager.PlayCustom("No", null, 1, () => fired = true));
		WaitFor(() => fired, 5);
		AssertNoErrors();
	}

	[Fact]
	public void AClickOnAnObjectWalksToItsPointAndSetsTheFlagOnArrival()
	{
		Room(() => Thing("Bench", -80, bench => SetFlag(bench, "Bench Sat")));
		ClickWorld("Bench");
		Run("wait 1");
		Assert.False(Flags.Get("Bench Sat"));
		Run("wait 4");

		AssertHeroAt(-80, -40);
		Assert.True(Flags.Get("Bench Sat"));
		AssertNoErrors();
	}

	/// <summary>
	/// A GameFlagBlocker that blocks an Arrive with the plain click while its flag is off lets the
	/// Click through to the walk, then the hero says No and the flag stays unset. On an object with
	/// no handler he shrugs, after a "..?" or "..." line when he holds an item.
	/// </summary>
	[Fact]
	public void ABlockedArriveSaysNoAndAnUnhandledOneShrugs()
	{
		Room(() =>
		{
			Thing("Bench", -80, bench =>
			{
				var blocker = bench.AddComponent<GameFlagBlocker>();
				blocker.gameCondition = "Bench Dry";
				blocker.blockIfConditionNotMet = true;
				blocker.blockedEvents = new[] { "Arrive" };
				blocker.blockedActions = new[] { "Click" };
				blocker.allowedEvents = blocker.allowedActions = new string[0];
				SetFlag(bench, "Bench Sat");
			});
			Thing("Rock", 40, rock =>
			{
				foreach (var line in new[] { "..?", "..." }) Example.Assets.Make(line, rock, 0, 40).AddComponent<Phrase>();
			});
		});
		ClickWorld("Bench");
		var played = Animations(5);
		Assert.Contains("No", played);
		Assert.DoesNotContain("Shrug", played);
		Assert.False(Flags.Get("Bench Sat"));

		Inventory.Add("Flower", false);
		Run("move 960 1060", "wait 1");
		ClickUI("BtnInventory");
		Run("wait 3");
		ClickUI("Flower");
		Run("wait 0.5");
		ClickWorld("Rock");
		bool spoke = false;
		for (int i = 0; i < 30 && !spoke; i++)
		{
			Run("wait 0.1");
			spoke = GameObject.Find("Rock").GetComponent<Dialogue2>()?.IsPlaying == true;
		}
		Assert.True(spoke);
		Assert.Contains("Shrug", Animations(6));
		AssertNoErrors();
	}

	[Fact]
	public void AShowCloseupObjectOpensItsCloseupAndAClickOutsideClosesIt()
	{
		Room(() =>
		{
			var poster = Example.Assets.Make("Poster", null, -80, 0);
			poster.AddComponent<BoxCollider2D>().size = new Vector2(30, 60);
			poster.AddComponent<Clickable>();
			poster.AddComponent<ShowCloseup>().onEvent = "Click";
			var closeup = Example.Assets.Make("Closeup", poster);
			closeup.AddComponent<BoxCollider2D>().size = new Vector2(100, 80);
			closeup.SetActive(false);
		});
		ClickWorld("Poster");
		Run("wait 0.5");
		Assert.True(CloseupWindow.IsOpen);
		ClickUI("Closeup");
		Run("wait 0.5");
		Assert.True(CloseupWindow.IsOpen);

		ClickWorld(new Vector3(60, -60, 0));
		Run("wait 1");
		Assert.False(CloseupWindow.IsOpen);
		Assert.False(GameObject.Find("Poster").transform.Find("Closeup").gameObject.activeSelf);
		AssertHeroAt(120, -40);
		AssertNoErrors();
	}

	/// <summary>
	/// An object linked to a flag on itself hides while the flag is off and shows once it is on.
	/// </summary>
	[Fact]
	public void AnObjectLinkedToAFlagShowsAgainWhenTheFlagTurnsOn()
	{
		GameObject lamp = null;
		Room(() =>
		{
			lamp = Example.Assets.Make("Lamp", null, -60, 0);
			lamp.AddComponent<SpriteRenderer>();
			lamp.AddComponent<GameFlagEnableLink>().flagName = "Lamp Lit";
		});
		Assert.False(lamp.GetComponent<SpriteRenderer>().enabled);

		Flags.Set("Lamp Lit", true);
		Run("wait 0.1");
		Assert.True(lamp.activeSelf && lamp.GetComponent<SpriteRenderer>().enabled);
		AssertNoErrors();
	}

	/// <summary>
	/// Loads the bare room "Park" (the hero enters at (120, -40)) with the given objects.
	/// </summary>
	void Room(System.Action objects = null) => LoadRoom("Park", objects ?? (() => { }));

	/// <summary>
	/// A clickable object at (x, 0) with the given handlers, then UseWalkToPoint and its
	/// "WalkToPoint" 40 below.
	/// </summary>
	static void Thing(string name, float x, System.Action<GameObject> handlers)
	{
		var thing = Thing(name, x, 0, 30, 60);
		handlers(thing);
		WalkedTo(thing, 0, -40);
	}

	static void SetFlag(GameObject thing, string flag)
	{
		var set = thing.AddComponent<SetGameFlag>();
		set.flagName = flag;
		set.on = true;
		set.onEvent = "Arrive";
	}

	static void AssertHeroAt(float x, float y) =>
		Assert.True(Vector2.Distance(Player.Dropsy.transform.position, new Vector2(x, y)) < 1, "hero at " + Player.Dropsy.transform.position);

	/// <summary>
	/// Runs for the given seconds and returns the hero's strips played meanwhile.
	/// </summary>
	List<string> Animations(float seconds)
	{
		var played = new List<string>();
		for (float t = 0; t < seconds; t += 0.1f)
		{
			Run("wait 0.1");
			if (!played.Contains(Player.Dropsy.controller.Playing)) played.Add(Player.Dropsy.controller.Playing);
		}
		return played;
	}
}
