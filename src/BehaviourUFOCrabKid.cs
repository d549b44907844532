/*
 * Runs a crab kid that is active only after Eughh's wire is cut and before Birdy's. While lurking
 * or returning, spotting a costumed Birdy in detectionZone makes it alert and then chase. While
 * chasing, it either snips Birdy in snipZone, or, with both inside wireCutsceneZone, starts
 * SnipWire. SnipWire queues four Director sequences in order: electrocution, the falling kid
 * (handed to BehaviourUFOCrabKidFalling), the antenna pan, and the UFO's appearance. isAttacking
 * and isSnipping keep the attack and the cutscene from overlapping.
 */
using UnityEngine;

public class BehaviourUFOCrabKid : MonoBehaviour, IHandleEvents {

	public int CutKeyframe = 1;
	
	public enum State {
		Unknown,
		Lurking,
		Alerted,
		Chasing,
		Attacking,
		Returning,
		Cutscene
	}
	
	public State state = State.Lurking;
	
	private AnimationManager animationManager;
	public BehaviourUFOCrabKidFalling fallingKid;
	public Transform snipSpot, birdyHideSpot, lurkingSpot, fallenSpot;
	private Collider2D snipZone;
	private DialogueRandomBanter banter;
	
	public Collider2D detectionZone, wireCutsceneZone;
	public Walker walker { get; set; }
	
	public AudioClip snipClip, zapClip, birdyScaredClip, fallClip, cloakOffClip;
	
	private float waitTimer;
	private int wanderIndex;
	private Transform Phrases;
	/// <summary>
	/// Seconds Birdy has been out of detection during a chase; it is reset on any frame Birdy is
	/// seen.
	/// </summary>
	private float lostBirdyTimer;
	private float justAttackedTimer;
	private bool isAttacking, isSnipping;

	void Awake() {
		animationManager = GetComponent<AnimationManager>();
		walker = GetComponent<Walker>();
		snipZone = GetComponent<Collider2D>();
		banter = GetComponent<DialogueRandomBanter>();
		Phrases = transform.Find("Phrases");
		Phrases.gameObject.SetActive(false);
		// Outside the window between the two wire cuts, the kid starts inactive.
		if (Flags.UFO_WireEughh_Cut && !Flags.UFO_WireBirdy_Cut) {
			Phrases.gameObject.SetActive(true);
			state = State.Lurking;
			transform.position = lurkingSpot.position;
		} else {
			gameObject.SetActive(false);
		}
	}

	public EventResponse HandleEvent(string type, string action) {
		if (type != "Arrive") {
			return EventResponse.Unhandled;
		}
		return EventResponse.Handled;
	}
	
	void Update() {
		if (state == State.Lurking || state == State.Returning) {
			if (ShouldChaseBirdy()) {
				state = State.Alerted;
				walker.Stop();
				Dialogue2.Play("Saw Striped Cake", gameObject);
				animationManager.PlayCustom("Alert", delegate {
					// Rechecked after the animation, since Birdy may have left during it.
					state = ShouldChaseBirdy() ? State.Chasing : State.Lurking;
				});
			}
		}
		if (banter != null) {
			// Banter runs only while lurking. Phrases is switched on here but never switched back
			// off.
			banter.enabled = state == State.Lurking;
			if (banter.enabled) {
				Phrases.gameObject.SetActive(true);
			}
		}
		if (state == State.Chasing) {
			if (ShouldPlayWireCutscene()) {
				SnipWire();
				// Returning here skips the lost-Birdy timer in the frame the cutscene begins.
				return;
			}
			else if (ShouldChaseBirdy()) {
				if (ShouldAttackBirdy()) {
					CrabAttacksBirdy();
				} else {
					// Only x and y follow Birdy; the kid keeps its own z.
					walker.WalkTo(new Vector3(Player.Birdy.transform.position.x, Player.Birdy.transform.position.y, transform.position.z));
				}
				lostBirdyTimer = 0.0f;
			} else {
				lostBirdyTimer += Time.deltaTime;
			}
			// The timer resets whenever Birdy is seen, so the kid gives up only after more than 4
			// continuous seconds without Birdy.
			if (lostBirdyTimer > 4.0f) {
				ReturnToLurkSpot();
			}
		}
	}
	
	void LateUpdate() {
		if (!Flags.UFO_WireEughh_Cut) {
			gameObject.SetActive(false);
		}
	}

	void ReturnToLurkSpot() {
		// The walk callback runs on arrival, so the state reads Returning until then.
		walker.WalkTo(lurkingSpot.position, Directions.None, delegate {
			state = State.Lurking;
		});
		state = State.Returning;
	}
	
	public void EscapeSmokingGenerator() {
		Director.Enqueue(
			ScriptEvent.Do(delegate {
				animationManager.controller.spriteRenderer.enabled = true;
				CameraSystem.Follow(transform);
				// State Cutscene keeps Update from reacting to Birdy until the final step hands
				// the camera back and restores Lurking.
				state = State.Cutscene;
			}),
			0.3,
			walker.ScriptWalkTo(lurkingSpot.position),
			1,
			ScriptEvent.Do(delegate {
				CameraSystem.Follow(Player.Current.transform);
				state = State.Lurking;
			})
		);
	}
	
	bool ShouldChaseBirdy() {
		return Flags.BirdyIsWearingCostume
			&& detectionZone.OverlapPoint(Player.Birdy.transform.position);
	}
	
	bool ShouldAttackBirdy() {
		return !isSnipping
			&& Flags.BirdyIsWearingCostume
			&& snipZone.OverlapPoint(Player.Birdy.transform.position);
	}
	
	bool ShouldPlayWireCutscene() {
		// Needs no attack in progress, and both the kid and Birdy inside wireCutsceneZone.
		return !isAttacking
			&& Flags.BirdyIsWearingCostume
			&& wireCutsceneZone.OverlapPoint(transform.position)
			&& wireCutsceneZone.OverlapPoint(Player.Birdy.transform.position);
	}
	
	void CrabAttacksBirdy() {
		state = State.Attacking;
		justAttackedTimer = 2f;
		isAttacking = true;
		SoundPlayer.PlayClip(snipClip);
		SoundPlayer.PlayClip(birdyScaredClip);
		// Control moves to Birdy, who then flees toward Dropsy's position.
		Toolbar.SwitchControlTo(Player.Birdy);
		Player.Birdy.GetSnippedAndRunAwayScared(Player.Dropsy.transform.position);
		walker.Stop();
		animationManager.PlayCustom("Attack", delegate {
			// On arrival, ReturnToLurkSpot issues the same walk again and sets Lurking when that
			// walk completes.
			walker.WalkTo(lurkingSpot.position, Directions.None, ReturnToLurkSpot);
			isAttacking = false;
			state = State.Returning;
		});
	}
	
	void SnipWire() {
		// Blocks further attacks until the falling step clears it.
		isSnipping = true;
		walker.WalkTo(snipSpot.position, Directions.Left);
		state = State.Cutscene;
		EnqueueSnipElectrocution();
		EnqueueFallingKid();
		EnqueueAntennaShortCircuit();
		EnqueueUFOAppearing();
	}
	
	void EnqueueSnipElectrocution() {
		Director.Enqueue(
			ScriptEvent.Do(delegate {
				Player.Birdy.walker.WalkTo(birdyHideSpot.position);
			}).Until(delegate {
				// The snip waits until both the kid and Birdy have stopped walking.
				return walker.IsStopped() && Player.Birdy.walker.IsStopped();
			}),
			ScriptEvent.Do(delegate {
				Flags.UFO_WireBirdy_Cut = true;
				SoundPlayer.PlayClip(snipClip);
				SoundPlayer.PlayClip(zapClip);
			}),
			animationManager.ScriptedPlayCustom("Cut Wire").Until(delegate {
				return animationManager.NotPlayingCustom();
			})
		);
	}
	
	void EnqueueFallingKid() {
		Director.Enqueue(
			ScriptEvent.Do(delegate {
				isSnipping = false;
				// The kid deactivates itself, and fallingKid takes over from the same position.
				gameObject.SetActive(false);
				fallingKid.StartFalling(transform.position);
				SoundPlayer.PlayClip(fallClip);
				CameraSystem.Follow(fallingKid.transform);
			}).Until(delegate {
				return fallingKid.HasHitGround;
			}),
			2.0,
			ScriptEvent.Do(CameraSystem.Unfollow)
		);
	}
	
	void EnqueueAntennaShortCircuit() {
		Director.Enqueue(
			ScriptEvent.Do(delegate {
				CameraSystem.PanTo(new Vector3(192, 96, 0));
			}),
			1.0,
			ScriptEvent.Do(delegate {
				SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/robot-warning");
			}),
			1.0
		);
	}
	
	void EnqueueUFOAppearing() {
		Director.Enqueue(
			ScriptEvent.Do(delegate {
				CameraSystem.PanTo(new Vector3(0, 32, 0));
			}),
			2.0,
			ScriptEvent.Do(delegate {
				SoundPlayer.PlayClip(cloakOffClip);
			}),
			ScriptEvent.Do(delegate {
				RenderSettings.ShowFuzzer = true;
				RenderSettings.FuzzerIntensity = 0;
			}),
			ScriptEvent.WaitFor(delegate {
				// Intensity rises by 10 per second until it reaches 10. At 60 frames per second,
				// each frame adds about 0.167, which takes about 60 frames; Finally then sets it
				// to exactly 10, removing any overshoot.
				return (RenderSettings.FuzzerIntensity += Time.deltaTime * 10) >= 10;
			}).Finally(delegate {
				RenderSettings.FuzzerIntensity = 10;
			}),
			ScriptEvent.Do(delegate {
				ScreenFader.FadesToWhite = true;
			}),
			ScreenFader.ScriptFadeOut(),
			3,
			ScriptEvent.Do(delegate {
				// The flag is set while the screen is faded to white.
				Flags.UFO_Appeared = true;
			}),
			ScriptEvent.Do(delegate {
				RenderSettings.ShowFuzzer = false;
			}),
			ScreenFader.ScriptFadeIn(),
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/misc new sounds/incidental-suspense"),
			3.0,
			ScriptEvent.Do(delegate {
				CameraSystem.Follow(Player.Current.transform);
				ScreenFader.FadesToWhite = false;
			}),
			1.0
		);
	}
}
