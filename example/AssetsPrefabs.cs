// The prefabs the scripts load by path (Prefabs/Characters, Prefabs/System, Prefabs/Effects) and the
// additive "World Map" scene, built in code with only what the scripts look up.
using System.Collections.Generic;
using System.Linq;
using PolyNav;
using UnityEngine;

namespace Example
{
	public static partial class Assets
	{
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
				"Train Eughh", "Train Mousy", "Train Birdy", "Train Final"));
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
	}
}
