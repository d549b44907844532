/*
 * Tests dialogue in small hand-built rooms. A clicked NPC walks the hero over, plays its Dialogue2
 * phrases in order with their sounds and talk animation, and sets a flag when it finishes. The
 * action button skips phrases held by the Director, except unskippable ones. A Dialogue without a
 * DialoguePoint places its icons at its own object. LoadRoomWithNpc builds and enters the shared
 * room, and NewPhrase makes each phrase.
 */
using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;

public class DialogueTests : GameTest
{
	/// <summary>
	/// A room with an NPC whose Dialogue2 answers "Arrive" with two phrases (each with an icon and
	/// a sound) and whose SetGameFlag notes the "Dialogue Finished" event of that dialogue.
	/// </summary>
	Dialogue2 LoadRoomWithNpc()
	{
		EngineHost.RegisterScene("Town", () =>
		{
			Example.Assets.Room("Town");
			var npc = Example.Assets.Make("Barker", null, -60, -10);
			npc.AddComponent<BoxCollider2D>().size = new Vector2(30, 60);
			npc.AddComponent<Clickable>();
			var dialogue = npc.AddComponent<Dialogue2>();
			dialogue.name = "Greeting";
			dialogue.onEvent = "Arrive";
			dialogue.phrases = new[] { NewPhrase(npc, "Hello"), NewPhrase(npc, "Bye") };
			var flag = npc.AddComponent<SetGameFlag>();
			flag.flagName = "Greeted";
			flag.on = true;
			flag.onEvent = "Dialogue Finished";
			// withAction names the dialogue set above as Greeting, which ties the flag to the
			// Dialogue Finished event of that dialogue.
			flag.withAction = "Greeting";
			npc.AddComponent<UseWalkToPoint>();
			Example.Assets.Make("WalkToPoint", npc, 30, -20);
			npc.AddComponent<AnimationManager>();
			Example.Assets.Animated(Example.Assets.Make("Sprite", npc), Example.Assets.Strip("Idle", 4), Example.Assets.Strip("Talk", 4));
		});
		Load("Town");
		Run("wait 2");
		return GameObject.Find("Barker").GetComponent<Dialogue2>();
	}

	static Phrase NewPhrase(GameObject npc, string name)
	{
		var phrase = Example.Assets.Make(name, npc, 0, 40).AddComponent<Phrase>();
		// With nothing registered under the path, Resources.Load gives a blank AudioClip named
		// after the path, which is why the log can be checked for Audio/Voices/Hello.
		phrase.sounds = new[] { Resources.Load<AudioClip>("Audio/Voices/" + name) };
		var icon = Example.Assets.Make("Icon", phrase.gameObject);
		icon.AddComponent<SpriteRenderer>();
		icon.AddComponent<AnimatedSprite>().Cels = new[] { Example.Assets.Cel() };
		return phrase;
	}

	[Fact]
	public void AClickedNpcPlaysItsPhrasesInOrderAndFiresDialogueFinished()
	{
		var dialogue = LoadRoomWithNpc();
		var phrases = dialogue.phrases;
		var talk = GameObject.Find("Barker/Sprite").GetComponent<AnimationController>();
		ClickWorld("Barker");

		WaitFor(() => dialogue.IsPlaying);
		Assert.True(phrases[0].IsPlaying);
		Assert.False(phrases[1].IsPlaying);
		Assert.True(Vector2.Distance(Player.Dropsy.transform.position, GameObject.Find("Barker/WalkToPoint").transform.position) < 1);
		Assert.Contains("sound: Audio/Voices/Hello", Log.ToString());
		Run("wait 0.1");
		Assert.Equal("Talk", talk.Playing);

		// WaitFor's result is the time waited, and each phrase is expected to last between 3.3 and
		// 3.6 seconds.
		Assert.InRange(WaitFor(() => phrases[1].IsPlaying), 3.3f, 3.6f);
		Assert.False(phrases[0].IsPlaying);
		Assert.Contains("sound: Audio/Voices/Bye", Log.ToString());
		Assert.Equal("Talk", talk.Playing);
		// The flag stays off while the last phrase plays and is set only once the dialogue ends.
		Assert.False(Flags.Get("Greeted"));

		Assert.InRange(WaitFor(() => !dialogue.IsPlaying), 3.3f, 3.6f);
		Assert.True(Flags.Get("Greeted"));
		Run("wait 0.1");
		Assert.Equal("Idle", talk.Playing);
		AssertNoErrors();
	}

	[Fact]
	public void TheActionButtonSkipsADirectorHeldPhraseUnlessUnskippable()
	{
		var dialogue = LoadRoomWithNpc();
		var phrases = dialogue.phrases;
		phrases[1].Unskippable = true;
		ClickWorld("Barker");
		WaitFor(() => phrases[0].IsPlaying);
		Assert.True(Director.BlockControl);

		// Half a second in, the lower button ends the first phrase and the second one starts.
		Run("wait 0.5", "press Lower Button", "release Lower Button", "wait 0.1");
		Assert.False(phrases[0].IsPlaying);
		Assert.True(phrases[1].IsPlaying);

		// The same press leaves the unskippable second phrase playing.
		Run("wait 0.5", "press Lower Button", "release Lower Button", "wait 0.1");
		Assert.True(phrases[1].IsPlaying);
		AssertNoErrors();
	}

	/// <summary>
	/// A Dialogue on an object without a "DialoguePoint" shows its icons at the object; an icon
	/// loop without cels takes no room.
	/// </summary>
	[Fact]
	public void AClickedSignShowsItsIconsAtItselfWithoutADialoguePoint()
	{
		Dialogue dialogue = null;
		LoadRoom("Town", () =>
		{
			var sign = Thing("Sign", -60, 20);
			WalkedTo(sign, 0, -40);
			dialogue = sign.AddComponent<Dialogue>();
			dialogue.iconSprites = new[] { new SpriteLoop { cels = new Sprite[0] }, new SpriteLoop { cels = new[] { Example.Assets.Cel() } } };
		});
		ClickWorld("Sign");
		WaitFor(() => dialogue.IsPlaying);

		// The DialoguePoint is created under the sign and sits at the sign's x of -60.
		Assert.Equal(-60, GameObject.Find("Sign/DialoguePoint").transform.position.x);
		AssertNoErrors();
	}
}
