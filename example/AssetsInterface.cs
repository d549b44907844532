// The additive "Interface" scene, loaded once a run by RoomProperties.CreateUI: the cameras, the
// input, the cursor, the toolbar and clock, and the windows, with only what their scripts look up.
// Everything but the Game and Composite cameras hangs under the persistent "UI Camera" at world
// (0, 5000), where the cursor samples the UI (Cursor.cs); positions below are local to it, and the
// scripts that move their windows (closed at y -1000, the inventory at x -640) set local positions.
using UnityEngine;

namespace Example
{
	public static partial class Assets
	{
		/// <summary>
		/// Every name the game's code adds to, removes from or checks in the inventory, including the
		/// cursor actions it compares with item names; "Cassette 1" to "Cassette 14" because the
		/// tapeworm achievement counts 14 cassettes and the record clerk names "Cassette 1".
		/// </summary>
		public static readonly string[] InventoryItems =
		{
			"Acoustic Guitar", "Alien Call", "Animal Bone", "Bird Mask", "Birdy Costume", "Birdy's Mom",
			"Birthday Drawing", "Business Card", "Crab Baby", "Crab Food", "Crystals", "Dialing Wand",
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
	}
}
