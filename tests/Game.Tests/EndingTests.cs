/*
 * Drives late-game features through GameTest's commands: the bird mask worn and taken off on the
 * hero, the file window's fart button counting toward ACH_GASSY, the credits running out into a
 * fresh game at the splash, and the final ant hug leading to the starship scene. Each test loads a
 * scene, feeds input and waits, then checks game state, the active scene or the captured log, and
 * ends on AssertNoErrors.
 */
using Example;
using UnityEngine;
using Xunit;

public class EndingTests : GameTest
{
	[Fact]
	public void BirdMaskTogglesInForestNest()
	{
		Load("Forest Nest");
		Run("wait 2");
		Inventory.Add("Bird Mask", false);

		UseOnHero("Bird Mask");
		Run("wait 3");
		Assert.True(Player.Dropsy.IsWearingBirdMask);
		Assert.Equal("Mask Idle", Player.Dropsy.manager.IdleAnimation);

		UseOnHero("Bird Mask");
		Run("wait 3");
		Assert.False(Player.Dropsy.IsWearingBirdMask);
		Assert.Equal("Idle", Player.Dropsy.manager.IdleAnimation);
		AssertNoErrors();
	}

	[Fact]
	public void HundredFartsInTheFileWindowEarnGassy()
	{
		Load("City Main");
		Run("wait 2", "press Escape", "wait 0.1", "release Escape", "wait 1");
		ClickUI("Options Window/File");
		Run("wait 1");
		// Ninety-nine clicks leave the achievement unset, so the next click proves that the
		// hundredth one alone grants it.
		for (int i = 0; i < 99; i++) ClickUI("File Window/Fart");
		Assert.False(Achievements.Get("ACH_GASSY"));
		ClickUI("File Window/Fart");
		Assert.True(Achievements.Get("ACH_GASSY"));
		AssertNoErrors();
	}

	[Fact]
	public void CreditsEndRestartsTheGameAtTheSplash()
	{
		Flags.Set("Test Flag", true);
		Inventory.Add("Alien Call", false);
		Load("Credits");
		// At 165 s into the credits the scene is still Credits, and by 185 s it is Splash, so the
		// switch falls in that 20 s window.
		Run("wait 165");
		Assert.Equal("Credits", ActiveScene);
		Run("wait 20");

		Assert.Equal("Splash", ActiveScene);
		Assert.False(GameState.FlagExists("Test Flag"));
		Assert.Empty(Inventory.Contents);
		Assert.Null(GameObject.Find("UI Camera"));
		AssertNoErrors();
	}

	[Fact]
	public void HuggingTheFinalAntGetsTheHeroShotThenTheStarshipScene()
	{
		LoadRoom("Homeworld", () =>
		{
			var ant = Thing("Ant", -60, 0, 30, 60);
			ant.AddComponent<AnimationManager>();
			Example.Assets.Animated(ant, Example.Assets.Strip("Idle", 4), Example.Assets.Strip("Raise Gun", 6, 0),
				Example.Assets.Strip("Shoot", 6, 0), Example.Assets.Strip("Wind", 6, 0));
			ant.AddComponent<BehaviourAntFinal>();
			WalkedTo(ant, 30, -20);
			Example.Assets.Make("Starship", null, 0, 300);
			Example.Assets.Make("Camera Point");
		});
		Run("press Left Button", "release Left Button");
		ClickWorld("Ant");
		// The waits run in sequence: up to the default 15 s for the gunshot, then 5 s for the
		// fall, then 40 s for the starship scene.
		WaitFor(() => Log.ToString().Contains("sound: Audio/Sounds/new sounds/gunshot"));
		WaitFor(() => Log.ToString().Contains("sound: Audio/Sounds/new sounds/misc new sounds/dad-fall"), 5);
		WaitFor(() => ActiveScene == "Starship", 40);
		AssertNoErrors();
	}

	/// <summary>
	/// Takes the item out of the inventory as a player does and clicks it on the hero.
	/// </summary>
	void UseOnHero(string item)
	{
		PickItem(item);
		ClickWorld(Player.Dropsy.transform.position + new Vector3(0, 40, 0));
	}
}
