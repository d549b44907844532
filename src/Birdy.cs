/*
 * Runs Birdy as a companion character that follows Dropsy, swaps between a normal and a costume
 * animation library, and answers hug and costume cursor arrivals. Awake registers the object as
 * Player.birdy, reads both libraries from its child controllers and hooks a talk sound to frame
 * changes. Start then enables it according to IsAvailable and applies the library that matches the
 * costume flag. Each Update follows Dropsy while Dropsy is the current player, sets clickability
 * from the cursor action, hides Birdy during Dropsy's hug animation, chooses a flying or idle
 * pose, and returns Birdy to Dropsy after a fall below y -900.
 */
using System.Linq;
using UnityEngine;

public class Birdy : Player, IHandleEvents {
	Clickable clickable;
	/// <summary>
	/// Shared by all instances and filled on the first read of RandomVoice; later reads reuse the
	/// same five clips.
	/// </summary>
	static AudioClip[] voices;
	AnimationStrip[] originalAnimations;
	AnimationStrip[] costumeAnimations;

	public Collider2D[] floors;

	public override Players PlayerType { get { return Players.Birdy; } }

	public static AudioClip RandomVoice {
		get {
			if (voices == null) {
				voices = new AudioClip[]{
					Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/birdy1"), 
					Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/birdy2"), 
					Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/birdy3"), 
					Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/birdy4"), 
					Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/birdy5")
				};
			}
			return Util.Random(voices);
		}
	}

	public static void Talk() {
		SoundPlayer.PlayClip (RandomVoice);
	}

	public static bool IsAvailable { 
		set {
			Flags.BirdyAvailable = value;
		}
		get {
			// All four conditions must hold; the setter writes only the flag, so a missing
			// Player.birdy or a scene-level block still makes this false.
			return Flags.BirdyAvailable && !Flags.OpeningNight && Player.birdy != null && !Player.birdy.UnavailableForThisScene;
		}
	}

	public override bool UnavailableForThisScene { get; set; }

	bool DisableClickable {
		get {
			// Birdy stays clickable only while the cursor action is Hug or Birdy Costume, the two
			// arrivals that HandleEvent handles.
			return Cursor.CursorAction != "Hug" && Cursor.CursorAction != "Birdy Costume";
		}
	}

	public static bool IsWearingCostume {
		get {
			return Flags.BirdyIsWearingCostume;
		}
	}

	public override void Awake() {
		base.Awake ();
		Player.birdy = this;
		clickable = gameObject.GetComponent<Clickable>();

		// Needs at least two child AnimationControllers, in the order GetComponentsInChildren
		// returns them: index 0 gives the normal library and index 1 the costume library. The
		// second controller is disabled, and its library is later loaded into the main controller
		// through SetLibrary.
		var controllers = gameObject.GetComponentsInChildren<AnimationController>();
		originalAnimations = controllers[0].Library;
		costumeAnimations = controllers[1].Library;
		controllers [1].enabled = false;

		controller.FrameChanged += (frame) => {
			if (!Settings.Sound) return;
			// Plays one voice clip at frame 0 of any playing animation whose name contains "Talk",
			// and only while sound is on.
			if (controller.Playing.Contains("Talk") && frame == 0) SoundPlayer.PlayClip(RandomVoice);
		};
		PutInStage();
	}

	public override void Start() {
		Enabled = IsAvailable;
		base.Start ();
		UpdateAnimationLibraryForCostume ();
	}

	public override void Update() {
		base.Update ();
		if (Player.Current == Player.Dropsy) UpdateFollow ();
		if (Player.Current == this) shouldFollow = false;

		clickable.Disabled = DisableClickable;

		if (Player.dropsy.manager.customAnimationName == "Hug Birdy") {
			// Example: Dropsy's strip index 2 keeps Birdy visible, indexes 3 through 14 hide it,
			// and index 15 shows it again and sets HuggedBirdy.
			controller.GetComponent<Renderer>().enabled = Player.dropsy.controller.stripIndex < 3 || Player.dropsy.controller.stripIndex > 14;
			if (Player.dropsy.controller.stripIndex > 14) Flags.HuggedBirdy = true;
		}

		UpdateFlying ();

		// Catches a fall below y -900 by putting Birdy on Dropsy's position and stopping the walk
		// that is under way.
		if (IsAvailable && Enabled && transform.position.y < -900) {
			transform.position = Player.Dropsy.transform.position;
			walker.Stop();
		}
	}

	void UpdateFlying() {
		bool flying = false;
		// With floors set, Birdy counts as flying when its position lies outside every floor
		// collider; being inside any FlyZone collider also counts. Flying uses "Walk" as the idle
		// animation.
		if (floors != null && floors.Length > 0) {
			if (!floors.Any(f => f.OverlapPoint(transform.position))) {
				flying = true;
			}
		}
		if (FindObjectsOfType<FlyZone>().Any(f => f.GetComponent<Collider2D>().OverlapPoint(transform.position))) {
			flying = true;
		}
		manager.IdleAnimation = flying ? "Walk" : "Idle";
	}

	protected override int FollowDistance {
		get {
			return 120;
		}
	}

	const int StopDistance = 48;

	void UpdateFollow() {
		var fromPos = transform.position;
		var toPos = Player.Dropsy.transform.position + new Vector3(0f, 4f, 0f);
		
		// Each step covers 120 - 48 = 72 units toward a point 4 units above Dropsy. Example: at a
		// distance of 200, Birdy walks 72 units closer, and the step is issued again on every
		// frame while the distance is still over 120.
		var delta = (toPos - fromPos).normalized * (FollowDistance - StopDistance);
		
		var dist = Vector2.Distance(new Vector2(transform.position.x, transform.position.y), new Vector2(toPos.x, toPos.y));
		
		if (!IsAvailable) shouldFollow = false;
		if (shouldFollow && dist > FollowDistance) {
			walker.WalkTo(fromPos + delta);
		}
	}

	public EventResponse HandleEvent (string type, string action) {
		if (type == "Arrive" && action == "Hug") {
			// A hug is handled only when Dropsy stands within 40 units; farther away the event is
			// returned as Unhandled.
			if (Vector2.Distance (new Vector2(Player.dropsy.transform.position.x, Player.dropsy.transform.position.y), new Vector2(Player.birdy.transform.position.x, Player.birdy.transform.position.y)) > 40f) return EventResponse.Unhandled;
			
			// Once BirdysMomIsBuried is set, Dropsy hugs Birdy. Before that, the three dialogues
			// play in order and are followed by Dropsy's shrug.
			if (Flags.BirdysMomIsBuried)
				Director.Enqueue (Player.dropsy.manager.ScriptedPlayCustom ("Hug Birdy"));
			else {
				Director.Enqueue(
					Dialogue2.ScriptPlay("Dropsy Help", GameObject.Find("Birdy")),
					Dialogue2.ScriptPlay("Birdy Mom", GameObject.Find("Birdy")),
					Dialogue2.ScriptPlay("Go To Mines", GameObject.Find("Birdy"))
				);
				Player.Dropsy.EnqueueShrug();
			}
			return EventResponse.Handled;
		}

		if (type == "Arrive" && action == "Birdy Costume") {
			BecomeCostumed();
			return EventResponse.Handled;
		}

		return EventResponse.Unhandled;
	}

	/// <summary>
	/// Birdy has no shrug, refusal or scared reaction.
	/// </summary>
	public override void EnqueueShrug () {}
	public override void EnqueueNo () {}
	public override void EnqueueScared () {}

	void BecomeCostumed() {
		// Dropsy walks to Birdy, and keyframe 4 of "Put Down" flips the costume flag. Control then
		// passes to Birdy, so using the costume a second time removes it.
		Director.Enqueue (
			Player.Dropsy.walker.ScriptWalkTo(Player.Birdy.transform.position),
			Player.Dropsy.manager.ScriptedPlayCustom("Put Down", keyframe: 4, keyaction: ToggleWearingCostume),
			ScriptEvent.Do (() => {
				Toolbar.SwitchControlTo(Player.Birdy);
				Toolbar.FlashIcon("Birdy");
			})
		);
	}

	void ToggleWearingCostume() {
		Flags.BirdyIsWearingCostume = !Flags.BirdyIsWearingCostume;
		UpdateAnimationLibraryForCostume ();
	}

	void UpdateAnimationLibraryForCostume() {
		controller.SetLibrary (Flags.BirdyIsWearingCostume ? costumeAnimations : originalAnimations);
	}
}
