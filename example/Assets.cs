// The engine's part that Unity would load from the project's asset files: the scenes and the
// prefabs the scripts ask for, built in code with only the objects, components, field values and
// animation strips (blank cels) that the scripts look up. No level content is recreated.
using System;
using System.Collections.Generic;
using System.Linq;
using PolyNav;
using UnityEngine;

namespace Example
{
	public static class Assets
	{
		/// <summary>
		/// Registers every scene builder, the fallback room and the prefabs with the engine.
		/// </summary>
		public static void Register()
		{
			EngineHost.RegisterScene("Splash", Splash);
			EngineHost.RegisterScene("Title", Title);
			EngineHost.RegisterScene("Credits", Credits);
			EngineHost.SceneFallback = Room;
			RegisterPrefabs();
			RegisterInterface();
		}

		// Scenes

		static void Splash()
		{
			var splash = Make("Splash");
			splash.AddComponent<SpriteRenderer>();
			var screen = splash.AddComponent<SplashScreen>();
			screen.MeldaTo = Cel("Graphics/Splash/MeldaTo");
			screen.TorvovikDigital = Cel("Graphics/Splash/TorvovikDigital");
			screen.Ixvozo = Cel("Graphics/Splash/Ixvozo");
			screen.black = Make("Black", splash).AddComponent<SpriteRenderer>();

			PersistentAudio();
		}

		/// <summary>
		/// The persistent "Audio" (one-shot sounds) and "Music" objects that the splash scene holds.
		/// </summary>
		public static void PersistentAudio()
		{
			var audio = Make("Audio");
			audio.AddComponent<Perpetuate>();
			audio.AddComponent<SoundPlayer>().source = audio.AddComponent<AudioSource>();

			// Inactive until its sources are set, for when this runs outside a scene build.
			var music = Make("Music");
			music.SetActive(false);
			var player = music.AddComponent<MusicPlayer>();
			player.musicSource = Make("Music Source", music).AddComponent<AudioSource>();
			player.ambience1Source = Make("Ambience Source", music).AddComponent<AudioSource>();
			music.SetActive(true);
		}

		static void Title()
		{
			Make("Controls").AddComponent<Controls>();
			var title = Make("Title").AddComponent<TitleScreen>();
			var buttons = Make("Buttons");
			title.RestartButton = TitleButton("Restart", buttons, -60);
			title.PlayButton = TitleButton("Play", buttons, 0);
			title.QuitButton = TitleButton("Quit", buttons, 60);
			Make("Cursor").AddComponent<SpriteRenderer>();
			Make("Clicker").AddComponent<SpriteRenderer>();
			Animated(Make("Logo"), Strip("Logo", 1), Strip("Disappear", 6, 0));
			Make("Video").AddComponent<VideoController>();
		}

		static ClickSprite TitleButton(string name, GameObject buttons, float x)
		{
			var button = Make(name, buttons, x, -60);
			button.AddComponent<SpriteRenderer>();
			Box(button.AddComponent<PolygonCollider2D>(), 48, 24);
			return button.AddComponent<ClickSprite>();
		}

		/// <summary>
		/// The bare room that any scene without a builder gets: its default-entry bridge leads back to
		/// the room the player came from, else to itself; its Tracks list one music clip named after it.
		/// </summary>
		public static void Room(string name)
		{
			RoomShell().Music = new[] { Resources.Load<AudioClip>("Audio/Music/" + name) };
			Make("Floor").AddComponent<PolyNav2D>();
			var back = RoomProperties.CurrentSceneName;
			Bridge(string.IsNullOrEmpty(back) ? name : back, 140, -40);
		}

		/// <summary>
		/// What every room holds: RoomProperties, "Stage", a screen-sized "CameraBinder" behind
		/// everything clickable, and the room's Tracks.
		/// </summary>
		static Tracks RoomShell()
		{
			Make("Room").AddComponent<RoomProperties>();
			Make("Stage");
			var binder = Make("CameraBinder");
			binder.transform.position = new Vector3(0, 0, 100);
			binder.AddComponent<CameraBinder>();
			binder.AddComponent<BoxCollider2D>().size = new Vector2(320, 180);
			return Make("Tracks").AddComponent<Tracks>();
		}

		/// <summary>
		/// The ending's "Credits" room, without exits: CutsceneCredits scrolls "Credits" up from y 0
		/// and drifts the "Ship".
		/// </summary>
		static void Credits()
		{
			RoomShell();
			Make("Credits");
			Make("Ship", null, -80, 40);
			Make("Credits Cutscene").AddComponent<CutsceneCredits>();
		}

		/// <summary>
		/// A room exit to the given scene, walked to from inside the room and left toward the nearer
		/// side.
		/// </summary>
		public static SceneBridge Bridge(string toScene, float x, float y)
		{
			var bridge = Make("Exit to " + toScene, null, x, y);
			float side = x < 0 ? -1 : 1;
			Make("WalkToPoint", bridge, -20 * side, 0);
			Make("WalkOffPoint", bridge, 30 * side, 0);
			bridge.AddComponent<Clickable>().cursorHoverAnimation = CursorHovers.Exit;
			Box(bridge.AddComponent<PolygonCollider2D>(), 40, 120);
			var sceneBridge = bridge.AddComponent<SceneBridge>();
			sceneBridge.toScene = toScene;
			return sceneBridge;
		}

		/// <summary>
		/// The clown car at x, y: a click walks the hero to its "WalkToPoint" and on arrival opens the
		/// map; a car trip ends there. It shows only in the room Strings.ClownCarScene names.
		/// </summary>
		public static global::ClownCar ClownCar(float x, float y)
		{
			var car = Make("Clown Car", null, x, y);
			Make("WalkToPoint", car, 0, -30);
			car.AddComponent<Clickable>();
			Box(car.AddComponent<PolygonCollider2D>(), 60, 40);
			var clownCar = car.AddComponent<global::ClownCar>();
			car.AddComponent<UseWalkToPoint>();
			return clownCar;
		}

		// The additive "Interface" scene, loaded once a run by RoomProperties.CreateUI: the cameras, the
		// input, the cursor, the toolbar and clock, and the windows, with only what their scripts look up.
		// Everything but the Game and Composite cameras hangs under the persistent "UI Camera" at world
		// (0, 5000), where the cursor samples the UI (Cursor.cs); positions below are local to it, and the
		// scripts that move their windows (closed at y -1000, the inventory at x -640) set local positions.

		/// <summary>
		/// Every name the game's code adds to, removes from or checks in the inventory, including the
		/// cursor actions it compares with item names; "Cassette 1" to "Cassette 14" because the
		/// tapeworm achievement counts 14 cassettes and the record clerk names "Cassette 1"; "Coin" because
		/// the karaoke machine and the coin takers take any item whose name contains it.
		/// </summary>
		public static readonly string[] InventoryItems =
		{
			"Acoustic Guitar", "Alien Call", "Animal Bone", "Bird Mask", "Birdy Costume", "Birdy's Mom",
			"Birthday Drawing", "Business Card", "Coin", "Crab Baby", "Crab Food", "Crystals", "Dialing Wand",
			"Dirty Sock", "Dreamcatcher", "Ear Protectors", "Eughh Costume", "Fishing Rod", "Flower",
			"Flower with Soil", "Garlic", "Gate Key", "Glove", "ID Card", "Live Fish",
			"Mic with Three Prong Cord", "Mine Crank 1", "Mine Crank 2", "Mine Crank Broken", "Miracle Cake",
			"Mousy Costume", "Pearl Necklace", "Pendant", "Picture Half 1", "Picture Half 2", "Rare Album",
			"Rascal Tyre", "Retro Game 1", "Rings", "Rotten Snack Cake", "Sandwich", "Shutter Key",
			"Signature Tape", "Signature Tape Signed", "Skeleton Arm", "Snack Cakes", "Thor Amulet",
			"Toilet Paper", "Tomato", "Tome Page 1", "Tome Page 2", "Tome Page 3", "Tome Page 4",
			"Tome Page 5", "Tome Page 6", "Tyre", "Vampire Mask",
			"Cassette 1", "Cassette 2", "Cassette 3", "Cassette 4", "Cassette 5", "Cassette 6", "Cassette 7",
			"Cassette 8", "Cassette 9", "Cassette 10", "Cassette 11", "Cassette 12", "Cassette 13", "Cassette 14",
		};

		/// <summary>
		/// Registers the Interface scene and the timestamp digits (0-9, 10 the time and 11 the date
		/// separator) that Timestamp loads with LoadAll.
		/// </summary>
		public static void RegisterInterface()
		{
			EngineHost.RegisterScene("Interface", Interface);
			var digits = new Sprite[12];
			for (int i = 0; i < digits.Length; i++)
			{
				digits[i] = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero, 1);
				digits[i].name = "num-8pt_" + i;
			}
			EngineHost.RegisterAsset("Graphics/Interface/File System/num-8pt", digits);
		}

		/// <summary>
		/// The cameras, Controls, Cursor, toolbar, clock and windows. Windows start where their scripts
		/// keep them while closed; the scripts hide what they hide themselves in Awake or Start.
		/// </summary>
		static void Interface()
		{
			var ui = Make("UI Camera", null, 0, 5000);
			ui.AddComponent<Camera>();
			ui.AddComponent<Perpetuate>();
			var game = Depth(Make("Game Camera"), -500);
			game.AddComponent<Camera>();
			game.AddComponent<CameraSystem>();
			game.AddComponent<Perpetuate>();
			var composite = Make("Composite Camera");
			composite.AddComponent<Camera>();
			composite.AddComponent<Perpetuate>();

			Make("Controls", ui).AddComponent<Controls>();
			var cursor = Make("Cursor", ui).AddComponent<Cursor>();
			Animated(Make("Sprite", cursor.gameObject), Strip("Cross", 1), Strip("Arrow", 1), Strip("Hand", 1), Strip("Exit", 4), Strip("Hug", 4));
			cursor.PopClip = Resources.Load<AudioClip>("Audio/Sounds/UISounds/cursor-pop");
			cursor.PuffClip = Resources.Load<AudioClip>("Audio/Sounds/UISounds/cursor-puff");
			cursor.BurstClip = Resources.Load<AudioClip>("Audio/Sounds/UISounds/cursor-click");

			ToolbarAndClock(ui);
			InventoryWindowObject(ui);
			OptionsWindowObject(ui);
			FileWindowObject(ui);

			var sleep = Make("Sleep Clock Window", ui, 0, -1000);
			sleep.AddComponent<SleepClockWindow>();
			string[] times = { "Dawn", "Day", "Dusk", "Night" };
			for (int i = 0; i < times.Length; i++) UIButton(times[i], sleep, -60 + 40 * i, 0, sleep, "Sleep", times[i], 32, 32);

			Depth(Make("Closeup Window", ui, 0, -1000), 100).AddComponent<CloseupWindow>();

			var fader = Make("Screen Fader", ui);
			var screenFader = fader.AddComponent<ScreenFader>();
			screenFader.spriteRenderer = fader.AddComponent<SpriteRenderer>();
			screenFader.black = Resources.Load<Sprite>("Graphics/Interface/Fader/black");
			screenFader.white = Resources.Load<Sprite>("Graphics/Interface/Fader/white");

			var large = Make("Large Item View", ui, 0, -44);
			large.AddComponent<SpriteRenderer>();
			large.AddComponent<LargeItemView>();
			Make("Item Mitt", ui, 140, -104).AddComponent<ItemMitt>();
			var collect = Make("Collect Item Animation", ui, 0, -2000);
			collect.AddComponent<SpriteRenderer>();
			collect.AddComponent<CollectItemAnimation>();
			var hugger = Make("Hugger", ui, 0, 30);
			Animated(hugger, Strip("First", 12, 0), Strip("Subsequent", 8, 0));
			hugger.AddComponent<Hugger>();
			var eughhMark = Make("Eughh Mark", ui, 0, 30);
			Animated(eughhMark, Strip("First", 12, 0), Strip("Subsequent", 8, 0));
			eughhMark.AddComponent<EughhMark>();
		}

		/// <summary>
		/// The toolbar (closed at local y 104, open at 90) with its eight buttons in a row 6 below
		/// its centre, a collider behind them that takes stray clicks, the clock and the map's close
		/// button, which the toolbar shows only while the map is open.
		/// </summary>
		static void ToolbarAndClock(GameObject ui)
		{
			var toolbar = Make("Toolbar", ui, 0, 104);
			var bar = toolbar.AddComponent<BoxCollider2D>();
			bar.size = new Vector2(320, 16);
			bar.offset = new Vector2(0, -6);
			toolbar.AddComponent<Toolbar>();
			string[] actions = { "Dropsy", "Eughh", "Birdy", "Mousy", "Hug", "Inventory", "Map", "Settings" };
			for (int i = 0; i < actions.Length; i++)
			{
				Depth(UIButton("Btn" + actions[i], toolbar, -126 + 36 * i, -6, toolbar, "", actions[i], 32, 14).gameObject, -1);
			}

			var clock = Make("Clock", ui, 132, 88);
			clock.AddComponent<SpriteRenderer>();
			clock.AddComponent<Clock>();

			Depth(UIButton("Close Map", ui, 140, 76, toolbar, "", "Close Map", 24, 16).gameObject, -10);
		}

		/// <summary>
		/// The inventory window, closed at x -640: one item per inventory name in "Item Container"
		/// (hidden off to the side until arranged), the suspenders overlay, the page buttons either
		/// side of the grid, and a full-screen close area behind them.
		/// </summary>
		static void InventoryWindowObject(GameObject ui)
		{
			var window = Make("Inventory Window", ui, -640, 0);
			window.AddComponent<InventoryWindow>();
			Depth(UIButton("Close Area", window, 0, 0, window, "Close", "", 320, 180).gameObject, 10);
			Animated(Make("Suspenders Overlay", window), Strip("Suspenders", 6, 0));
			var container = Make("Item Container", window);
			foreach (var name in InventoryItems)
			{
				var item = Depth(Make(name, container, -1000, -1000), -100);
				item.AddComponent<SpriteRenderer>();
				item.AddComponent<BoxCollider2D>().size = new Vector2(28, 28);
				var inventoryItem = item.AddComponent<InventoryItem>();
				inventoryItem.CursorSprite = Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/" + name);
				inventoryItem.LargeSprite = Resources.Load<Sprite>("Graphics/Interface/Inventory/Items/" + name + " lg");
			}
			Depth(UIButton("Prev Page Button", window, -128, 8, window, "Prev", "", 24, 24).gameObject, -2);
			Depth(UIButton("Next Page Button", window, 128, 8, window, "Next", "", 24, 24).gameObject, -2);
		}

		/// <summary>
		/// The options window, at y -1000 and z 100 while closed, with the hovers toggle inside
		/// "Hovers" (hidden at Start) and the quit/restart confirmation (hidden at Awake).
		/// </summary>
		static void OptionsWindowObject(GameObject ui)
		{
			var window = Depth(Make("Options Window", ui, 0, -1000), 100);
			var options = window.AddComponent<OptionsWindow>();
			UIButton("Toggle Sound", window, -90, 40, window, "Toggle Sound");
			UIButton("Toggle Music", window, -30, 40, window, "Toggle Music");
			UIButton("Toggle Clownshoes", window, 30, 40, window, "Toggle Clownshoes");
			UIButton("Toggle Hovers", Make("Hovers", window), 90, 40, window, "Toggle Hovers");
			UIButton("Smallscreen", window, -60, 8, window, "Smallscreen");
			UIButton("Medscreen", window, 0, 8, window, "Medscreen");
			UIButton("Fullscreen", window, 60, 8, window, "Fullscreen");
			UIButton("File", window, -90, -24, window, "File");
			UIButton("Show Achievements", window, -30, -24, window, "Show Achievements");
			UIButton("Restart Game", window, 30, -24, window, "Restart Game");
			UIButton("Quit Game", window, 90, -24, window, "Quit Game");

			var confirm = Depth(Make("Options Confirm", window), -10);
			options.confirmWindow = confirm;
			options.quitIcon = Make("Quit Icon", confirm, 0, -48);
			options.quitIcon.AddComponent<SpriteRenderer>();
			options.restartIcon = Make("Restart Icon", confirm, 0, -48);
			options.restartIcon.AddComponent<SpriteRenderer>();
			UIButton("Confirm", confirm, -30, -64, window, "Confirm");
			UIButton("Cancel", confirm, 30, -64, window, "Cancel");
		}

		/// <summary>
		/// The file window, at y -1000 and z 100 while closed: six slot buttons down the left (File1
		/// to File5 for game1 to game5, File6 for the autosave) with their timestamps, the screenshot, Save and Load, the save/load confirmation and the fart
		/// button. It stays below the toolbar, which it does not hide.
		/// </summary>
		static void FileWindowObject(GameObject ui)
		{
			var window = Depth(Make("File Window", ui, 0, -1000), 100);
			var files = window.AddComponent<FileWindow>();
			files.fileButtons = new SpriteRenderer[6];
			files.fileSprites = new Sprite[6];
			files.filePushedSprites = new Sprite[6];
			for (int i = 0; i < 6; i++)
			{
				float y = 60 - 24 * i;
				var button = UIButton("File" + (i + 1), window, -110, y, window, "File" + (i + 1), "", 40, 20);
				files.fileButtons[i] = button.GetComponent<SpriteRenderer>();
				files.fileSprites[i] = Resources.Load<Sprite>("Graphics/Interface/File System/file" + (i + 1));
				files.filePushedSprites[i] = Resources.Load<Sprite>("Graphics/Interface/File System/file" + (i + 1) + " pushed");
				// The save cache, and so the timestamps, put the autosave (File6) first.
				Make("Timestamp" + (i + 1) % 6, window, -84, y - 2).AddComponent<Timestamp>();
			}
			files.screenshot = Make("Screenshot", window, 60, 24).AddComponent<SpriteRenderer>();
			UIButton("Save", window, 30, -20, window, "Save");
			UIButton("Load", window, 90, -20, window, "Load");

			var confirm = Depth(Make("Confirm Window", window, 60, -52), -10);
			Make("Save Icon", confirm).AddComponent<SpriteRenderer>();
			Make("Load Icon", confirm).AddComponent<SpriteRenderer>();
			UIButton("Confirm", confirm, -30, -12, window, "Confirm");
			UIButton("Cancel", confirm, 30, -12, window, "Cancel");

			UIButton("Fart", window, 140, -76, window, "Fart", "", 16, 16);
		}

		/// <summary>
		/// A UI button: a sprite, a w by h box collider and a Button that sends the event and action
		/// to the target, showing the arrow cursor.
		/// </summary>
		static Button UIButton(string name, GameObject parent, float x, float y, GameObject target, string targetEvent, string targetAction = "", float w = 48, float h = 24)
		{
			var go = Make(name, parent, x, y);
			go.AddComponent<SpriteRenderer>();
			go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
			var button = go.AddComponent<Button>();
			button.targetObject = target;
			button.targetEvent = targetEvent;
			button.targetAction = targetAction;
			button.cursorHoverAnimation = CursorHovers.Arrow;
			return button;
		}

		/// <summary>
		/// Sets an object's local z: among overlapping colliders the smallest z takes the click.
		/// </summary>
		static GameObject Depth(GameObject go, float z)
		{
			var p = go.transform.localPosition;
			go.transform.localPosition = new Vector3(p.x, p.y, z);
			return go;
		}

		// The prefabs the scripts load by path (Prefabs/Characters, Prefabs/System, Prefabs/Effects) and the
		// additive "World Map" scene, built in code with only what the scripts look up.

		/// <summary>
		/// Registers the character, system and effect prefabs and the "World Map" scene.
		/// </summary>
		static void RegisterPrefabs()
		{
			EngineHost.RegisterAsset("Prefabs/Characters/Dropsy", DropsyPrefab());
			EngineHost.RegisterAsset("Prefabs/Characters/Eughh", CompanionPrefab<Eughh>("Bark", "Dig", "Pee", "Sniff"));
			EngineHost.RegisterAsset("Prefabs/Characters/Birdy", CompanionPrefab<Birdy>("Help"));
			EngineHost.RegisterAsset("Prefabs/Characters/Mousy", CompanionPrefab<Mousy>("Scared"));
			EngineHost.RegisterAsset("Prefabs/System/Walk Destination", WalkDestinationPrefab());
			EngineHost.RegisterAsset("Prefabs/System/Skybox", SkyboxPrefab());
			foreach (var name in new[] { "TouchPuff", "TouchPop", "TouchBurst", "Smoke Puff", "Lazer Hit" })
				EngineHost.RegisterAsset("Prefabs/Effects/" + name, EffectPrefab(name));
			EngineHost.RegisterAsset("Prefabs/Effects/Lazer Blast", LazerBlastPrefab());
			// The robot guard's aim mark: BehaviourLabRoboGuard only places and destroys it.
			EngineHost.RegisterAsset("Prefabs/Effects/Robot Reticule", Prefab("Robot Reticule"));
			EngineHost.RegisterScene("World Map", WorldMap);
		}

		// Characters

		/// <summary>
		/// The hero. Dropsy handles "Click" with the items he uses on himself (his collider is on only
		/// while one is held); he has no UseWalkToPoint, which would answer that click with a walk and a
		/// shrug on arrival. Octodirectional, because scripts turn him to diagonal facings and wait for them.
		/// </summary>
		static GameObject DropsyPrefab()
		{
			var dropsy = Prefab("Dropsy");
			dropsy.AddComponent<PolyNavAgent>().maxSpeed = 100;
			dropsy.AddComponent<Walker>();
			dropsy.AddComponent<AnimationManager>().animationDirections = AnimationManager.DirectionalAnimationType.Octodirectional;
			var collider = dropsy.AddComponent<BoxCollider2D>();
			collider.size = new Vector2(30, 80);
			collider.offset = new Vector2(0, 40);
			collider.enabled = false;
			dropsy.AddComponent<Clickable>();
			dropsy.AddComponent<Dropsy>();
			var sprite = Make("Sprite", dropsy);
			Animated(sprite, CharacterStrips(new[] { "Idle", "Walk", "Talk", "Sad Idle", "Sad Walk", "Mask Idle", "Mask Walk", "Mask Talk" },
				"Shrug", "No", "Scared", "Give", "Give Guitar", "ReachInPants", "Put Down", "Hug Eughh", "Hug Mousy", "Hug Birdy",
				"Hug Success Side", "Hug Success Low", "Hug Servant", "Hug Fishies", "Hug SpaceMom", "Hug Squirrel", "Hug Stumble",
				"Mask Hug Low", "Shake Hand Low", "Wake Up", "Stunned", "Tackled", "Zap", "Call Alien", "Vampire", "Dance", "Sad Sigh",
				"Show Drawing", "Sing", "Sit Down", "Worried", "Crouch", "Fishing", "Potty Start", "Potty End",
				"Train Eughh", "Train Mousy", "Train Birdy", "Train Final", "Shot"));
			sprite.AddComponent<DayNightTint>();
			return dropsy;
		}

		/// <summary>
		/// A companion: hugged by a click with the Hug cursor (Clickable + collider, UseWalkToPoint after
		/// the companion's own handler, a WalkToPoint within the 40 units its hug check allows); the
		/// "Sprite" controller holds the normal library, the "Costume" one the costume library (same
		/// names, as SetLibrary keeps the playing strip), which the companion disables in Awake.
		/// </summary>
		static GameObject CompanionPrefab<T>(params string[] oneShots) where T : Player
		{
			var name = typeof(T).Name;
			var companion = Prefab(name);
			companion.AddComponent<PolyNavAgent>().maxSpeed = 120;
			companion.AddComponent<Walker>();
			companion.AddComponent<AnimationManager>().animationDirections = AnimationManager.DirectionalAnimationType.Octodirectional;
			if (typeof(T) == typeof(Eughh)) companion.AddComponent<AudioSource>();
			var collider = companion.AddComponent<BoxCollider2D>();
			collider.size = new Vector2(32, 28);
			collider.offset = new Vector2(0, 14);
			companion.AddComponent<Clickable>();
			companion.AddComponent<T>();
			companion.AddComponent<UseWalkToPoint>();
			Make("WalkToPoint", companion, 24, 0);
			var loops = new[] { "Idle", "Walk", "Talk" };
			var shots = oneShots.Concat(new[] { "Zap", "Snipped" }).ToArray();
			var sprite = Make("Sprite", companion);
			Animated(sprite, CharacterStrips(loops, shots));
			sprite.AddComponent<DayNightTint>();
			var costume = Make("Costume", companion);
			Animated(costume, CharacterStrips(loops, shots));
			costume.GetComponent<SpriteRenderer>().enabled = false;
			return companion;
		}

		/// <summary>
		/// Frames of the one-shot strips whose frame checks or keyframes need more than the usual 8.
		/// </summary>
		static readonly Dictionary<string, int> LongStrips = new Dictionary<string, int>
		{
			{ "Give", 10 },        // the gift shows on frames 2..7 (Dropsy.UpdateGive)
			{ "Hug Eughh", 18 },   // the companion hides on frames 3..14, the hug counts from 15
			{ "Hug Mousy", 18 },
			{ "Hug Birdy", 18 },
			{ "Hug Stumble", 22 }, // keyframe 19 (BehaviourChickenman)
			{ "Shot", 24 },        // keyframe 21 (BehaviourAntFinal)
			{ "Bark", 16 },        // barks on frames 4, 10 and 13 (Eughh)
		};

		/// <summary>
		/// The looping strips in their plain and Octodirectional variants (Up, UpSide, Side, DownSide,
		/// Down: AnimationManager.DirectionalName), then the one-shot strips.
		/// </summary>
		static AnimationStrip[] CharacterStrips(string[] loops, params string[] oneShots)
		{
			var strips = new List<AnimationStrip>();
			foreach (var loop in loops)
			{
				strips.Add(Strip(loop, 8));
				foreach (var side in new[] { "Up", "UpSide", "Side", "DownSide", "Down" }) strips.Add(Strip(loop + " " + side, 8));
			}
			foreach (var name in oneShots) strips.Add(Strip(name, LongStrips.TryGetValue(name, out int frames) ? frames : 8, 0));
			return strips.ToArray();
		}

		// System

		/// <summary>
		/// The walk target marker RoomProperties creates when no "Walk Destination" exists.
		/// </summary>
		static GameObject WalkDestinationPrefab()
		{
			var marker = Prefab("Walk Destination");
			marker.AddComponent<WalkDestination>();
			return marker;
		}

		/// <summary>
		/// The backdrop Skybox.cs instantiates: Sky, Clouds and Silhouette sprites that follow the
		/// camera by their Parallax factors.
		/// </summary>
		static GameObject SkyboxPrefab()
		{
			var skybox = Prefab("Skybox");
			foreach (var (name, factor) in new[] { ("Sky", 1f), ("Clouds", 0.9f), ("Silhouette", 0.8f) })
			{
				var layer = Make(name, skybox);
				layer.AddComponent<SpriteRenderer>();
				var parallax = layer.AddComponent<Parallax>();
				parallax.multiplicator = new Vector2(factor, 1);
				parallax.offset = Vector2.zero;
			}
			return skybox;
		}

		// Effects

		/// <summary>
		/// A one-shot effect that destroys itself when its animation ends.
		/// </summary>
		static GameObject EffectPrefab(string name)
		{
			var effect = Prefab(name);
			effect.AddComponent<SpriteRenderer>();
			var anim = effect.AddComponent<AnimatedSprite>();
			anim.Cels = Enumerable.Range(0, 6).Select(i => Cel()).ToArray();
			anim.framesPerSecond = 12;
			anim.maxLoops = 0;
			anim.destryOnFinish = true;
			return effect;
		}

		/// <summary>
		/// The robots' bolt: flies to its target, then spawns "Lazer Hit" and destroys itself.
		/// </summary>
		static GameObject LazerBlastPrefab()
		{
			var blast = Prefab("Lazer Blast");
			blast.AddComponent<ZSort>();
			blast.AddComponent<BehaviourLabLazerblast>();
			return blast;
		}


		// World Map

		/// <summary>
		/// The map's size: its BoxCollider2D bounds (centred on the map) are the scroll limits that
		/// WorldMap.ClampToBounds keeps the view inside.
		/// </summary>
		const float MapWidth = 960, MapHeight = 540;

		/// <summary>
		/// Markers WorldMap.EnqueueShowPoint centres the map on, placed by the point of their scene.
		/// </summary>
		static readonly (string marker, string scene)[] MapMarkers =
		{
			("Shaman Marker", "Red Clay Island Cabin"),
			("Mom Marker", "Graveyard"),
			("Megacircus Marker", "Snack Cake Complex Megacircus"),
			("Snack Cake Co Marker", "Snack Cake Complex Main"),
		};

		static GameObject worldMap;
		static readonly List<GameObject> strayMapPoints = new List<GameObject>();

		/// <summary>
		/// The additive "World Map" scene: the WorldMap (it moves itself under the UI Camera in Awake
		/// and is hidden by Toolbar.Start; Perpetuate keeps it through room loads) with "Fog Clouds",
		/// one MapPoint per MapPoint.All entry (car travel for the MapPoint.AchievementPoints ones) and
		/// the markers.
		/// </summary>
		static void WorldMap()
		{
			worldMap = Make("World Map");
			worldMap.AddComponent<Perpetuate>();
			worldMap.AddComponent<BoxCollider2D>().size = new Vector2(MapWidth, MapHeight);
			worldMap.AddComponent<global::WorldMap>();

			var points = new Dictionary<string, Vector2>();
			for (int i = 0; i < MapPoint.All.Length; i++)
			{
				var scene = MapPoint.All[i].Substring("Map ".Length);
				points[scene] = new Vector2(-405 + (i % 10) * 90, 225 - (i / 10) * 75);
				AddMapPoint(scene, points[scene].x, points[scene].y).CarTravel = MapPoint.AchievementPoints.Contains(MapPoint.All[i]);
			}
			foreach (var point in strayMapPoints.Where(p => p != null)) point.transform.parent = worldMap.transform;
			strayMapPoints.Clear();

			var fog = Make("Fog Clouds", worldMap);
			foreach (var region in points.Keys.GroupBy(MapRegion))
			{
				var at = region.Aggregate(Vector2.zero, (sum, scene) => sum + points[scene]) / region.Count();
				var cloud = Make("Fog " + region.Key, fog, at.x, at.y);
				var enabler = cloud.AddComponent<FlagEnabler>();
				enabler.FlagsMustBeOn = new string[0];
				enabler.FlagsMustBeOff = region.Select(scene => "Map " + scene).ToArray();
			}

			foreach (var (marker, scene) in MapMarkers) Make(marker, worldMap, points[scene].x, points[scene].y + 12);
		}

		/// <summary>
		/// The region a map scene belongs to, for its fog cloud: the first word of its name, or the
		/// first two for the two-word places.
		/// </summary>
		static string MapRegion(string scene)
		{
			var words = scene.Split(' ');
			return words.Length > 1 && (scene.StartsWith("Red Clay") || scene.StartsWith("Snack Cake") || scene.StartsWith("Ancient Forest")) ? words[0] + " " + words[1] : words[0];
		}

		/// <summary>
		/// Adds a map point "Map &lt;scene&gt;" at map position x, y (the map spans ±480 by ±270), shown on
		/// the map and reachable by car. Made before the World Map exists (say in a room builder), it
		/// joins the map when the map is built.
		/// </summary>
		public static MapPoint AddMapPoint(string scene, float x, float y)
		{
			var go = new GameObject("Map " + scene);
			if (worldMap != null) go.transform.parent = worldMap.transform;
			else strayMapPoints.Add(go);
			go.transform.localPosition = new Vector3(x, y, -1);
			go.AddComponent<SpriteRenderer>();
			go.AddComponent<BoxCollider2D>().size = new Vector2(16, 16);
			var point = go.AddComponent<MapPoint>();
			point.SceneName = scene;
			point.ShownOnMap = true;
			point.CarTravel = true;
			return point;
		}

		// Building blocks

		/// <summary>
		/// A new object, placed at x, y under the parent if one is given.
		/// </summary>
		public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(x, y, 0);
			return go;
		}

		/// <summary>
		/// A prefab root, created inactive so that nothing wakes before it is instantiated.
		/// </summary>
		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name);
			go.SetActive(false);
			return go;
		}

		static Sprite blank;

		/// <summary>
		/// A blank cel: missing art is a blank placeholder.
		/// </summary>
		public static Sprite Cel(string name = "blank")
		{
			if (blank == null) blank = Sprite.Create(new Texture2D(16, 16), new Rect(0, 0, 16, 16), Vector2.zero, 1);
			return blank;
		}

		/// <summary>
		/// A strip of blank cels at 6 frames a second; loops -1 repeats for ever, 0 plays once.
		/// </summary>
		public static AnimationStrip Strip(string name, int frames, int loops = -1)
		{
			var cels = new Sprite[frames];
			for (int i = 0; i < frames; i++) cels[i] = Cel();
			return new AnimationStrip { Name = name, Cels = cels, MaxLoops = loops };
		}

		/// <summary>
		/// Adds a sprite renderer and an animation controller playing the first strip.
		/// </summary>
		public static AnimationController Animated(GameObject go, params AnimationStrip[] strips)
		{
			go.AddComponent<SpriteRenderer>();
			var controller = go.AddComponent<AnimationController>();
			controller.Library = strips;
			controller.Playing = strips.Length > 0 ? strips[0].Name : "";
			return controller;
		}

		/// <summary>
		/// Makes a polygon collider a w by h rectangle centred on its object.
		/// </summary>
		public static PolygonCollider2D Box(PolygonCollider2D collider, float w, float h)
		{
			collider.points = new[] { new Vector2(-w / 2, -h / 2), new Vector2(w / 2, -h / 2), new Vector2(w / 2, h / 2), new Vector2(-w / 2, h / 2) };
			return collider;
		}
	}
}
