/*
 * Answers a hug on the working mom by playing both hug animations at once and setting the hugged
 * flag; Dropsy is not walked to a spot first.
 */
using UnityEngine;

[RequireComponent(typeof(AnimationManager))]
public class BehaviourMuseumMomWorking : MonoBehaviour, IHandleEvents {
	AnimationManager aniManager;

	void Awake() {
		aniManager = GetComponent<AnimationManager>();
	}

	public EventResponse HandleEvent(string type, string action) {
		if (type != @"Arrive") return EventResponse.Unhandled;

		if (action == @"Hug") {
			Hug();
			return EventResponse.Handled;
		}

		return EventResponse.Unhandled;
	}
	
	private void Hug() {
		Director.Enqueue(
			ScriptEvent.Do(() => {
				Player.Dropsy.manager.PlayCustom("Hug Success Side");
				aniManager.PlayCustom(@"Hugged");
				Flags.HuggedMuseumMom = true;
			})
		);
	}
}
