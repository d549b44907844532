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
		WaitFor(() => Flags.BoughtAlienCall);
		Assert.Empty(Inventory.Contents);
		Run("wait 0.1");
		Assert.Equal("Give", Player.Dropsy.manager.customAnimationName);

		WaitFor(() => GameObject.Find("Alien Dude").GetComponent<Dialogue2>()?.IsPlaying == true);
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
			tree.AddComponent<BehaviourTreeHugger>().sprites = Enumerable.Range(0, 7).Select(i => Example.Assets.Cel()).ToArray();
			WalkedTo(tree, 30, -20);
		});

		for (int day = 0; day < 2; day++)
		{
			Run("press Left Button", "release Left Button");
			Assert.Equal("Hug", Cursor.CursorAction);
			ClickWorld("Sad Tree");
			WaitFor(() => Player.Dropsy.manager.customAnimationName == "Hug Success Side");
			WaitFor(() => !Director.BlockControl);
			Assert.True(Flags.HuggedSadTree);
			Assert.Equal(day + 1, GameState.GetNumber("Tree Happiness"));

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
		Inventory.Add("Birthday Drawing", false);
		Inventory.Add("Dirty Sock", false);

		PickItem("Birthday Drawing");
		ClickWorld("Mom's Grave");
		WaitFor(() => Flags.DropsyHasPlacedDrawing);
		Assert.Equal(new[] { "Dirty Sock" }, Inventory.Contents);
		Assert.True(CloseupWindow.IsOpen);
		Assert.Contains("sound: Audio/Sounds/UISounds/incidental-discovery", Log.ToString());

		WaitFor(() => !Director.BlockControl);
		Run("click 960 300");
		Assert.False(CloseupWindow.IsOpen);
		PickItem("Dirty Sock");
		ClickWorld("Mom's Grave");
		WaitFor(() => Flags.DropsyHasPlacedSock);
		Assert.Empty(Inventory.Contents);
		Assert.Contains("sound: Audio/Sounds/UISounds/incidental-puzzle-somber", Log.ToString());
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
			var strips = new[] { Example.Assets.Strip("Closed", 1), Example.Assets.Strip("Half Open", 6), Example.Assets.Strip("Fully Open", 40), Example.Assets.Strip("Open Fail", 6, 0) };
			Example.Assets.Animated(Example.Assets.Make("Door", null, -60, 20), strips);
			var mine = Thing("Mine Door", -60, 10, 40, 60);
			mine.AddComponent<BehaviourMineDoor>().exit = Example.Assets.Bridge("Mine Inside", -130, 0).GetComponent<Clickable>();
			WalkedTo(mine, 30, -30);
		});
		var door = GameObject.Find("Door").GetComponent<AnimationController>();
		var exit = GameObject.Find("Exit to Mine Inside").GetComponent<Clickable>();
		Assert.Equal("Closed", door.Playing);
		Assert.True(exit.Disabled);
		Inventory.Add("Mine Crank Broken", false);
		Inventory.Add("Mine Crank 1", false);
		Inventory.Add("Mine Crank 2", false);

		PickItem("Mine Crank Broken");
		ClickWorld("Mine Door");
		WaitFor(() => door.Playing == "Open Fail");
		Run("wait 0.5");
		Assert.Equal("", Player.Dropsy.manager.customAnimationName);
		WaitFor(() => Player.Dropsy.manager.customAnimationName == "Shrug");
		Assert.Contains("sound: Audio/Sounds/new sounds/finalsounds-mine-broken-lever", Log.ToString());
		Assert.False(Flags.MineUsedCrank1 || Flags.MineUsedCrank2);

		PickItem("Mine Crank 1");
		ClickWorld("Mine Door");
		WaitFor(() => Flags.MineUsedCrank1);
		WaitFor(() => door.Playing == "Half Open");
		Assert.False(Flags.DropsyHasOpenedMine);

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
		foreach (var (roller, clicks) in new[] { (1, 3), (2, 5), (3, 4) })
		{
			for (int i = 0; i < clicks; i++)
			{
				Assert.False(Flags.TollboothFenceGateOpen);
				ClickUI("Lock Closeup/Roller " + roller);
			}
		}
		Run("wait 0.1");
		Assert.True(Flags.TollboothFenceGateOpen);
		Assert.False(CloseupWindow.IsOpen);
		Assert.True(GameObject.Find("Beach Gate/Gate Open").activeSelf);
		Assert.Null(GameObject.Find("Beach Gate/Gate Closed"));
		Assert.Contains("sound: Audio/Sounds/UISounds/incidental-puzzlesolve", Log.ToString());
		AssertNoErrors();
	}
}
