/*
 * Drives the companion Eughh through button presses and world clicks. One test toggles the Hug
 * cursor action and hugs him twice. The other has him follow the hero, takes control of him with
 * R1 to dig a spot, and checks that he follows the hero again after a scene change. Each step is
 * checked through flags, the cursor action, logged sound names and positions.
 */
using System.Text.RegularExpressions;
using Example;
using UnityEngine;
using Xunit;

public class CompanionTests : GameTest
{
	[Fact]
	public void HugButtonThenClickOnEughhHugsHim()
	{
		Flags.EughhAvailable = true;
		Load("City Main");
		Run("wait 2");
		Run("press Left Button", "release Left Button");
		Assert.Equal("Hug", Cursor.CursorAction);
		ClickWorld(Player.Eughh.transform.position + new Vector3(0, 10, 0));
		Run("wait 6");

		Assert.True(Flags.HuggedEughh);
		Assert.Equal("First", GameObject.Find("Hugger").GetComponent<AnimationController>().Playing);
		Assert.Contains("sound: Audio/Sounds/UISounds/incedental-hugyay", Log.ToString());

		// The button toggles back to Click; a second hug shows the "Subsequent" popup.
		Run("press Left Button", "release Left Button", "press Left Button", "release Left Button");
		Assert.Equal("Click", Cursor.CursorAction);
		Run("press Left Button", "release Left Button");
		ClickWorld(Player.Eughh.transform.position + new Vector3(0, 10, 0));
		Run("wait 6");
		Assert.Equal("Subsequent", GameObject.Find("Hugger").GetComponent<AnimationController>().Playing);
		// Each hug logs the yay sound once, so two hugs leave exactly two matches in the log.
		Assert.Equal(2, Regex.Matches(Log.ToString(), "incedental-hugyay").Count);
		AssertNoErrors();
	}

	[Fact]
	public void EughhFollowsThenTakesControlAndDigs()
	{
		// The builder runs while BuildDepth is above zero, so Awake on these components waits
		// until it returns and finds DigFlag and the other fields already set.
		EngineHost.RegisterScene("City Park", () =>
		{
			Example.Assets.Room("City Park");
			Example.Assets.Bridge("City Main", -140, -40);
			var spot = Example.Assets.Make("Dig Spot", null, -100, -40);
			spot.AddComponent<Clickable>();
			Example.Assets.Box(spot.AddComponent<PolygonCollider2D>(), 20, 20);
			spot.AddComponent<Diggable>().DigFlag = "Dug City Park";
			spot.AddComponent<UseWalkToPoint>();
			Example.Assets.Make("WalkToPoint", spot, 20, 0);
		});
		Flags.EughhAvailable = true;
		Load("City Park");
		Run("wait 2");
		ClickWorld(new Vector3(-20, -60, 0));
		Run("wait 4");
		Assert.True(Vector2.Distance(Player.Eughh.transform.position, Player.Dropsy.transform.position) < 60, "Eughh at " + Player.Eughh.transform.position);

		Run("press R1", "release R1");
		Assert.Equal(Player.Eughh, Player.Current);
		Assert.Equal("Eughh", Cursor.CursorAction);
		var hero = Player.Dropsy.transform.position;
		ClickWorld("Dig Spot");
		Run("wait 6");
		Assert.True(Flags.Get("Dug City Park"));
		// Eughh does the digging, and the hero stays exactly where he was when control passed to
		// Eughh.
		Assert.Equal(hero, Player.Dropsy.transform.position);

		// With Mousy and Birdy unavailable, R1 skips them back to the hero. Eughh stays where he was
		// left until the hero walks out of the room; in the next room he follows the hero again.
		Run("press R1", "release R1");
		Assert.Equal(Player.Dropsy, Player.Current);
		ClickWorld("Exit to City Main");
		Run("wait 6");
		Assert.Equal("City Main", ActiveScene);
		// Walks the hero somewhere in City Main to show that Eughh follows the hero again after
		// the room change.
		ClickWorld(new Vector3(-100, -40, 0));
		Run("wait 6");
		Assert.True(Vector2.Distance(Player.Eughh.transform.position, Player.Dropsy.transform.position) < 60, "Eughh at " + Player.Eughh.transform.position);
		AssertNoErrors();
	}
}
