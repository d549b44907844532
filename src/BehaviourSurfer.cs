/*
 * Handles the surfer. Clicks rotate through the assigned chat dialogues. A hug walks Dropsy
 * up-left beside him, then both hug animations play and the surfer's hugged flag is set.
 */
using UnityEngine;

public class BehaviourSurfer : MonoBehaviour, IHandleEvents {
	AnimationController animController;
	Walker walker;
	AnimationManager manager;
	public Dialogue2[] ChatDialogues;
	int talkCounter;

	void Start() {
		walker = gameObject.GetComponent<Walker>();
		manager = gameObject.GetComponent<AnimationManager>();
	}

	public EventResponse HandleEvent(string type, string action) {
		if (type != @"Arrive") return EventResponse.Unhandled;

		if (action == @"Click") {
			Talk();
		} else if (action == @"Hug") {
			Hug();
		} else return EventResponse.Unhandled;

		return EventResponse.Handled;
	}

	private void Talk() {
		// With one dialogue, 0 >= 0 always resets the counter, so index 0 plays every time; with
		// more, the first click starts at index 1.
		talkCounter = (talkCounter >= (ChatDialogues.Length - 1)) ? 0 : talkCounter + 1;
		Director.Enqueue(
			ChatDialogues[talkCounter].ScriptPlay()
		);
	}
	private void Hug() {
		Director.Enqueue(
			Player.Dropsy.walker.ScriptWalkTo(
					Player.Dropsy.transform.position.x - 12f,
					Player.Dropsy.transform.position.y + 11f,
					Directions.UpLeft
			),
			ScriptEvent.Do(() => {
				// This runs only after the walk step finishes, so the flag is set once the hug
				// actually plays.
				Player.Dropsy.manager.PlayCustom("Hug Success Side");
				manager.PlayCustom(@"Hugged");
				Flags.HuggedSurferHunk = true;
			})
		);
	}
}
