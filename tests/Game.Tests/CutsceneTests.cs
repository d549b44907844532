using PolyNav;
using UnityEngine;
using Xunit;

public class CutsceneTests : GameTest
{
	/// <summary>
	/// The rotten snack cake given to the caged crab sets MutantCrabHasEscapedTank and changes to
	/// "Beach Main", where the escape cutscene walks the crab out and changes back to "Beach Museum
	/// Exhibit" with the hero where he stood; the tank is then empty.
	/// </summary>
	[Fact]
	public void TheCrabEscapesOverTheBeachAndTheHeroIsBackAtTheTank()
	{
		EngineHost.RegisterScene("Beach Museum Exhibit", () =>
		{
			Example.Assets.Room("Beach Museum Exhibit");
			var crab = Walkable("Caged Crab", -60, 30);
			crab.AddComponent<AnimationManager>();
			Example.Assets.Animated(crab, Example.Assets.Strip("Idle", 4), Example.Assets.Strip("Alert", 6, 0));
			crab.AddComponent<BehaviourCagedCrab>().escapeClip = Resources.Load<AudioClip>("Audio/Sounds/crab-escape");
		});
		EngineHost.RegisterScene("Beach Main", () =>
		{
			Example.Assets.Room("Beach Main");
			var crab = Example.Assets.Make("Mutant Crab", null, 0, -40);
			crab.AddComponent<PolyNavAgent>().maxSpeed = 60;
			var escape = Example.Assets.Make("Crab Escape").AddComponent<BehaviourCrabEscapeCutscene>();
			escape.crabWalker = crab.AddComponent<Walker>();
			escape.exitPoint = Example.Assets.Make("Exit Point", null, -150, -40).transform;
			escape.thingsToHide = new[] { Example.Assets.Make("Crab Sign") };
		});
		Load("Beach Museum Exhibit");
		Run("wait 2");
		Inventory.Add("Rotten Snack Cake", false);
		PickItem("Rotten Snack Cake");
		ClickWorld("Caged Crab");
		WaitFor(() => ActiveScene == "Beach Main", 20);

		Assert.True(Flags.MutantCrabHasEscapedTank);
		Assert.True(Flags.CrabEscapeCutscene);
		Assert.Empty(Inventory.Contents);
		Assert.Contains("sound: Audio/Sounds/crab-escape", Log.ToString());
		Assert.Equal(new Vector3(-30, -40, 0), BehaviourCrabEscapeCutscene.DropsyPosition);
		Run("wait 0.1");
		Assert.Null(GameObject.Find("Crab Sign"));
		var crabAt = GameObject.Find("Mutant Crab").transform;
		WaitFor(() => crabAt.position.x < -149, 10);

		WaitFor(() => ActiveScene == "Beach Museum Exhibit", 10);
		WaitFor(() => !Director.BlockControl, 10);
		Assert.Equal(new Vector3(-30, -40, 0), Player.Dropsy.transform.position);
		Assert.Null(GameObject.Find("Caged Crab"));
		Assert.False(Flags.CrabEscapeCutscene);
		Assert.False(SceneBridge.BlockPlacement);
		AssertNoErrors();
	}

	/// <summary>
	/// Until the Rascal Tyre is on the scooter, walking to within 50 units right of the airport
	/// guard stops the hero, scares him and walks him back 60 units. Shown the tyre on arrival the
	/// guard wakes but still blocks; put on the scooter, it lets the hero pass.
	/// </summary>
	[Fact]
	public void TheAirportGuardPushesTheHeroBackUntilTheTyreIsOnTheScooter()
	{
		EngineHost.RegisterScene("Airport", () =>
		{
			Example.Assets.Room("Airport");
			var guard = Walkable("Airport Guard", -60, 70);
			guard.AddComponent<AnimationManager>();
			Example.Assets.Animated(guard, Example.Assets.Strip("Idle", 4), Example.Assets.Strip("Idle Awake", 4), Example.Assets.Strip("Yell", 4),
				Example.Assets.Strip("Talk", 4), Example.Assets.Strip("Wake Up", 6, 0));
			guard.AddComponent<BehaviourAirportGuard>();
			Example.Assets.Make("GuardHugPoint", null, -30, -40);
			var scooter = Walkable("Rascal Scooter", 60, 0);
			Example.Assets.Animated(scooter, Example.Assets.Strip("Broken", 1), Example.Assets.Strip("Fixed", 1));
			scooter.AddComponent<BehaviourRascalScooter>();
		});
		Load("Airport");
		Run("wait 2");
		ClickWorld(new Vector3(-100, -40, 0));
		WaitFor(() => Director.BlockControl, 5);
		Assert.InRange(Player.Dropsy.transform.position.x, -12, -10);
		WaitFor(() => Player.Dropsy.controller.Playing == "Scared", 3);
		Assert.Contains("sound: Audio/Sounds/Dropsy/scared-1", Log.ToString());
		WaitFor(() => !Director.BlockControl, 10);
		Assert.InRange(Player.Dropsy.transform.position.x, 48, 50);

		Inventory.Add("Rascal Tyre", false);
		PickItem("Rascal Tyre");
		ClickWorld("Airport Guard");
		WaitFor(() => Flags.ShowedAirportGuardTyre, 5);
		WaitFor(() => !Director.BlockControl, 10);
		Assert.Equal("Idle Awake", GameObject.Find("Airport Guard").GetComponent<AnimationManager>().IdleAnimation);
		Assert.Equal(new[] { "Rascal Tyre" }, Inventory.Contents);
		ClickWorld(new Vector3(-100, -40, 0));
		WaitFor(() => Director.BlockControl, 5);
		WaitFor(() => !Director.BlockControl, 10);
		Assert.InRange(Player.Dropsy.transform.position.x, 48, 50);

		PickItem("Rascal Tyre");
		ClickWorld("Rascal Scooter");
		WaitFor(() => Flags.AttachedRascalTyre, 10);
		Assert.Empty(Inventory.Contents);
		WaitFor(() => !Director.BlockControl, 5);
		Assert.Equal("Fixed", GameObject.Find("Rascal Scooter").GetComponent<AnimationController>().Playing);
		ClickWorld(new Vector3(-100, -40, 0));
		Run("wait 3");
		Assert.Equal(new Vector3(-100, -40, 0), Player.Dropsy.transform.position);
		AssertNoErrors();
	}

	/// <summary>
	/// Entering the Chaos Circus Ring, where the hero wakes on the spot, plays him stunned to the
	/// end and starts the police chase with its achievement.
	/// </summary>
	[Fact]
	public void WakingUpStunnedInTheCircusRingStartsThePoliceChase()
	{
		const string ring = "Snack Cake Complex Chaos Circus Ring";
		EngineHost.RegisterScene(ring, () =>
		{
			Example.Assets.Room(ring);
			// The hero wakes where he lies: the entry he is placed at has no point to walk in to.
			Object.FindObjectOfType<SceneBridge>().isDefaultEntryPoint = false;
			var lying = Example.Assets.Make("Lying Spot", null, -40, -40).AddComponent<SceneBridge>();
			Example.Assets.Make("WalkOffPoint", lying.gameObject);
			Example.Assets.Make("Wakeup Stunned").AddComponent<CutsceneWakeupStunned>();
		});
		Load(ring);
		Run("wait 0.1");

		Assert.True(Flags.PoliceChase);
		Assert.True(Achievements.Get("ACH_STORY9"));
		Assert.Equal("Stunned", Player.Dropsy.controller.Playing);
		// The 8-frame strip to its end, the second's wait and the Director's 0.2 s tail.
		Assert.InRange(WaitFor(() => !Director.BlockControl, 5), 2.2f, 2.8f);
		Assert.Equal(new Vector3(-40, -40, 0), Player.Dropsy.transform.position);
		AssertNoErrors();
	}

	/// <summary>
	/// In a dream, walking near the gate keeper has it open, lick the hero in and swallow him (the
	/// gulp on the Swallow strip's frame 7), then the game changes to the scene the hero fell asleep
	/// in, where he wakes up at his bed.
	/// </summary>
	[Fact]
	public void TheGateKeeperSwallowsTheDreamerWhoWakesInHisBed()
	{
		EngineHost.RegisterScene("Dream 2", () =>
		{
			Example.Assets.Room("Dream 2");
			var keeper = Example.Assets.Make("Gate Keeper", null, -60, 0);
			keeper.AddComponent<BehaviourGateKeeper>();
			Example.Assets.Animated(Example.Assets.Make("Gate Keeper Mouth", keeper), Example.Assets.Strip("Idle", 1), Example.Assets.Strip("Awaken", 6, 0),
				Example.Assets.Strip("Open", 6, 0), Example.Assets.Strip("Idle Open", 2), Example.Assets.Strip("Swallow", 10, 0));
			Example.Assets.Animated(Example.Assets.Make("Gate Keeper Tongue", keeper), Example.Assets.Strip("Idle", 1), Example.Assets.Strip("Tongue", 6, 0));
			Example.Assets.Make("FrontLayer", keeper);
		});
		EngineHost.RegisterScene("Trailer", () =>
		{
			Example.Assets.Room("Trailer");
			var bed = Example.Assets.Make("Bed", null, 40, -20);
			bed.AddComponent<Bed>();
			Example.Assets.Make("Wakeup Spot", bed, -20, -20);
			Example.Assets.Make("Blanket").AddComponent<SpriteRenderer>();
		});
		// What the bed's sleep leaves when it sends the hero into a dream.
		Strings.SleepScene = "Trailer";
		Flags.FirstTimeWakingUp = true;
		Load("Dream 2");
		Run("wait 2");
		var dreamer = Player.Dropsy;
		ClickWorld(new Vector3(-20, -40, 0));
		WaitFor(() => Director.BlockControl, 5);
		WaitFor(() => dreamer.controller.Tint.a == 0, 10);
		Assert.Equal(new Vector3(-70, -48, 0), dreamer.transform.position);
		Assert.Contains("sound: Audio/Sounds/Characters/gcsnd", Log.ToString());
		Assert.Contains("sound: Audio/Sounds/new sounds/finalsounds-gatekeeper-whipcrack", Log.ToString());
		WaitFor(() => Log.ToString().Contains("sound: Audio/Sounds/new sounds/finalsounds-gatekeeper-gulp"), 3);

		WaitFor(() => ActiveScene == "Trailer", 10);
		WaitFor(() => !Director.BlockControl, 10);
		Assert.Equal(new Vector3(20, -40, 0), Player.Dropsy.transform.position);
		Assert.True(Flags.DropsyHasWokenUp);
		Assert.True(GameObject.Find("Blanket").GetComponent<SpriteRenderer>().enabled);
		AssertNoErrors();
	}

	/// <summary>
	/// A clickable object at (x, 0) that the hero walks to (its "WalkToPoint" dx along, 40 below).
	/// </summary>
	static GameObject Walkable(string name, float x, float dx)
	{
		var thing = Thing(name, x, 0, 30, 60);
		WalkedTo(thing, dx, -40);
		return thing;
	}
}
