/*
 * Checks the audio source under "Music Source" in three cases. Room tracks start on entry and obey
 * the music toggle, which is reached through BtnSettings or the Start key's options window. A room
 * playlist steps through its clips. A tape player takes a cassette, plays it in place of the room
 * music and gives it back.
 */
using Example;
using UnityEngine;
using Xunit;

public class MusicTests : GameTest
{
	static AudioSource MusicSource => GameObject.Find("Music Source").GetComponent<AudioSource>();

	[Fact]
	public void RoomMusicStartsOnEntryAndStopsWhenMusicIsTurnedOff()
	{
		Load("City Bar");
		Run("wait 1");

		// The engine logs each sound it plays, so both the log and the source's clip show the room
		// track.
		Assert.Contains("sound: Audio/Music/City Bar", Log.ToString());
		Assert.Equal("Audio/Music/City Bar", MusicSource.clip.name);
		Assert.True(MusicSource.isPlaying);

		Run("move 960 1040", "wait 1");
		ClickUI("BtnSettings");
		Run("wait 1");
		ClickUI("Toggle Music");
		Run("wait 1");

		Assert.False(Settings.Music);
		Assert.False(MusicSource.isPlaying);

		ClickUI("Toggle Music");
		Run("wait 1");

		Assert.True(MusicSource.isPlaying);
		AssertNoErrors();
	}

	[Fact]
	public void RoomPlaylistMovesOnWhenATrackEnds()
	{
		EngineHost.RegisterScene("City Park", () =>
		{
			Example.Assets.Room("City Park");
			// Each clip lasts 2 s. After 1 s Song A plays, 2 s later Song B plays, and 2 s after
			// that the list wraps back to Song A.
			GameObject.Find("Tracks").GetComponent<Tracks>().Music = new[] { new AudioClip("Song A", 2), new AudioClip("Song B", 2) };
		});
		Load("City Park");
		Run("wait 1");
		Assert.Equal("Song A", MusicSource.clip.name);
		Run("wait 2");
		Assert.Equal("Song B", MusicSource.clip.name);
		Run("wait 2");
		Assert.Equal("Song A", MusicSource.clip.name);
		Assert.True(MusicSource.isPlaying);
		AssertNoErrors();
	}

	[Fact]
	public void TapePlayerTakesACassettePlaysItAndEjectsIt()
	{
		EngineHost.RegisterScene("City Record Store", () =>
		{
			Example.Assets.Room("City Record Store");
			var deck = Example.Assets.Make("Tape Player", null, -60, 20);
			deck.AddComponent<BoxCollider2D>().size = new Vector2(40, 20);
			deck.AddComponent<Clickable>();
			Example.Assets.Animated(deck, Example.Assets.Strip("Ejected", 1), Example.Assets.Strip("Stopped", 1), Example.Assets.Strip("Playing", 2));
			deck.AddComponent<TapePlayer>();
			Example.Assets.Make("Tape Area", deck);
			float x = -20;
			foreach (var type in new[] { "Play", "Stop", "Eject" })
			{
				// The x += 10 runs before the call, so Play, Stop and Eject sit at x -10, 0 and
				// 10, all 20 below the deck.
				var button = Example.Assets.Make(type + " Button", deck, x += 10, -20);
				button.AddComponent<BoxCollider2D>().size = new Vector2(8, 8);
				var b = button.AddComponent<Button>();
				b.targetObject = deck;
				b.targetEvent = type;
			}
		});
		Load("City Record Store");
		Inventory.Add("Cassette 3", false);
		Run("wait 2");

		Run("move 960 1040", "wait 1");
		ClickUI("BtnInventory");
		Run("wait 3");
		ClickUI("Cassette 3");
		Run("wait 1");
		ClickWorld("Tape Player");
		Run("wait 1");

		// The held tape is stored under the scene name, the object name and "Tape", joined by
		// spaces.
		Assert.Equal("Cassette 3", GameState.GetString("City Record Store Tape Player Tape"));
		Assert.False(Inventory.Has("Cassette 3"));
		Assert.False(GameObject.Find("Tape Player").transform.Find("Tape Area").gameObject.activeSelf);

		ClickWorld("Play Button");
		Run("wait 1");

		Assert.Contains("sound: Audio/Music/Cassettes/Cassette 3", Log.ToString());
		Assert.True(Flags.Get("City Record Store Tape Player Playing"));
		Assert.Equal("Audio/Music/Cassettes/Cassette 3", MusicSource.clip.name);
		Assert.True(MusicSource.isPlaying);

		Run("press Start", "release Start");
		ClickUI("Toggle Music");
		Run("wait 1");
		Assert.False(MusicSource.isPlaying);
		ClickUI("Toggle Music");
		// Turning music back on resumes the cassette, not the room track.
		Run("wait 1", "press Start", "release Start");
		Assert.Equal("Audio/Music/Cassettes/Cassette 3", MusicSource.clip.name);
		Assert.True(MusicSource.isPlaying);

		ClickWorld("Eject Button");
		Run("wait 1");

		Assert.True(Inventory.Has("Cassette 3"));
		// Ejecting clears the stored tape to an empty string, turns the playing flag off and
		// returns the source to the room's own track.
		Assert.Equal("", GameState.GetString("City Record Store Tape Player Tape"));
		Assert.False(Flags.Get("City Record Store Tape Player Playing"));
		Assert.Equal("Audio/Music/City Record Store", MusicSource.clip.name);
		Assert.True(MusicSource.isPlaying);
		AssertNoErrors();
	}
}
