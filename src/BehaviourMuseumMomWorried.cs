/*
 * Each frame the worried mom faces Dropsy. While the Director does not block control and she is
 * stopped, she paces between two spots with a four-second pause at each. Giving her the
 * Dreamcatcher walks her to Dropsy and plays the handover and a line; then both leave and the
 * scene changes to Desert Hippies. She is deactivated on wake once the flag is set.
 */
using UnityEngine;

[RequireComponent(typeof(AnimationManager))]
public class BehaviourMuseumMomWorried : MonoBehaviour, IHandleEvents {
	AnimationManager aniManager;
	Walker walker;
	Vector3 leftWander = new Vector3(-88f, -64f, 0f);
	Vector3 rightWander = new Vector3(80f, -72f, 0f);
	Vector3 exitPoint = new Vector3(256f, -200f, 0f);
	float waitTimer;

	void Awake() {
		aniManager = GetComponent<AnimationManager>();
		walker = GetComponent<Walker>();

		if (Flags.MuseumMomHasDreamcatcher) {
			gameObject.SetActive(false);
		}
	}

	void Update() {
		// Neither branch runs when the x positions are equal, so she keeps her last facing.
		if (Player.Dropsy.transform.position.x < transform.position.x) {
			aniManager.FaceLeft();
		}
		if (Player.Dropsy.transform.position.x > transform.position.x) {
			aniManager.FaceRight();
		}

		if (!Director.BlockControl && walker.IsStopped()) {
			UpdateWander();
		}
	}

	void UpdateWander() {
		// The timer only counts down while she is stopped. When it runs out, her side of x = 0
		// picks the opposite spot; for example, at x = -88 she heads right to (80, -72).
		if (waitTimer > 0f) {
			waitTimer -= Time.deltaTime;
		} else if (transform.position.x < 0f) {
			WalkToRightSpot();
		} else {
			WalkToLeftSpot();
		}
	}

	void WalkToLeftSpot() {
		walker.WalkTo(leftWander, Directions.Left, () => {
			// The pause is set in the arrival callback, so it starts once she reaches the spot.
			waitTimer = 4f;
		});
	}

	void WalkToRightSpot() {
		walker.WalkTo(rightWander, Directions.Right, () => {
			waitTimer = 4f;
		});
	}

	public EventResponse HandleEvent(string type, string action) {
		if (type != "Arrive") {
			return EventResponse.Unhandled;
		}

		if (action == "Dreamcatcher" && !Flags.MuseumMomHasDreamcatcher)
			GiveDreamcatcher();
		else return EventResponse.Unhandled;

		return EventResponse.Handled;
	}

	private void GiveDreamcatcher() {
		Director.Enqueue(
			walker.ScriptWalkTo(Player.Dropsy.walker.Destination + new Vector2(-41f, 12f), Directions.Right),
			ScriptEvent.Do(Player.Dropsy.GiveItem, "Dreamcatcher").Until(Player.Dropsy.manager.NotPlayingCustom),
			0.1f,
			aniManager.ScriptedPlayCustom("Get Dreamcatcher", () => {
				aniManager.IdleAnimation = "Get Dreamcatcher";
				aniManager.TalkingAnimation = "Talk Dreamcatcher";
				aniManager.WalkingAnimation = "Walk Dreamcatcher";
			}),
			Dialogue2.ScriptPlay("Dreamcatcher Is Kids", gameObject),
			3f,
			ScriptEvent.Do(() => {
				Player.Dropsy.walker.WalkTo(exitPoint, Directions.None);
				walker.WalkTo(exitPoint, Directions.None);
			}),
			2f,
			ScreenFader.ScriptFadeOut(),
			2f,
			ScriptEvent.Do(() => {
				Flags.MuseumMomHasDreamcatcher = true;
				SceneBridge.ChangeToScene("Desert Hippies");
			}),
			ScreenFader.ScriptFadeIn()
		);
	}
}
