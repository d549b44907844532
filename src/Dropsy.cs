/*
 * Drives Dropsy, the main player. Dropsy picks animation names from the scene and the mask each
 * frame, plays footstep sounds from frame changes, and shows a child "Gift" sprite during the Give
 * animation. Clicks with the bird mask, vampire mask or alien call are handled by enqueuing
 * Director sequences that branch on the active scene name. Static helpers play random voice clips
 * from fixed name sets and count clown-shoe steps.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Dropsy : Player, IHandleEvents {
	Transform giveItem;
	SpriteRenderer giveRenderer;
	float giveScale;
	Collider2D collider;
    public override Players PlayerType { get { return Players.Dropsy; } }

	public static string CurrentStage = "";

	/// <summary>
	/// Incremented once per clown-shoe footstep; Achievements.CheckScouter is called right after
	/// each increment.
	/// </summary>
	public static int ClownSteps = 0;

	public bool IsWearingBirdMask { get; set; }
	public bool IsInNightmare {
		get {
			// Only Dream 1, 3, 4 and 5 count; any other scene name, Dream 2 included, is not a
			// nightmare.
			return SceneManager.GetActiveScene().name == "Dream 1" || SceneManager.GetActiveScene().name == "Dream 3" || SceneManager.GetActiveScene().name == "Dream 4" || SceneManager.GetActiveScene().name == "Dream 5";
		}
	}

	public static bool InCurrentStage {
		get {
			return Player.dropsy.gameObject.activeInHierarchy;
		}
	}

	public bool BeingMoved {
		set {
			// True turns off path agent, jerky walking and walker together so Dropsy can be moved
			// from outside; false turns them back on. The property has no getter.
			gameObject.GetComponent<PolyNav.PolyNavAgent>().enabled = !value;
			manager.useJerkyWalking = !value;
			walker.enabled = !value;
		}
	}

    public override void Awake() {
    	// Player.dropsy is assigned before base.Awake runs.
    	Player.dropsy = this;
    	base.Awake();
    	collider = gameObject.GetComponent<Collider2D>();

    	// The runtime "Gift" child carries the sprite that UpdateGive positions; making it a child
    	// lets it share Dropsy's active state.
    	giveItem = new GameObject("Gift").transform;
		giveRenderer = giveItem.gameObject.AddComponent<SpriteRenderer>();
		giveItem.transform.parent = transform;
		controller.FrameChanged += FrameChanged;
		PutInStage();
    }
    
    public override void Start() {
		// Overrides Start without calling base.Start, and Dropsy is always enabled.
		Enabled = true;
    }

    public override void Update() {
    	base.Update ();
    	// For idle and walk the nightmare state wins over the mask; talking looks only at the
    	// mask.
    	manager.IdleAnimation = IsInNightmare ? "Sad Idle" : IsWearingBirdMask ? "Mask Idle" : "Idle";
    	manager.WalkingAnimation = IsInNightmare ? "Sad Walk" : IsWearingBirdMask ? "Mask Walk" : "Walk";
        manager.TalkingAnimation = IsWearingBirdMask ? "Mask Talk" : "Talk";
    	// The collider is enabled only under the three cursor actions that HandleEvent responds
    	// to.
    	collider.enabled = Cursor.CursorAction == "Bird Mask" || Cursor.CursorAction == "Vampire Mask" || Cursor.CursorAction == "Alien Call";
    	UpdateGive();
    	// Counts down every frame; FrameChanged resets it to 0.3 so footsteps are at least 0.3 s
    	// apart.
    	shoeTime -= Time.deltaTime;
    }

    void UpdateGive() {
    	// Hidden by default each frame; the gift appears only during frames 2 to 7 of the "Give"
    	// animation.
    	giveRenderer.enabled = false;
    	if (manager.customAnimationName != "Give") return;
    	if (controller.CurrentIndex < 2 || controller.CurrentIndex >= 8) return;

    	giveRenderer.enabled = true;
    	int side = walker.IsFacingLeft ? -1 : 1;
    	// Offsets are mirrored by facing. Example: facing left on frame 3 places the gift at (-40,
    	// 60, -1) from Dropsy. Frames 6 and 7 share the same offset.
    	giveItem.position = 
    		controller.CurrentIndex == 2 ? transform.position + new Vector3(side * 22, 42, -1) :
    		controller.CurrentIndex == 3 ? transform.position + new Vector3(side * 40, 60, -1) :
    		controller.CurrentIndex == 4 ? transform.position + new Vector3(side * 46, 54, -1) :
    		controller.CurrentIndex == 5 ? transform.position + new Vector3(side * 28, 48, -1) :
    		controller.CurrentIndex == 6 ? transform.position + new Vector3(side * 36, 58, -1) :
    		transform.position + new Vector3(side * 36, 58, -1);
    	// Grows 7 per second up to 1, so the gift reaches full size in about 0.14 s; GiveItem and
    	// GiveObject reset it to 0 to restart the pop-in.
    	giveScale = Util.Clamp(giveScale + Time.deltaTime * 7, 0, 1);
    	var scale = Util.EaseEnds(giveScale);
    	giveItem.localScale = new Vector3(scale, scale, 1);
    }

    float shoeTime;
    /// <summary>
    /// Steps sound on frames 1 and 5 while walking. The clown-shoe clip is added when
    /// Settings.Clownshoes is on and the screen isn't fading, and the normal step plays either way.
    /// </summary>
    void FrameChanged(int frame) {
    	if (shoeTime <= 0 && walker.State == Walker.States.Walking) {
	    	if (frame == 1 || frame == 5) {
	    		if (Settings.Clownshoes && !ScreenFader.IsFading) {
		    		SoundPlayer.Play("Audio/Sounds/new sounds/dropsy sounds/" + Util.Random("clownshoeb-1", "clownshoeb-2", "clownshoeb-3", "clownshoeb-4"));
    				ClownSteps ++;
    				Achievements.CheckScouter();
    			}

	    		SoundPlayer.Play("Audio/Sounds/new sounds/dropsy sounds/dropsy-walk-normal" + Util.Random("1", "2", "3", "4"));

	    		shoeTime = 0.3f;
	    	}    		
    	}
    }

    public EventResponse HandleEvent (string type, string action) {
    	if (type == "Click" && action == "Bird Mask") {
    		// In Forest Nest the mask toggles and stays in its new state; in any other scene
    		// Dropsy tries it on, stumbles about, and takes it off again.
    		if (SceneManager.GetActiveScene().name == "Forest Nest") {
    			ToggleWearingBirdMask();
    		} else {
    			StumbleAroundInBirdMask();
    		}
    		return EventResponse.Handled;
    	}
    	if (type == "Click" && action == "Vampire Mask") {
    		WearVampireMask();
    		return EventResponse.Handled;
    	}
    	if (type == "Click" && action == "Alien Call") {
    		BlowAlien();
    		return EventResponse.Handled;
    	}
    	return EventResponse.Unhandled;
    }

    public void GiveItem(string name) {
		giveScale = 0;
    	// Looks up the item by name under "Item Container" and shows its cursor sprite as the
    	// gift.
    	giveRenderer.sprite = GameObject.Find("Item Container").transform.Find(name).GetComponent<InventoryItem>().CursorSprite;
    	manager.PlayCustom("Give");
    }
    public void GiveObject(Sprite sprite) {
		giveScale = 0;
    	giveRenderer.sprite = sprite;
    	manager.PlayCustom("Give");
    }

    public ScriptEvent ScriptGiveItem(string name) {
    	// These script forms stay active until the custom "Give" animation is no longer playing.
    	return ScriptEvent.Do(GiveItem, name).Until(manager.NotPlayingCustom);
    }
    public ScriptEvent ScriptGiveObject(Sprite sprite) {
    	return ScriptEvent.Do(() => GiveObject(sprite)).Until(manager.NotPlayingCustom);
    }

    public override void EnqueueShrug () {
        Director.Enqueue (walker.ScriptTurnTo (Directions.Down), manager.ScriptedPlayCustom ("Shrug"));
    }

    public override void EnqueueNo () {
        Director.Enqueue (walker.ScriptTurnTo (Directions.Down), manager.ScriptedPlayCustom ("No"));
    }

    public override void EnqueueScared () {
        Director.Enqueue (ScriptEvent.Do(SoundScared), manager.ScriptedPlayCustom ("Scared"));
    }

    public void StumbleAroundInBirdMask () {
    	// Records the starting position so the stumble goes 20 units left, 20 right, and back to
    	// it before the mask comes off and Dropsy shrugs.
    	walker.Stop ();
    	var pos = transform.position;
		Director.Enqueue (
			walker.ScriptTurnTo (Directions.Up),
			1f,
			(System.Action)(() => IsWearingBirdMask = true),
			0.5f,
			walker.ScriptTurnTo (Directions.Down),
			0.5f, 
			walker.ScriptWalkTo(pos.x - 20, pos.y),
			walker.ScriptWalkTo(pos.x + 20, pos.y),
			walker.ScriptWalkTo(pos.x, pos.y),
			walker.ScriptTurnTo (Directions.Up), 
			0.5f,
			(System.Action)(() => IsWearingBirdMask = false),
			0.5f,
			walker.ScriptTurnTo (Directions.Down),
			manager.ScriptedPlayCustom ("Shrug")
		);
    }

    public void ToggleWearingBirdMask() {
    	// Stops walking and any custom animation first, so the turn-and-toggle sequence starts
    	// from rest.
    	walker.Stop ();
    	manager.StopCustom ();
		Director.Enqueue (
			walker.ScriptTurnTo (Directions.Up),
			1f,
			(System.Action)(() => IsWearingBirdMask = !IsWearingBirdMask),
			0.5f,
			walker.ScriptTurnTo (Directions.Down)
		);
    }

    void WearVampireMask() {
    	if (SceneManager.GetActiveScene().name == "Red Clay Island Cabin") {
    		// If the found object lacks BehaviourRCVShaman, the generic spook plays. Otherwise the
    		// generator flag decides between scaring the shaman and having it reject the disguise.
    		var shaman = GameObject.Find("Red Clay Shaman").GetComponent<BehaviourRCVShaman>();

    		if (shaman == null) {
    			Director.Enqueue(
		    		SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/dropsy-spook2"),
		    		Player.Dropsy.manager.ScriptedPlayCustom("Vampire")
		    	);
    		} else {
    			if (!Flags.GeneratorIsOn) shaman.GetScared(); else shaman.DropsyIsNoVampire();
    		}
    	} else if (SceneManager.GetActiveScene().name == "Red Clay East") {
    		var guard = GameObject.Find("Red Clay Guard");
    		// Example: with the guard at x 500, Dropsy at x 650 is below 680 and vampires the
    		// guard, while Dropsy at x 700 gets the generic spook.
    		if (Player.Dropsy.transform.position.x < guard.transform.position.x + 180)
    			guard.GetComponent<BehaviourRCVGuard>().GetVampired();
    		else {
    			Director.Enqueue(
		    		SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/dropsy-spook2"),
		    		Player.Dropsy.manager.ScriptedPlayCustom("Vampire")
		    	);
    		}
    	} else {
    		Director.Enqueue(
	    		SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/dropsy-spook2"),
	    		Player.Dropsy.manager.ScriptedPlayCustom("Vampire")
	    	);
    	}
    }
    void BlowAlien() {
    	// In Desert Road and the cavern passage Dropsy first walks to AlienCallPoint facing left;
    	// the call sound plays at keyframe 5. The fake sign or the alien then appears, and in
    	// other scenes only the call animation plays where Dropsy stands.
    	if (SceneManager.GetActiveScene().name == "Desert Road") {
			var callPoint = GameObject.Find("AlienCallPoint").transform;
    		var sign = GameObject.Find("Fake Alien Sign");
	    	Director.Enqueue (
	    		Player.Dropsy.walker.ScriptWalkTo(callPoint.position.x, callPoint.position.y, Directions.Left),
	    		Player.Dropsy.manager.ScriptedPlayCustom("Call Alien", keyframe: 5, keyaction: () => SoundPlayer.Play("Audio/Sounds/new sounds/new voices/alien-call")),
	    		1d,
	    		sign.GetComponent<AnimationManager>().ScriptedPlayCustom("Appear")
	    	);
    	} else if (SceneManager.GetActiveScene().name == "Ancient Forest Cavern Passage") {
	    	var callPoint = GameObject.Find("AlienCallPoint").transform;
    		var alien = GameObject.Find("Alien").GetComponent<BehaviourAlien>();
	    	Director.Enqueue (
	    		Player.Dropsy.walker.ScriptWalkTo(callPoint.position.x, callPoint.position.y, Directions.Left),
	    		Player.Dropsy.manager.ScriptedPlayCustom("Call Alien", keyframe: 5, keyaction: () => SoundPlayer.Play("Audio/Sounds/new sounds/new voices/alien-call")),
	    		1d,
	    		ScriptEvent.Do(alien.Appear)
	    	);
    	} else {
			Director.Enqueue (
				Player.Dropsy.manager.ScriptedPlayCustom("Call Alien", keyframe: 5, keyaction: () => SoundPlayer.Play("Audio/Sounds/new sounds/new voices/alien-call"))
			);
		}
    }

    /// <summary>
    /// Each helper picks one clip name at random from its fixed list under Audio/Sounds/Dropsy.
    /// </summary>
    public static void SoundAmused() {
    	SoundPlayer.Play("Audio/Sounds/Dropsy/" + Util.Random("amused-1", "amused-2", "amused-3"));
    }
    public static void SoundCrying() {
    	SoundPlayer.Play("Audio/Sounds/Dropsy/" + Util.Random("crying-1", "crying-2"));
    }
    public static void SoundDelighted() {
    	SoundPlayer.Play("Audio/Sounds/Dropsy/" + Util.Random("extremedelight-1", "extremedelight-2", "extremedelight-3", "extremedelight-4", "extremedelight-5", "extremedelight-6", "extremedelight-7"));
    }
    public static void SoundHug() {
    	SoundPlayer.Play("Audio/Sounds/Dropsy/" + Util.Random("hug-1", "hug-2"));
    }
    public static void SoundJolly() {
    	SoundPlayer.Play("Audio/Sounds/Dropsy/" + Util.Random("jolly-0", "jolly-1", "jolly-2", "jolly-3", "jolly-4", "jolly-5", "jolly-6", "jolly-7", "jolly-8", "jolly-9", "jolly-10", "jolly-11", "jolly-12"));
    }
    public static void SoundSad() {
    	SoundPlayer.Play("Audio/Sounds/Dropsy/" + Util.Random("sad-1", "sad-2", "sad-3", "sad-4", "sad-5", "sad-6", "sad-7"));
    }
    public static void SoundScared() {
    	SoundPlayer.Play("Audio/Sounds/Dropsy/" + Util.Random("scared-1", "scared-2", "scared-3"));
    }
    public static void SoundFart() {
    	SoundPlayer.Play("Audio/Sounds/Dropsy/" + Util.Random("fart-1", "fart-2", "fart-3", "fart-4", "fart-5", "fart-6"));
    }
}
