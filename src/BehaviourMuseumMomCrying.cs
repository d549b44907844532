/*
 * Handles the crying mom. Giving her the Dreamcatcher plays the handover and three lines of
 * dialogue, then both characters walk off while the screen fades and the scene changes to Desert
 * Hippies with the flag set. If the flag is already set on wake, the object is deactivated.
 */
using UnityEngine;

[RequireComponent(typeof(AnimationManager))]
public class BehaviourMuseumMomCrying : MonoBehaviour, IHandleEvents {
	AnimationManager aniManager;
	Walker walker;
	/// <summary>
	/// Both walkers head to this one point during the exit.
	/// </summary>
	Vector3 exitPoint = new Vector3(256f, -200f, 0f);
	float waitTimer;

	void Awake() {
		aniManager = GetComponent<AnimationManager>();
		walker = GetComponent<Walker>();

		if (Flags.MuseumMomHasDreamcatcher) {
			gameObject.SetActive(false);
		}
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
			ScriptEvent.Do(Player.Dropsy.GiveItem, "Dreamcatcher").Until(Player.Dropsy.manager.NotPlayingCustom),
			0.1f,
			aniManager.ScriptedPlayCustom("Get Dreamcatcher", () => {
				// This callback swaps her idle, talking and walking animations to the dreamcatcher
				// versions for the steps that follow.
				aniManager.IdleAnimation = "Get Dreamcatcher";
				aniManager.TalkingAnimation = "Dreamcatcher Talk";
				aniManager.WalkingAnimation = "Walk Dreamcatcher";
			}),
			Dialogue2.ScriptPlay("Dreamcatcher?", gameObject),
			Dialogue2.ScriptPlay("Dreamcatcher Is Kids", gameObject),
			Dialogue2.ScriptPlay("Let's Go!", gameObject),
			1f,
			ScriptEvent.Do(() => {
				Player.Dropsy.walker.WalkTo(exitPoint, Directions.None);
				walker.WalkTo(exitPoint, Directions.None);
			}),
			2f,
			ScreenFader.ScriptFadeOut(),
			2f,
			ScriptEvent.Do(() => {
				// The flag is set just before the scene change, two seconds after the fade-out is
				// queued, so the Awake check hides her from then on.
				Flags.MuseumMomHasDreamcatcher = true;
				SceneBridge.ChangeToScene("Desert Hippies");
			}),
			ScreenFader.ScriptFadeIn()
		);
	}
}
