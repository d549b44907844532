/*
 * Runs a crab enemy as a per-frame state machine that Update drives through UpdateState. With no
 * target in view, it waits a random one to three seconds, then walks to a random wander spot. When
 * a costumed companion stands inside both visionZone and allowedChaseZone, it plays an alert
 * animation and then chases that companion. While chasing, it either starts the wire-cutting
 * cutscene, claws the target, or walks toward it, and any companion it tramples or claws runs to
 * escapeSpot. The cutscene sets UFO_WireEughh_Cut, and on later loads Awake uses that flag to put
 * the crab straight into the stunned pose.
 */
using UnityEngine;

public class BehaviourUFOCrabDad : MonoBehaviour, IHandleEvents {

	/// <summary>
	/// Keyframe index of the "Attack" and "Cut Wire" animations at which the snip effects run.
	/// </summary>
	public int CutKeyframe = 4;
	
	private enum State {
		Unknown,
		Waiting,
		Wandering,
		Alerted,
		Chasing,
		Attacking,
		Cutscene,
		Stunned,
		Happy
	}
	/// <summary>
	/// waitTimer starts at 0, so the first UpdateState call immediately sends the crab wandering.
	/// </summary>
	private State state = State.Waiting;

	private AnimationManager animationManager;
	
	public Transform snipSpot, escapeSpot;
	public Transform[] wanderSpots;
	public Collider2D visionZone, allowedChaseZone, clawZone, smokeVentZone, cutsceneZone;
	/// <summary>
	/// The crab's own collider: a companion whose position falls inside it during a chase gets
	/// scared.
	/// </summary>
	private Collider2D trampleZone;
	public BehaviourUFOPump pump;
	public Walker walker { get; set; }
	
	public AudioClip snipClip, zapClip, eughhScaredClip, mousyScaredClip, birdyScaredClip;
	
	private float waitTimer;
	private int wanderIndex;
	private Player chaseTarget;
	private bool dropsyScared;
	
	void Awake() {
		animationManager = GetComponent<AnimationManager>();
		walker = GetComponent<Walker>();
		trampleZone = GetComponent<Collider2D>();
		// The flag persists, so the stunned end state is restored without replaying the cutscene.
		if (Flags.UFO_WireEughh_Cut) {
			BeStunned();
		}
	}
	
	void Start() {
		// Once the UFO has appeared and the bridge is extended, this crab is removed;
		// BehaviourUFOCrabFamily exists only in that case.
		if (Flags.UFO_Appeared && Flags.UFO_BridgeExtended) {
			Destroy(gameObject);
		}
	}

	void Update() {
		UpdateState();
		// Dropsy needs no costume check: seeing Dropsy inside the vision and chase zones triggers
		// the flee reaction in any state but Stunned or Happy.
		if (state != State.Stunned && state != State.Happy && IsValidChaseTarget(Player.Dropsy)) {
			DropsyRunsAway();
		}
		// Speed is 80 while chasing and 64 otherwise, and the walk animation is switched to match.
		walker.SetMaxSpeed(state == State.Chasing ? 80 : 64);
		animationManager.WalkingAnimation = state == State.Chasing ? "Chase" : "Walk";
	}
	
	/// <summary>
	/// Returns Unhandled for every event.
	/// </summary>
	public EventResponse HandleEvent(string type, string action) {
		return EventResponse.Unhandled;
	}

	void UpdateState() {
		if (state == State.Waiting) {
			waitTimer -= Time.deltaTime;
			if (waitTimer <= 0) {
				WanderToNewSpot();
			}
		}
		// A Waiting crab whose timer ran out has already switched to Wandering here, so the alert
		// check still runs in that frame.
		if (state == State.Waiting || state == State.Wandering) {
			if (FindValidChaseTarget() != null) {
				BecomeAlerted();
			}
		}
		if (state == State.Chasing) {
			// Retargets when the current target leaves the vision or chase zone; the result may be
			// null.
			if (!IsValidChaseTarget(chaseTarget)) {
				chaseTarget = FindValidChaseTarget();
			}
			// With no target, the crab finishes its current walk before wandering. The branch
			// order gives the cutscene priority over attacking, and attacking priority over
			// walking.
			if (chaseTarget == null && walker.IsStopped()) {
				WanderToNewSpot();
			}
			else if (ShouldStartCutscene()) {
				PlayWireCutscene();
			}
			else if (CanAttack(chaseTarget)) {
				Attack(chaseTarget);
			}
			else if (IsWithinChaseZone(chaseTarget)) {
				AttackMoveTowards(chaseTarget);
			}
			// These checks cover every companion on each chasing frame, whether it is the target
			// or wears a costume.
			if (IsTrampling(Player.Eughh)) {
				CompanionGetsScared(Player.Eughh);
			}
			if (IsTrampling(Player.Mousy)) {
				CompanionGetsScared(Player.Mousy);
			}
			if (IsTrampling(Player.Birdy)) {
				CompanionGetsScared(Player.Birdy);
			}
		}
		if (state == State.Stunned) {
			animationManager.PlayCustom("Stunned");
		}
	}
	
	void AttackMoveTowards(MonoBehaviour target) {
		Vector3 offset = target.transform.position - clawZone.transform.localPosition;
		bool useOffset = false;
		walker.WalkTo(useOffset ? offset : target.transform.position);
	}
	
	/// <summary>
	/// Needs Eughh to be the target and standing in smokeVentZone, while the crab itself is inside
	/// cutsceneZone.
	/// </summary>
	bool ShouldStartCutscene() {
		return state == State.Chasing
			&& chaseTarget == Player.Eughh
			&& smokeVentZone.OverlapPoint(Player.Eughh.transform.position)
			&& cutsceneZone.OverlapPoint(transform.position);
	}
	
	bool EughhLooksTasty {
		get { return Flags.EughhIsWearingCostume && IsValidChaseTarget(Player.Eughh); }
	}
	bool MousyLooksTasty {
		get { return Flags.MousyIsWearingCostume && IsValidChaseTarget(Player.Mousy); }
	}
	bool BirdyLooksTasty {
		get { return Flags.BirdyIsWearingCostume && IsValidChaseTarget(Player.Birdy); }
	}
	
	bool IsWithinChaseZone(MonoBehaviour target) {
		return target != null
			&& allowedChaseZone.OverlapPoint(target.transform.position);
	}
	
	/// <summary>
	/// All three zone tests use only the target's position point, so a null target fails before any
	/// zone is read.
	/// </summary>
	bool IsValidChaseTarget(MonoBehaviour target) {
		return target != null
			&& visionZone.OverlapPoint(target.transform.position)
			&& IsWithinChaseZone(target);
	}
	
	bool CanAttack(MonoBehaviour target) {
		return IsValidChaseTarget(target)
			&& clawZone.OverlapPoint(target.transform.position);
	}
	
	bool IsTrampling(MonoBehaviour target) {
		return trampleZone.OverlapPoint(target.transform.position);
	}
	
	/// <summary>
	/// Priority is Eughh, then Mousy, then Birdy: if Eughh and Birdy are both valid, Eughh is
	/// chosen.
	/// </summary>
	Player FindValidChaseTarget() {
		if (EughhLooksTasty && IsValidChaseTarget(Player.Eughh)) {
			return Player.Eughh;
		}
		if (MousyLooksTasty && IsValidChaseTarget(Player.Mousy)) {
			return Player.Mousy;
		}
		if (BirdyLooksTasty && IsValidChaseTarget(Player.Birdy)) {
			return Player.Birdy;
		}
		return null;
	}
	
	/// <summary>
	/// Also serves as the completion callback of the wander walk, giving a pause of 1 to 3 seconds
	/// between spots.
	/// </summary>
	void Wait() {
		state = State.Waiting;
		waitTimer = Random.Range(1.0f, 3.0f);
	}
	
	void WanderToNewSpot() {
		state = State.Wandering;
		// Rerolls up to six times to avoid repeating the last spot; with a single spot, index 0
		// repeats. Example: three spots, last index 1, first roll 1 — each reroll lands on 0 or 2
		// with chance 2/3.
		int number = Random.Range(0, wanderSpots.Length);
		for (int i = 0; i < 6; i++) {
			if (number == wanderIndex) {
				number = Random.Range(0, wanderSpots.Length);
			}
		}
		wanderIndex = number;
		Vector3 spot = wanderSpots[wanderIndex].transform.position;
		walker.WalkTo(spot, Directions.None, Wait);
	}
	
	void BecomeAlerted() {
		// The walker is only stopped on entering Alerted; a repeated call keeps the state and just
		// replays the line and animation.
		if (state != State.Alerted) {
			walker.Stop();
		}
		state = State.Alerted;
		if (EughhLooksTasty) {
			Dialogue2.Play("Saw Miracle Cake", gameObject);
		}
		else if (MousyLooksTasty) {
			Dialogue2.Play("Saw Snack Cake", gameObject);
		}
		else if (BirdyLooksTasty) {
			Dialogue2.Play("Saw Striped Cake", gameObject);
		}
		// After the animation, TryToChase looks again; if the target has left, the crab waits a
		// fixed 1 second before wandering.
		animationManager.PlayCustom("Alerted", TryToChase);
	}
	
	void TryToChase() {
		chaseTarget = FindValidChaseTarget();
		if (chaseTarget != null) {
			state = State.Chasing;
		} else {
			state = State.Waiting;
			waitTimer = 1.0f;
		}
	}
	
	/// <summary>
	/// At CutKeyframe, every companion inside the claw and valid zones is scared, not just the
	/// target; when the animation ends, TryToChase picks the next state.
	/// </summary>
	void Attack(Player target) {
		state = State.Attacking;
		walker.Stop();
		SoundPlayer.PlayClip(snipClip);
		animationManager.PlayCustom("Attack", TryToChase, CutKeyframe, delegate {
			if (CanAttack(Player.Eughh)) {
				SoundPlayer.PlayClip(eughhScaredClip);
				CompanionGetsScared(Player.Eughh);
			}
			if (CanAttack(Player.Mousy)) {
				SoundPlayer.PlayClip(mousyScaredClip);
				CompanionGetsScared(Player.Mousy);
			}
			if (CanAttack(Player.Birdy)) {
				SoundPlayer.PlayClip(birdyScaredClip);
				CompanionGetsScared(Player.Birdy);
			}
		});
	}
	
	void CompanionGetsScared(Player player) {
		player.GetSnippedAndRunAwayScared(escapeSpot.position);
	}

	/// <summary>
	/// The Director runs these steps in order: walk to snipSpot and pan the camera, wait until both
	/// the crab and Eughh stop, play the sounds, then cut the wire. The keyframe callback sets the
	/// flag and stops the pump, and the end callback leaves the crab stunned.
	/// </summary>
	void PlayWireCutscene() {
		Director.Enqueue(
			ScriptEvent.Do(delegate {
				state = State.Cutscene;
				walker.WalkTo(snipSpot.transform.position);
				CameraSystem.PanTo(new Vector3(96, 16, 0));
			}),
			ScriptEvent.WaitFor(walker.IsStopped),
			ScriptEvent.WaitFor(Player.Eughh.walker.IsStopped),
			ScriptEvent.Do(delegate {
				SoundPlayer.PlayClip(snipClip);
				SoundPlayer.PlayClip(zapClip);
			}),
			animationManager.ScriptedPlayCustom("Cut Wire", delegate {
				state = State.Stunned;
				animationManager.PlayCustom("Stunned");
			}, CutKeyframe, delegate {
				Flags.UFO_WireEughh_Cut = true;
				pump.stopping = true;
				CameraSystem.Unfollow();
			}));
	}
	
	/// <summary>
	/// Reproduces the cutscene's end state directly: the crab is moved to snipSpot, stunned, and
	/// the pump is told to stop.
	/// </summary>
	void BeStunned() {
		transform.position = snipSpot.transform.position;
		animationManager.PlayCustom("Stunned");
		state = State.Stunned;
		pump.stopping = true;
	}
	
	void DropsyRunsAway() {
		// The guard limits Dropsy to one reaction at a time. The Director clears it once Dropsy's
		// custom animation has ended and its walker has stopped, so a Dropsy still in view reacts
		// again.
		if (dropsyScared) {
			return;
		}
		dropsyScared = true;
		Dropsy droppers = Player.Dropsy;
		Walker d_walker = droppers.walker;
		AnimationManager d_anim = droppers.manager;
		Dialogue2.Play("No Dropsy", gameObject);
		animationManager.PlayCustom("Alerted");
		d_walker.Stop();
		Dropsy.SoundScared();
		// Dropsy only starts walking to escapeSpot, facing left, after the Scared animation
		// finishes.
		d_anim.PlayCustom("Scared", delegate {
			d_walker.WalkTo(escapeSpot.position, Directions.Left);
		});
		Director.Enqueue(ScriptEvent.WaitFor(() => d_anim.NotPlayingCustom() && d_walker.IsStopped()).ThenDo(()=> dropsyScared = false));
	}
}
