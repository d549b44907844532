/*
 * Runs Eughh as a companion that follows Dropsy, swaps animation libraries for a costume, and
 * handles hug and costume arrivals. Awake registers Player.eughh, takes the libraries from its
 * child controllers and plays barks through Eughh's own AudioSource. In "bigtop outside", Start
 * attaches SockCheck to the scene exits. Update follows Dropsy, sets clickability from the cursor,
 * hides Eughh during Dropsy's hug and recovers Eughh after a fall. Availability and costume state
 * are read from Flags.
 */
using UnityEngine;

public class Eughh : Player, IHandleEvents {
	Clickable clickable;
	public AudioSource audioSource;
	/// <summary>
	/// Filled once on first use of RandomVoice and shared by every instance.
	/// </summary>
	static AudioClip[] voices;
	AnimationStrip[] originalAnimations;
	AnimationStrip[] costumeAnimations;

    public override Players PlayerType { get { return Players.Eughh; } }

	public static AudioClip RandomVoice {
		get {
			if (voices == null) {
				voices = new AudioClip[]{
					Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/eughh-bark1"), 
					Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/eughh-bark2"), 
					Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/eughh-bark3"), 
					Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/eughh-bark4"), 
					Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/eughh-bark5")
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
			Flags.EughhAvailable = value;
			// Turning availability on while Dropsy is enabled also moves Eughh onto Dropsy's
			// position, so Player.Eughh must already exist then.
			if (value && Player.Dropsy.Enabled) Player.Eughh.transform.position = Player.Dropsy.transform.position;
		}
		get {
			// Availability needs the flag set, a night that is not the opening night, a registered
			// Player.eughh, and no block for this scene.
			return Flags.EughhAvailable && !Flags.OpeningNight && Player.eughh != null && !Player.eughh.UnavailableForThisScene;
		}
	}

	public override bool UnavailableForThisScene { get; set; }

	bool DisableClickable {
		get {
			return Cursor.CursorAction != "Hug" && Cursor.CursorAction != "Eughh Costume";
		}
	}

	public static bool IsWearingCostume {
		get {
			return Flags.EughhIsWearingCostume;
		}
	}

	public override void Awake() {
		base.Awake ();
		audioSource = GetComponent<AudioSource>();
		Player.eughh = this;
		clickable = gameObject.GetComponent<Clickable>();
		controller.FrameChanged += (frame) => {
			if (!Settings.Sound) return;
			// Needs the playing animation to be exactly "Bark"; a bark sounds on frames 4, 10 and
			// 13 through this object's AudioSource, and only with sound on.
			if (controller.Playing == "Bark" && (frame == 4 || frame == 10 || frame == 13)) audioSource.PlayOneShot(RandomVoice);
		};

		// Index 0 holds the normal library and index 1 the costume library; the second controller
		// is disabled and only its library is used.
		var controllers = gameObject.GetComponentsInChildren<AnimationController>();
		originalAnimations = controllers[0].Library;
		costumeAnimations = controllers[1].Library;
		controllers [1].enabled = false;
		PutInStage();
	}
    
    public override void Start() {
        Enabled = IsAvailable;
		base.Start ();

		// The scene name is lowercased before comparing, so the scene's capitalization doesn't
		// matter.
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.ToLower() == "bigtop outside") {
        	foreach (var bridge in FindObjectsOfType<SceneBridge>()) {
        		// Every bridge except "Exit to Main Ring" runs SockCheck when it is used.
        		if (bridge.name != "Exit to Main Ring")
	        		bridge.ExitHook += SockCheck;
        	}
		}
		UpdateAnimationLibraryForCostume ();
    }

    bool SockCheck () {
    	// Returns false only when DadGoneToWork and DropsyHasDirtySock are both set. In every
    	// other case a dialogue is enqueued and the method returns true.
    	if (Flags.DadGoneToWork && Flags.DropsyHasDirtySock) return false;

    	// Before Dad leaves, Eughh speaks about Dropsy's present. After he leaves, but without the
    	// dirty sock, Eughh points to the dirt and its icon flashes. Either way the camera moves
    	// to Eughh first and comes back to Dropsy at the end.
    	if (!Flags.DadGoneToWork) {
			Director.Enqueue (
				ScriptEvent.Do (() => CameraSystem.Follow(Player.eughh.transform, false)),
				1,
				ScriptEvent.Do(() => { manager.StopCustom(); }),
				Dialogue2.ScriptPlay ("Dropsy Present For Mom", Player.Eughh.gameObject),
				Dialogue2.ScriptPlay ("Present Is Inside", Player.Eughh.gameObject),
				ScriptEvent.Do(() => CameraSystem.Follow(Player.dropsy.transform, false))
			);
    	} else if (!Flags.DropsyHasDirtySock) {
			Director.Enqueue (
				ScriptEvent.Do (() => CameraSystem.Follow(Player.eughh.transform, false)),
				1,
				ScriptEvent.Do(() => { manager.StopCustom(); }),
				Dialogue2.ScriptPlay ("Eughh Present For Mom", Player.Eughh.gameObject),
				Dialogue2.ScriptPlay ("Present Is In Dirt", Player.Eughh.gameObject),
				ScriptEvent.Do (() => Toolbar.FlashIcon ("Eughh")),
				3,
				ScriptEvent.Do(() => CameraSystem.Follow(Player.dropsy.transform, false))
			);
    	}

    	return true;
    }
    
    public override void Update() {
    	base.Update ();
    	if (Player.Current == Player.Dropsy) UpdateFollow ();
    	if (Player.Current == this) shouldFollow = false;

    	clickable.Disabled = DisableClickable;

    	if (Player.dropsy.manager.customAnimationName == "Hug Eughh") {
    		// Eughh is hidden while Dropsy's strip index is 3 through 14; from 15 on it shows
    		// again and HuggedEughh is set.
    		controller.GetComponent<Renderer>().enabled = Player.dropsy.controller.stripIndex < 3 || Player.dropsy.controller.stripIndex > 14;
			if (Player.dropsy.controller.stripIndex > 14) Flags.HuggedEughh = true;
    	}

		// A fall below y -900 puts Eughh back on Dropsy and stops the walker.
		if (IsAvailable && Enabled && transform.position.y < -900) {
			transform.position = Player.Dropsy.transform.position;
			walker.Stop();
		}
    }

	protected override int FollowDistance {
		get {
			return 60;
		}
	}

	const int StopDistance = 24;

	void UpdateFollow() {
		var fromPos = transform.position;
		var toPos = Player.Dropsy.transform.position + new Vector3(0f, 5f, 0f);
		
		// Steps cover 60 - 24 = 36 units toward a point 5 units above Dropsy. Example: at a
		// distance of 100, Eughh walks 36 units closer and repeats this each frame while still
		// over 60 away.
		var delta = (toPos - fromPos).normalized * (FollowDistance - StopDistance);
		
		var dist = Vector2.Distance(new Vector2(transform.position.x, transform.position.y), new Vector2(toPos.x, toPos.y));
		
		if (!IsAvailable) shouldFollow = false;
		if (shouldFollow && dist > FollowDistance) {
			walker.WalkTo(fromPos + delta);
		}
	}

	public EventResponse HandleEvent (string type, string action) {
		if (type == "Arrive" && action == "Hug") {
			// Dropsy must stand within 40 units for the hug; the hug then plays without any story
			// condition.
			if (Vector2.Distance (new Vector2(Player.dropsy.transform.position.x, Player.dropsy.transform.position.y), new Vector2(Player.eughh.transform.position.x, Player.eughh.transform.position.y)) > 40f) return EventResponse.Unhandled;

			Director.Enqueue (Player.dropsy.manager.ScriptedPlayCustom ("Hug Eughh"));
			return EventResponse.Handled;
		}

		if (type == "Arrive" && action == "Eughh Costume") {
			BecomeCostumed();
			return EventResponse.Handled;
		}

		return EventResponse.Unhandled;
	}

	public override void EnqueueShrug () {}
	public override void EnqueueNo () {}
	public override void EnqueueScared () {}

	void BecomeCostumed() {
		// Dropsy walks to Eughh, and keyframe 4 of "Put Down" toggles the costume. Control then
		// passes to Eughh and its icon flashes.
		Director.Enqueue (
			Player.Dropsy.walker.ScriptWalkTo(Player.Eughh.transform.position),
			Player.Dropsy.manager.ScriptedPlayCustom("Put Down", keyframe: 4, keyaction: ToggleWearingCostume),
			ScriptEvent.Do (() => {
				Toolbar.SwitchControlTo(Player.Eughh);
				Toolbar.FlashIcon("Eughh");
			})
		);
	}

	void ToggleWearingCostume() {
		Flags.EughhIsWearingCostume = !Flags.EughhIsWearingCostume;
		UpdateAnimationLibraryForCostume ();
	}

	void UpdateAnimationLibraryForCostume() {
		// Loads whichever library Awake stored for the current costume flag into the main
		// controller.
		controller.SetLibrary (Flags.EughhIsWearingCostume ? costumeAnimations : originalAnimations);
	}
}
