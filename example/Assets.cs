// The engine's part that Unity would load from the project's asset files: the scenes and the
// prefabs the scripts ask for, built in code with only the objects, components, field values and
// animation strips (blank cels) that the scripts look up. No level content is recreated.
using System;
using System.Collections.Generic;
using PolyNav;
using UnityEngine;

namespace Example
{
	public static partial class Assets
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
			Make("Room").AddComponent<RoomProperties>();
			Make("Stage");
			var binder = Make("CameraBinder");
			binder.transform.position = new Vector3(0, 0, 100);
			binder.AddComponent<CameraBinder>();
			binder.AddComponent<BoxCollider2D>().size = new Vector2(320, 180);
			Make("Floor").AddComponent<PolyNav2D>();
			Make("Tracks").AddComponent<Tracks>().Music = new[] { Resources.Load<AudioClip>("Audio/Music/" + name) };
			var back = RoomProperties.CurrentSceneName;
			Bridge(string.IsNullOrEmpty(back) ? name : back, 140, -40);
		}

		/// <summary>
		/// The ending's "Credits" room, without exits: CutsceneCredits scrolls "Credits" up from y 0
		/// and drifts the "Ship".
		/// </summary>
		static void Credits()
		{
			Make("Room").AddComponent<RoomProperties>();
			Make("Stage");
			var binder = Make("CameraBinder");
			binder.AddComponent<CameraBinder>();
			binder.AddComponent<BoxCollider2D>().size = new Vector2(320, 180);
			Make("Tracks").AddComponent<Tracks>();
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
