// The engine's part that Unity would load from the project's asset files: the scenes and the
// prefabs the scripts ask for, built in code with only the objects, components, field values and
// animation strips (blank cels) that the scripts look up. No level content is recreated.
using System;
using System.Collections.Generic;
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
			EngineHost.RegisterAsset("Prefabs/Characters/Dropsy", DropsyPrefab());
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

			var audio = Make("Audio");
			audio.AddComponent<Perpetuate>();
			audio.AddComponent<SoundPlayer>().source = audio.AddComponent<AudioSource>();

			var music = Make("Music");
			var player = music.AddComponent<MusicPlayer>();
			player.musicSource = Make("Music Source", music).AddComponent<AudioSource>();
			player.ambience1Source = Make("Ambience Source", music).AddComponent<AudioSource>();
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

		// Prefabs

		static GameObject DropsyPrefab()
		{
			var dropsy = Prefab("Dropsy");
			var agent = dropsy.AddComponent<PolyNavAgent>();
			agent.maxSpeed = 100;
			var sprite = Make("Sprite", dropsy);
			var controller = Animated(sprite, CharacterStrips(
				"Sad Idle", "Sad Walk", "Mask Idle", "Mask Walk", "Mask Talk", "Shrug", "No", "Scared", "Give",
				"ReachInPants", "Hug Eughh", "Hug Mousy", "Hug Birdy", "Hug Success Side", "Hug Success Low",
				"Wake Up", "Stunned", "Snipped", "Call Alien", "Vampire"));
			sprite.AddComponent<DayNightTint>();
			dropsy.AddComponent<AnimationManager>().animationDirections = AnimationManager.DirectionalAnimationType.Axial;
			dropsy.AddComponent<Walker>();
			var collider = dropsy.AddComponent<BoxCollider2D>();
			collider.size = new Vector2(30, 80);
			collider.offset = new Vector2(0, 40);
			dropsy.AddComponent<Clickable>();
			dropsy.AddComponent<Dropsy>();
			dropsy.AddComponent<UseWalkToPoint>();
			Make("WalkToPoint", dropsy, 0, -10);
			return dropsy;
		}

		/// <summary>
		/// Idle, Walk and Talk looping, in their Up, Side and Down variants, then the given one-shot
		/// strips.
		/// </summary>
		static AnimationStrip[] CharacterStrips(params string[] oneShots)
		{
			var strips = new List<AnimationStrip>();
			foreach (var loop in new[] { "Idle", "Walk", "Talk" })
			{
				strips.Add(Strip(loop, 8));
				foreach (var side in new[] { "Up", "Side", "Down" }) strips.Add(Strip(loop + " " + side, 8));
			}
			foreach (var name in oneShots) strips.Add(Strip(name, 16, 0));
			return strips.ToArray();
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
