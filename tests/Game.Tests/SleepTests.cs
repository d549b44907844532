/*
 * Checks sleeping in the Trailer. The bed's sleep clock takes the hero to a chosen time of day. A
 * dream scene is ended by the Gate Keeper, who brings him back. The wall clock moves on after a
 * room entry only while its flag conditions hold. RegisterRooms builds the Trailer and Dream 2 to
 * Dream 5 as bare rooms holding only what these scripts look up. SleepUntil clicks the bed and
 * picks a time.
 */
using UnityEngine;
using Xunit;

public class SleepTests : GameTest
{
	/// <summary>
	/// A room with a clickable Bed (walked to, then "Arrive"), its "Wakeup Spot" and "Companion
	/// Spot" and a "Blanket", and the dream scenes with the Gate Keeper in the hero's path.
	/// </summary>
	void RegisterRooms(bool canDream)
	{
		EngineHost.RegisterScene("Trailer", () =>
		{
			Example.Assets.Room("Trailer");
			var bed = Example.Assets.Make("Bed", null, -60, -20);
			Example.Assets.Make("WalkToPoint", bed, 30, -10);
			Example.Assets.Make("Wakeup Spot", bed, 0, 10);
			Example.Assets.Make("Companion Spot", bed, 40, 0);
			Example.Assets.Make("Blanket", null, -60, -10).AddComponent<SpriteRenderer>();
			bed.AddComponent<Clickable>();
			Example.Assets.Box(bed.AddComponent<PolygonCollider2D>(), 60, 30);
			bed.AddComponent<UseWalkToPoint>();
			// CanDreamHere is the only difference between the two setups, and the Dream scenes are
			// registered either way.
			bed.AddComponent<Bed>().CanDreamHere = canDream;
		});
		for (int i = 2; i <= 5; i++)
		{
			var dream = "Dream " + i;
			EngineHost.RegisterScene(dream, () =>
			{
				Example.Assets.Room(dream);
				var keeper = Example.Assets.Make("Gate Keeper", null, 60, -20);
				Example.Assets.Animated(Example.Assets.Make("Gate Keeper Mouth", keeper), Example.Assets.Strip("Idle", 1),
					Example.Assets.Strip("Awaken", 4, 0), Example.Assets.Strip("Open", 4, 0), Example.Assets.Strip("Idle Open", 1),
					Example.Assets.Strip("Swallow", 10, 0));
				Example.Assets.Animated(Example.Assets.Make("Gate Keeper Tongue", keeper), Example.Assets.Strip("Idle", 1), Example.Assets.Strip("Tongue", 6, 0));
				Example.Assets.Make("FrontLayer", keeper).AddComponent<SpriteRenderer>();
				keeper.AddComponent<BehaviourGateKeeper>();
			});
		}
	}

	/// <summary>
	/// Clicks the bed, waits for the walk and the sleep clock, and picks a time.
	/// </summary>
	void SleepUntil(string time)
	{
		ClickWorld("Bed");
		Run("wait 3");
		Assert.True(SleepClockWindow.IsOpen);
		ClickUI(time);
		Run("wait 8");
	}

	[Fact]
	public void SleepingToAChosenTimeOfDay()
	{
		RegisterRooms(false);
		Flags.DadGoneToWork = true;
		Flags.FirstTimeWakingUp = true;
		Clock.TotalHours = 12;
		Load("Trailer");
		Run("wait 3");
		Assert.Equal(TimeOfDay.Day, Clock.CurrentTime);
		var before = GameObject.Find("Bed");

		SleepUntil("Night");

		Assert.Equal("Trailer", ActiveScene);
		// The Bed found before sleeping is gone afterwards, which shows the Trailer was loaded
		// again rather than kept.
		Assert.True(before == null, "the room was reloaded");
		Assert.Equal(TimeOfDay.Night, Clock.CurrentTime);
		Assert.Equal("Graphics/Skybox/Sky/sky-night", GameObject.Find("Skybox").transform.Find("Sky").GetComponent<SpriteRenderer>().sprite.name);
		Assert.False(SleepClockWindow.IsOpen);
		var spot = GameObject.Find("Bed").transform.Find("Wakeup Spot").position;
		Assert.True(Vector2.Distance(Player.Dropsy.transform.position, spot) < 1, "hero at " + Player.Dropsy.transform.position);
		Assert.True(GameObject.Find("Blanket").GetComponent<SpriteRenderer>().enabled);
		Assert.True(Flags.DropsyHasWokenUp);
		AssertNoErrors();
	}

	[Fact]
	public void AfterADayWithoutDreamsTheHeroDreamsAndTheGateKeeperBringsHimBack()
	{
		RegisterRooms(true);
		Flags.DadGoneToWork = true;
		Flags.FirstTimeWakingUp = true;
		// 24 * 1000 + 12 is 24012 hours: 1000 whole days plus 12, the same hour of the day as the
		// first test's 12.
		Clock.TotalHours = 24 * 1000 + 12;
		GameState.Numbers["Dream"] = 5;
		Load("Trailer");
		Run("wait 3");

		SleepUntil("Dawn");

		Assert.Equal("Dream 5", ActiveScene);
		// With the counter set to 5, Dream 5 plays, and afterwards the counter reads 2, the lowest
		// registered dream.
		Assert.Equal(2, GameState.Numbers["Dream"]);
		Assert.True(Achievements.Get("ACH_DREAMWEAVER"));
		Run("wait 12");

		Assert.Equal("Trailer", ActiveScene);
		Assert.Equal(TimeOfDay.Dawn, Clock.CurrentTime);
		var spot = GameObject.Find("Bed").transform.Find("Wakeup Spot").position;
		Assert.True(Vector2.Distance(Player.Dropsy.transform.position, spot) < 1, "hero at " + Player.Dropsy.transform.position);
		AssertNoErrors();
	}

	static float ClockY => GameObject.Find("Clock").transform.localPosition.y;

	[Fact]
	public void RoomEntriesMoveTheClockOnOnlyWhileItsConditionsHold()
	{
		RegisterRooms(false);
		Clock.PauseTime = false;
		// At 17 hours the first load adds no hour, because the flags set further down are still
		// off.
		Clock.TotalHours = 17;
		Load("Trailer");
		Run("wait 3");
		Assert.Equal(17, Clock.TotalHours);
		ClickWorld("Bed");
		Run("wait 5");
		Assert.False(SleepClockWindow.IsOpen);
		// With canDream false and those flags off, the bed does not open the sleep clock, and the
		// clock stays above y 87, where it sits closed.
		Assert.True(ClockY > 87);

		Flags.DadGoneToWork = Flags.DropsyHasDirtySock = true;
		ClickWorld("Exit to Trailer");
		Run("wait 6");

		// Once DadGoneToWork and DropsyHasDirtySock hold, entering the Trailer again adds one
		// hour, from 17 to 18, which falls in Dusk. The clock drops below y 75 and closes again
		// about 5 s later.
		Assert.Equal(18, Clock.TotalHours);
		Assert.True(ClockY < 75, "the clock pops open");
		Run("wait 4");
		Assert.True(ClockY > 87, "and closes after 5 s");
		Assert.Equal(TimeOfDay.Dusk, Clock.CurrentTime);

		// Skipping back to no time of day leaves the hour as it is.
		Clock.SkipBackwardTo(TimeOfDay.None);
		Run("wait 0.1");
		Assert.Equal(18, Clock.TotalHours);
		AssertNoErrors();
	}
}
