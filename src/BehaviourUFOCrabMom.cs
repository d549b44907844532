/*
 * Runs a crab guard in the Mousy chase as a per-frame state machine. While Waiting it counts down
 * and then wanders between random spots. When a costumed Mousy is seen inside the chase zone it
 * turns Alerted, then Chasing: it snips Mousy away inside its attack zone and goes back to Waiting
 * when Mousy hides. Reaching the cutscene zone queues a Director sequence that cuts the wire,
 * stuns the crab and opens the garage door; the wire flag makes later loads start stunned.
 */
using System;
using System.Linq;
using UnityEngine;

public class BehaviourUFOCrabMom : MonoBehaviour, IHandleEvents {
	public enum State {
		Unknown,
		Waiting,
		Wandering,
		Alerted,
		Chasing,
		Attacking,
		Cutscene,
		Stunned,
		DadGuarding,
		Happy,
	}

	private AnimationManager animationManager;
	public AnimationController animationController;

	public Transform snipSpot;
	public Transform companionHideSpot;
	public Transform standByDadSpot;
	public Transform mousyEscapeSpot;
	public Transform[] wanderSpots;
	public int CutKeyframe = 1;

	public Collider2D detectionZone;
	public Collider2D chaseZone;
	public Collider2D cutsceneZone;
	private Collider2D attackZone;
	public Collider2D[] hideZones;

	public Transform leftComputer;

	public Walker walker { get; set; }

	public DialogueRandomBanter banter;

	public AnimationController garageDoorAnimation;

	public AudioClip snipClip;
	public AudioClip zapClip;
	public AudioClip doorClip;
	public AudioClip mousyScaredClip;

	public State state = State.Waiting;

	// wait timer before taking next action
	public float waitTimer;

	private int wanderIndex;

	void Awake() {
		animationManager = GetComponent<AnimationManager>();

		walker = GetComponent<Walker>();

		attackZone = GetComponent<Collider2D>();
		// Banter must be fetched before BecomeStunned below, because BecomeStunned disables it.
		banter = GetComponent<DialogueRandomBanter>();

		if (Flags.UFO_WireMousy_Cut) {
			BecomeStunned();
		}
	}

	void Start() {
		// mousy chase stuff only needs to happen in new game after all UFO stuff happens
		if (Flags.UFO_Appeared && Flags.UFO_BridgeExtended) {
			Destroy(gameObject);
		}
	}
	void Update() {
		// Update reads the hide zones every frame, so Player.Mousy must be set for as long as this
		// object exists.
		UpdateState();

		// bring back wall computer to the front while mousy hides behind it so it renders properly
		leftComputer.transform.position = new Vector3(leftComputer.transform.position.x, leftComputer.transform.position.y, MousyIsWithinHideZone ? -10 : 10);
	}

	/// <summary>
	/// Claims Arrive without acting on it; any other event type stays unhandled.
	/// </summary>
	public EventResponse HandleEvent(string type, string action) {
		switch (type) {
			case "Arrive":
				break;

			default:
				return EventResponse.Unhandled;
		}

		return EventResponse.Handled;
	}

	void UpdateState() {
		switch (state) {
			case State.Waiting:
				waitTimer -= Time.deltaTime;
				// The chase check follows in the same frame, so a visible Mousy overrides a wander
				// that has just started.
				if (waitTimer <= 0) {
					WanderToNewSpot();
				}
				if (ShouldChaseMousy) {
					BecomeAlerted();
				}
				break;
			case State.Wandering:
				if (ShouldChaseMousy) {
					BecomeAlerted();
				}
				break;
			// Wait also runs when the attack animation ends, so this timer only matters if the
			// animation outlasts it.
			case State.Attacking:
				waitTimer -= Time.deltaTime;
				if (waitTimer <= 0) {
					WanderToNewSpot();
				}
				break;
			case State.Chasing:
				ChaseMousy();
				break;
			// Alerted does nothing here, because the Alerted animation's completion calls
			// ChaseMousy. Cutscene, Stunned and the other unlisted states get no per-frame logic.
			case State.Alerted:
				break;
		}
	}

	bool CanSeeMousy {
		get {
			return detectionZone.OverlapPoint(Player.Mousy.transform.position) && !MousyIsWithinHideZone;
		}
	}
	bool MousyIsWithinChaseZone {
		get {
			return chaseZone.OverlapPoint(Player.Mousy.transform.position);
		}
	}

	bool MousyIsWithinCutsceneZone {
		get {
			return cutsceneZone.OverlapPoint(Player.Mousy.transform.position);
		}
	}
	bool MousyIsWithinAttackZone {
		get {
			return attackZone.OverlapPoint(Player.Mousy.transform.position);
		}
	}

	bool MousyIsWithinHideZone {
		get {
			return hideZones.Any(z => z.OverlapPoint(Player.Mousy.transform.position));
		}
	}
	bool ShouldChaseMousy {
		get {
			return Flags.MousyIsWearingCostume && CanSeeMousy && MousyIsWithinChaseZone && !MousyIsWithinHideZone;
		}
	}

	void ChaseMousy() {
		state = State.Chasing;

		// Zones are checked in priority order: the cutscene zone, then hiding, then the attack
		// zone (this object's own collider), then the chase zone. Outside all of them, the crab
		// waits once it has stopped walking.
		if (MousyIsWithinCutsceneZone) {
			PlayWireCutscene();
		} else if (MousyIsWithinHideZone) {
			Wait();
		} else if (MousyIsWithinAttackZone) {
			TryToAttackMousy();
		} else if (MousyIsWithinChaseZone) {
			walker.WalkTo(Player.Mousy.transform.position, Directions.None, null);
		} else {
			if (walker.IsStopped()) {
				Wait();
			}
		}
	}

	void TryToAttackMousy() {
		walker.Stop();
		if (MousyIsWithinAttackZone) {
			if (MousyIsWithinCutsceneZone) {
				PlayWireCutscene();
			} else {
				AttackMousy();
			}
		}
	}

	void AttackMousy() {
		// play attack animation and make a waiting timer again
		state = State.Attacking;
		waitTimer = UnityEngine.Random.Range(3f, 5f);
		animationManager.PlayCustom("Attack", Wait);
		// play sound
		SoundPlayer.PlayClip(snipClip);
		// face mousy
		if (Player.Mousy.transform.position.x < transform.position.x) {
			animationController.FaceLeft();
		}
		if (Player.Mousy.transform.position.x > transform.position.x) {
			animationController.FaceRight();
		}
		Player.Mousy.GetSnippedAndRunAwayScared(mousyEscapeSpot.position);
		SoundPlayer.PlayClip(mousyScaredClip);
	}

	void Wait() {
		state = State.Waiting;
		waitTimer = UnityEngine.Random.Range(1f, 3f);
	}

	void WanderToNewSpot() {
		state = State.Wandering;
		var newIndex = UnityEngine.Random.Range(0, wanderSpots.Length);
		// Rerolls up to six times while the pick equals the previous spot. With two spots, a
		// repeat survives all seven draws with a chance of 1 in 128; with one spot, it always
		// repeats.
		for (var count = 0; count < 6; count += 1) {
			if (newIndex == wanderIndex) {
				newIndex = UnityEngine.Random.Range(0, wanderSpots.Length);
			}
		}
		wanderIndex = newIndex;
		var newSpot = wanderSpots[wanderIndex].transform.position;
		// Wait runs on arrival and restarts the waiting countdown.
		walker.WalkTo(newSpot, Directions.None, Wait);
	}

	void BecomeAlerted() {
		// play idle animation and go to alerted state and play animation etc,
		state = State.Alerted;

		walker.Stop();

		// play saw mousy sound
		Dialogue2.Play("Saw Snack Cake", gameObject);

		// ChaseMousy runs once the alert animation ends and switches the state to Chasing.
		animationManager.PlayCustom("Alerted", ChaseMousy);
	}

	void PlayWireCutscene() {
		// State switches to Cutscene at once, so chase logic stops before the queue reaches
		// this step and the cutscene is queued only once.
		state = State.Cutscene;
		Director.Enqueue(
			ScriptEvent.Do(() => {
				Toolbar.SwitchControlTo(Player.Mousy);
				Player.Mousy.walker.WalkTo(companionHideSpot.position, Directions.Right, null);
			}),
			walker.ScriptWalkTo(snipSpot.position, Directions.Right, null),
			ScriptEvent.WaitFor(Player.Mousy.walker.IsStopped).ThenDo(SnipWire)
		);
	}
	void SnipWire() {
		Director.Enqueue(
			animationManager.ScriptedPlayCustom("Cut Wire", null, CutKeyframe, () => {
				Flags.UFO_WireMousy_Cut = true;
				SoundPlayer.PlayClip(snipClip);
				SoundPlayer.PlayClip(zapClip);
			}),
			1,
			ScriptEvent.Do(BecomeStunned),
			ScriptEvent.Do(GarageDoorOpens)
		);
	}
	void BecomeStunned() {
		state = State.Stunned;
		animationManager.PlayCustom("Stunned");
		banter.enabled = false;
	}
	void GarageDoorOpens() {

		Director.Enqueue(
			0.5,
			ScriptEvent.Do(() => {
				// Shows the building exterior during the pan. The camera returns to the current
				// player after the door animation and five more seconds.
				BehaviourUFOBuildingVisibility.ShowBuildingExteriorForCutscene = true;
				CameraSystem.PanTo(new Vector3(-270, -70, 0));
			}),
			ScriptEvent.Do(() => {
				SoundPlayer.PlayClip(doorClip);
			}),
			garageDoorAnimation.ScriptPlay("Opening"),
			5,
			ScriptEvent.Do(() => {
				CameraSystem.Follow(Player.Current.transform, false);
				BehaviourUFOBuildingVisibility.ShowBuildingExteriorForCutscene = false;
			})
		);
	}
}
