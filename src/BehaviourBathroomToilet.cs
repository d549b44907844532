/*
 * Handles a click on the toilet by queueing a fade-out, fart and flush sounds, and a fade-in. It
 * then sets the static Used flag and checks an achievement.
 */
using UnityEngine;

public class BehaviourBathroomToilet : MonoBehaviour, IHandleEvents {
	public static bool Used;

	public EventResponse HandleEvent(string type, string action) {
		if (type != "Arrive") {
			return EventResponse.Unhandled;
		}
		if (action == "Click") {
			// Dropsy refuses when the toilet paper flag is set but the item is no longer in the
			// inventory.
			if (Flags.Get("Dropsy Has Toilet Paper") && !Inventory.Has("Toilet Paper")) {
				Player.Dropsy.EnqueueNo();
				return EventResponse.Handled;
			}

			Director.Enqueue(
				ScreenFader.ScriptFadeOut(),
				2.5,
				ScriptEvent.Do(() => Dropsy.SoundFart()),
				2,
				SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/finalsounds-toilet-flush"),
				3,
				ScriptEvent.Do(() => {
					Dropsy.SoundDelighted();
					Player.Dropsy.walker.SetDirection(Directions.DownRight);
				}),
				2,
				ScreenFader.ScriptFadeIn()
			);
			// This is set as soon as the cutscene is queued, before it has played.
			Used = true;
			Achievements.CheckARegularClown();
		} else {
			return EventResponse.Unhandled;
		}

		return EventResponse.Handled;
	}
}
