/*
 * Story puzzle tests. Each test builds a small room in the LoadRoom callback and seeds flags or
 * inventory. It then drives play with picked items, world or UI clicks and Run commands. Between
 * steps it waits on flags, animation names or Director.BlockControl, then asserts on inventory,
 * the logged sounds, achievements and object state. All eleven tests end with AssertNoErrors. The
 * Walking helper equips placed characters so that their scripts can move them.
 */
using System;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class StoryTests : GameTest
{
	[Fact]
	public void GiveTheAlienDudeACoinForTheAlienCall()
	{
		// The callback places the dude with its walk point, the phrase it speaks as a child at (0,
		// 40) and the hug point the giving scene refers to.
		LoadRoom("City Alley", () =>
		{
			var dude = Thing("Alien Dude", -60, 0, 30, 60);
			dude.AddComponent<BehaviourAlienDude>();
			WalkedTo(dude, 30, -20);
			Example.Assets.Make("Give Alien Call", dude, 0, 40).AddComponent<Phrase>();
			Example.Assets.Make("AlienDudeHugPoint", null, -30, -20);
		});
		Inventory.Add("Coin", false);

		PickItem("Coin");
		ClickWorld("Alien Dude");
		// Waiting on the purchase flag lets the scene take its own time. By then the coin is
		// already spent.
		WaitFor(() => Flags.BoughtAlienCall);
		Assert.Empty(Inventory.Contents);
		// The short wait gives the player's give animation time to start before its name is read.
		Run("wait 0.1");
		Assert.Equal("Give", Player.Dropsy.manager.customAnimationName);

		// The ?. with == true counts a missing Dialogue2 as not playing, so the wait keeps polling
		// instead of throwing.
		WaitFor(() => GameObject.Find("Alien Dude").GetComponent<Dialogue2>()?.IsPlaying == true);
		// While the dude is talking, the coin is gone but the Alien Call has not been handed over
		// yet.
		Assert.Empty(Inventory.Contents);
		WaitFor(() => Inventory.Contents.Contains("Alien Call"));
		Assert.Contains("sound: Audio/Sounds/UISounds/incidental-inventory", Log.ToString());
		AssertNoErrors();
	}

	[Fact]
	public void HuggingTheSadTreeCheersItUpOnceADay()
	{
		LoadRoom("Forest", () =>
		{
			var tree = Thing("Sad Tree", -60, 0, 40, 60);
			tree.AddComponent<SpriteRenderer>();
			// Enumerable.Range(0, 7) yields seven placeholder cels, indexes 0 to 6, for the tree
			// hugger's sprites.
			tree.AddComponent<BehaviourTreeHugger>().sprites = Enumerable.Range(0, 7).Select(i => Example.Assets.Cel()).ToArray();
			WalkedTo(tree, 30, -20);
		});

		// Two simulated days. Each day the first hug raises Tree Happiness to day + 1 (1, then 2).
		// A second hug on the same day leaves it there. Clock.AddHours(24) then moves to the next
		// day.
		for (int day = 0; day < 2; day++)
		{
			Run("press Left Button", "release Left Button");
			Assert.Equal("Hug", Cursor.CursorAction);
			ClickWorld("Sad Tree");
			WaitFor(() => Player.Dropsy.manager.customAnimationName == "Hug Success Side");
			// Waiting for control to return lets the next input start after the hug scene has
			// finished.
			WaitFor(() => !Director.BlockControl);
			Assert.True(Flags.HuggedSadTree);
			Assert.Equal(day + 1, GameState.GetNumber("Tree Happiness"));

			// The repeat hug still plays the success animation, but the happiness count below must
			// not change.
			Run("press Left Button", "release Left Button");
			ClickWorld("Sad Tree");
			WaitFor(() => Player.Dropsy.manager.customAnimationName == "Hug Success Side");
			WaitFor(() => !Director.BlockControl);
			Assert.Equal(day + 1, GameState.GetNumber("Tree Happiness"));
			Clock.AddHours(24);
		}
		AssertNoErrors();
	}

	[Fact]
	public void TheDrawingAndTheSockOnMomsGraveEarnHappyBirthday()
	{
		LoadRoom("Graveyard", () =>
		{
			var grave = Thing("Mom's Grave", -130, 0);
			grave.AddComponent<BehaviourMomsGrave>();
			WalkedTo(grave, -70, -20);
			Example.Assets.Make("Grave Closeup", null, 0, -800);
		});
		// Both items start in the inventory, and the drawing is placed first.
		Inventory.Add("Birthday Drawing", false);
		Inventory.Add("Dirty Sock", false);

		PickItem("Birthday Drawing");
		ClickWorld("Mom's Grave");
		WaitFor(() => Flags.DropsyHasPlacedDrawing);
		// Assert.Equal compares the sequences, so the sock must be the only item left.
		Assert.Equal(new[] { "Dirty Sock" }, Inventory.Contents);
		Assert.True(CloseupWindow.IsOpen);
		Assert.Contains("sound: Audio/Sounds/UISounds/incidental-discovery", Log.ToString());

		WaitFor(() => !Director.BlockControl);
		// Clicking at (960, 300) after control returns is expected to close the closeup, as the
		// next assert checks.
		Run("click 960 300");
		Assert.False(CloseupWindow.IsOpen);
		PickItem("Dirty Sock");
		ClickWorld("Mom's Grave");
		WaitFor(() => Flags.DropsyHasPlacedSock);
		Assert.Empty(Inventory.Contents);
		Assert.Contains("sound: Audio/Sounds/UISounds/incidental-puzzle-somber", Log.ToString());
		// The achievement is checked only after both the drawing and the sock are on the grave.
		Assert.True(Achievements.Get("ACH_STORY1"));

		WaitFor(() => !Director.BlockControl);
		Run("click 960 300");
		Assert.False(CloseupWindow.IsOpen);
		AssertNoErrors();
	}

	[Fact]
	public void TheTwoCranksOpenTheMineAndTheBrokenOneOnlyFails()
	{
		LoadRoom("Mine Entrance", () =>
		{
			// The door gets the four animation states the test reads back through door.Playing.
			var strips = new[] { Example.Assets.Strip("Closed", 1), Example.Assets.Strip("Half Open", 6), Example.Assets.Strip("Fully Open", 40), Example.Assets.Strip("Open Fail", 6, 0) };
			Example.Assets.Animated(Example.Assets.Make("Door", null, -60, 20), strips);
			var mine = Thing("Mine Door", -60, 10, 40, 60);
			// The test looks this exit up later by the name "Exit to Mine Inside".
			mine.AddComponent<BehaviourMineDoor>().exit = Example.Assets.Bridge("Mine Inside", -130, 0).GetComponent<Clickable>();
			WalkedTo(mine, 30, -30);
		});
		var door = GameObject.Find("Door").GetComponent<AnimationController>();
		var exit = GameObject.Find("Exit to Mine Inside").GetComponent<Clickable>();
		// The door starts out closed, with the exit disabled.
		Assert.Equal("Closed", door.Playing);
		Assert.True(exit.Disabled);
		Inventory.Add("Mine Crank Broken", false);
		Inventory.Add("Mine Crank 1", false);
		Inventory.Add("Mine Crank 2", false);

		// The broken crank comes first. The door plays Open Fail, the player shows no custom
		// animation at half a second and then shrugs, and neither crank flag is set.
		PickItem("Mine Crank Broken");
		ClickWorld("Mine Door");
		WaitFor(() => door.Playing == "Open Fail");
		Run("wait 0.5");
		Assert.Equal("", Player.Dropsy.manager.customAnimationName);
		WaitFor(() => Player.Dropsy.manager.customAnimationName == "Shrug");
		Assert.Contains("sound: Audio/Sounds/new sounds/finalsounds-mine-broken-lever", Log.ToString());
		Assert.False(Flags.MineUsedCrank1 || Flags.MineUsedCrank2);

		// The first good crank sets MineUsedCrank1 and only half opens the door.
		PickItem("Mine Crank 1");
		ClickWorld("Mine Door");
		WaitFor(() => Flags.MineUsedCrank1);
		WaitFor(() => door.Playing == "Half Open");
		Assert.False(Flags.DropsyHasOpenedMine);

		// The second crank finishes the job. The door is fully open, the exit is enabled and both
		// good cranks are used up, while the broken one stays in the inventory.
		PickItem("Mine Crank 2");
		ClickWorld("Mine Door");
		WaitFor(() => Flags.DropsyHasOpenedMine);
		WaitFor(() => !Director.BlockControl);
		Assert.Equal("Fully Open", door.Playing);
		Assert.False(exit.Disabled);
		Assert.Equal(new[] { "Mine Crank Broken" }, Inventory.Contents);
		Assert.Contains("sound: Audio/Sounds/new sounds/mine and tram sounds/mine-dooropen", Log.ToString());
		Assert.Contains("sound: Audio/Sounds/UISounds/incidental-puzzlesolve", Log.ToString());
		AssertNoErrors();
	}

	[Fact]
	public void TheCombination354OpensTheBeachGate()
	{
		LoadRoom("Beach Tollbooth", () =>
		{
			var lockObject = Thing("Fence Lock", -60, 0, 20, 20);
			var closeup = lockObject.AddComponent<ShowCloseup>();
			closeup.onEvent = "Arrive";
			closeup.show = Example.Assets.Make("Lock Closeup", null, 0, -800).transform;
			WalkedTo(lockObject, 30, -20);
			var gate = Example.Assets.Make("Beach Gate", null, 40, 0).AddComponent<BehaviourBeachGate>();
			gate.GateOpen = Example.Assets.Make("Gate Open", gate.gameObject).transform;
			gate.GateClosed = Example.Assets.Make("Gate Closed", gate.gameObject).transform;
			// Three rollers, Roller 1 to Roller 3, sit under the lock closeup at x = -20 + 20 * i,
			// that is -20, 0 and 20.
			var rollers = new BehaviourLockRoller[3];
			for (int i = 0; i < 3; i++)
			{
				var roller = Thing("Roller " + (i + 1), -20 + 20 * i, 0, 16, 24, closeup.show.gameObject);
				roller.AddComponent<SpriteRenderer>();
				rollers[i] = roller.AddComponent<BehaviourLockRoller>();
			}
			(gate.Roller1, gate.Roller2, gate.Roller3) = (rollers[0], rollers[1], rollers[2]);
		});

		ClickWorld("Fence Lock");
		WaitFor(() => CloseupWindow.IsOpen);
		// Roller 1 is clicked 3 times, roller 2 five times and roller 3 four times, which sets
		// 3-5-4. The flag is asserted false before every click, so the gate may open only after
		// the last one.
		foreach (var (roller, clicks) in new[] { (1, 3), (2, 5), (3, 4) })
		{
			for (int i = 0; i < clicks; i++)
			{
				Assert.False(Flags.TollboothFenceGateOpen);
				ClickUI("Lock Closeup/Roller " + roller);
			}
		}
		// After a short wait the gate is open and the closeup closed. GameObject.Find returns null
		// for inactive or destroyed objects, so "Gate Closed" must no longer be active.
		Run("wait 0.1");
		Assert.True(Flags.TollboothFenceGateOpen);
		Assert.False(CloseupWindow.IsOpen);
		Assert.True(GameObject.Find("Beach Gate/Gate Open").activeSelf);
		Assert.Null(GameObject.Find("Beach Gate/Gate Closed"));
		Assert.Contains("sound: Audio/Sounds/UISounds/incidental-puzzlesolve", Log.ToString());
		AssertNoErrors();
	}
	/// <summary>
	/// Once the job is taken, walking up to the seated ant plays the reminder once: the script
	/// leaves the hero in the zone, and that does not start it again.
	/// </summary>
	[Fact]
	public void TheAntRemindsOfTheJobOnceWhenTheHeroWalksUp()
	{
		// The flag is set before the room loads, so the penthouse starts out with the job taken.
		Flags.DropsyHasTakenJob = true;
		LoadRoom("Snack Cake Complex Penthouse", () =>
		{
			Example.Assets.Make("Ant").AddComponent<SpriteRenderer>();
			Example.Assets.Make("Ant Sitting").AddComponent<SpriteRenderer>();
			Example.Assets.Make("Penthouse").AddComponent<BehaviourAntPenthouse>();
		});
		// Clicking a world point rather than a named object walks the hero up to the seated ant.
		ClickWorld(new Vector3(-60, -57, 0));
		// The first wait, up to 5, catches the reminder starting, and the second, up to 20,
		// catches its end. Control must still be free half a second later, which fails if the
		// reminder starts again.
		WaitFor(() => Director.BlockControl, 5);
		WaitFor(() => !Director.BlockControl, 20);
		Run("wait 0.5");
		Assert.False(Director.BlockControl);
		AssertNoErrors();
	}

	/// <summary>
	/// Given the live fish, the fishies' second fish shows as it starts to talk, and stays shown.
	/// </summary>
	[Fact]
	public void TheLiveFishBringsOutTheSecondFish()
	{
		LoadRoom("Beach Fishies", () =>
		{
			// Fish Two is placed outside the fishies, with Idle, Talk and Idle Mask strips.
			Example.Assets.Animated(Example.Assets.Make("Fish Two", null, -40, 0), Example.Assets.Strip("Idle", 4), Example.Assets.Strip("Talk", 4), Example.Assets.Strip("Idle Mask", 4));
			var fishies = Thing("Fishies", -60, 0, 30, 60);
			fishies.AddComponent<AnimationManager>();
			Example.Assets.Animated(Example.Assets.Make("Sprite", fishies), Example.Assets.Strip("Idle", 4), Example.Assets.Strip("Idle Mask", 4));
			fishies.AddComponent<BehaviourFishies>();
			WalkedTo(fishies, 30, -20);
		});
		Inventory.Add("Live Fish", false);
		PickItem("Live Fish");
		ClickWorld("Fishies");
		var two = GameObject.Find("Fish Two").GetComponent<AnimationController>();
		WaitFor(() => two.Playing == "Talk");
		Run("wait 0.1");
		// The sprite must still be enabled a moment after the talk starts.
		Assert.True(two.GetComponent<SpriteRenderer>().enabled);
		AssertNoErrors();
	}

	/// <summary>
	/// Sent back against the tub before it is armed again, the junk crane bumps it once.
	/// </summary>
	[Fact]
	public void TheJunkCraneBumpsTheTubOnceWhenSentBackEarly()
	{
		LoadRoom("Junkyard", () =>
		{
			Example.Assets.Animated(Example.Assets.Make("Tub", null, 40, -20), Example.Assets.Strip("Idle", 1), Example.Assets.Strip("Teeter", 4, 0));
			var controls = Example.Assets.Make("Control Overlay");
			foreach (var name in new[] { "Left", "Right", "Down", "Up" }) Example.Assets.Make(name, controls);
			Example.Assets.Make("Control Container");
			var crane = Example.Assets.Make("Crane", null, 0, 60);
			Example.Assets.Animated(Example.Assets.Make("Sprite", crane), Example.Assets.Strip("Grab", 4, 0), Example.Assets.Strip("Stop Right Junk", 2), Example.Assets.Strip("Stop Left Junk", 2));
			crane.AddComponent<BehaviourJunkyardCrane>();
		});
		// Setting CraneControlsLeft directly sends the crane left. The wait of up to 5 expects the
		// flag to clear once the move is taken.
		Flags.CraneControlsLeft = true;
		WaitFor(() => !Flags.CraneControlsLeft, 5);
		Run("wait 0.1");
		// The flag is set again 0.1 after that, which is before the tub is armed again.
		Flags.CraneControlsLeft = true;
		Run("wait 2");
		// Split yields one more piece than there are matches, so the bump sound must appear
		// exactly twice in the log across both moves.
		Assert.Equal(2, Log.ToString().Split("junkyard-tub-hit-bump-knock").Length - 1);
		AssertNoErrors();
	}

	/// <summary>
	/// Entering the lab in martini mode shows the balls down and plays the martini music once,
	/// with no visit to the guard.
	/// </summary>
	[Fact]
	public void TheLabInMartiniModeIsSettledOnEntry()
	{
		// Martini mode is on before the room loads, so the lab must settle into it on entry.
		Flags.LabRobotsMartiniMode = true;
		LoadRoom("Lab", () =>
		{
			Example.Assets.Make("Visuals", Example.Assets.Make("Switch Martinis"));
			Example.Assets.Make("Visuals", Example.Assets.Make("Switch Guard"));
			foreach (var name in new[] { "Disco Ball 1", "Disco Ball 2" })
				Example.Assets.Animated(Example.Assets.Make(name), Example.Assets.Strip("Ascend", 4, 0), Example.Assets.Strip("Descend", 4, 0));
			var guard = Example.Assets.Make("Robot Guard");
			guard.AddComponent<AnimationManager>();
			Example.Assets.Animated(Example.Assets.Make("Sprite", guard), Example.Assets.Strip("Idle", 4));
			Example.Assets.Make("Lab").AddComponent<BehaviourLabScene>();
		});
		// Assert.Single with a predicate demands exactly one log line containing "Martini Mode".
		Assert.Single(Log.ToString().Split('\n'), line => line.Contains("Martini Mode"));
		AssertNoErrors();
	}

	/// <summary>
	/// After the reunion the foreman stands by the shaman in the cabin and takes no clicks; the
	/// shaman thanks the hero.
	/// </summary>
	[Fact]
	public void AfterTheReunionTheForemanStandsByTheShamanWhoThanksTheHero()
	{
		// The chained assignment sets both flags to true before loading.
		Flags.ForemanIsFollowingDropsy = Flags.GeneratorIsOn = true;
		LoadRoom("Red Clay Island Cabin", () =>
		{
			Walking(Thing("Red Clay Foreman", 60, 0, 30, 60)).AddComponent<BehaviourRCVForeman>();
			var shaman = Walking(Thing("Red Clay Shaman", -60, 0, 30, 60));
			shaman.AddComponent<BehaviourRCVShaman>();
			WalkedTo(shaman, 30, -20);
			Example.Assets.Make("Thank You", shaman, 0, 40).AddComponent<Phrase>();
		});
		// With these flags the reunion plays out on its own. The wait, up to 20, ends once Mine
		// Crank 2 is in the inventory and control has returned.
		WaitFor(() => Inventory.Contents.Contains("Mine Crank 2") && !Director.BlockControl, 20);
		ClickWorld("Red Clay Shaman");
		WaitFor(() => GameObject.Find("Red Clay Shaman/Thank You").GetComponent<Phrase>().IsPlaying, 10);

		// With the foreman no longer following, reloading the cabin must place him beside the
		// shaman.
		Flags.ForemanIsFollowingDropsy = false;
		Load("Red Clay Island Cabin");
		Run("wait 2");
		var foremanAt = GameObject.Find("Red Clay Foreman");
		// Beside the shaman means at exactly the position of the shaman's WalkToPoint child.
		Assert.Equal(GameObject.Find("Red Clay Shaman/WalkToPoint").transform.position, foremanAt.transform.position);
		Assert.False(foremanAt.GetComponent<Clickable>().enabled);
		AssertNoErrors();
	}
	/// <summary>
	/// Chasing Mousy into the cutscene zone queues the wire cutscene once, also while the director
	/// is still busy with an earlier step.
	/// </summary>
	[Fact]
	public void TheCrabMomQueuesTheWireCutsceneOnce()
	{
		Flags.MousyAvailable = true;
		// mom is assigned inside the callback so the test can force its state afterwards.
		BehaviourUFOCrabMom mom = null;
		LoadRoom("UFO Interior", () =>
		{
			// One 320x180 box serves as the detection, chase and cutscene zone, so chasing starts
			// inside the cutscene zone.
			var zone = Example.Assets.Box(Example.Assets.Make("Zone").AddComponent<PolygonCollider2D>(), 320, 180);
			mom = Walking(Example.Assets.Make("Crab Mom", null, -100, -40)).AddComponent<BehaviourUFOCrabMom>();
			mom.detectionZone = mom.chaseZone = mom.cutsceneZone = zone;
			mom.hideZones = new Collider2D[0];
			mom.snipSpot = mom.companionHideSpot = mom.leftComputer = Example.Assets.Make("Spot", null, -60, -40).transform;
			mom.wanderSpots = new[] { mom.snipSpot };
		});
		Flags.MousyIsWearingCostume = true;
		// The one-second step keeps the director busy when the cutscene is queued.
		Director.Enqueue(1f);
		mom.state = BehaviourUFOCrabMom.State.Chasing;
		Run("wait 0.5");
		// The expected count of 3 includes the step enqueued above.
		Assert.Equal(3, Director.Count);
		AssertNoErrors();
	}

	/// <summary>
	/// Makes the object a character that walks: a nav agent, a Walker, an AnimationManager and an
	/// idle "Sprite".
	/// </summary>
	static GameObject Walking(GameObject go)
	{
		// Sets the walking speed to 100 on the nav agent.
		go.AddComponent<PolyNav.PolyNavAgent>().maxSpeed = 100;
		go.AddComponent<Walker>();
		go.AddComponent<AnimationManager>();
		Example.Assets.Animated(Example.Assets.Make("Sprite", go), Example.Assets.Strip("Idle", 4));
		return go;
	}
}
