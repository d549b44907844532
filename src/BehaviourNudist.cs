/*
 * Handles the nudist. Clicks cycle through the assigned chat dialogues. A hug walks Dropsy up-left
 * next to him, then both hug animations play and the hugged flag is set.
 */
using UnityEngine;

public class BehaviourNudist : MonoBehaviour, IHandleEvents {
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
		// The counter advances before playing and wraps to 0 after the last index, so with three
		// dialogues the clicks play 1, 2, 0, 1; an empty array leaves index 0 out of range.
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
				Player.Dropsy.manager.PlayCustom("Hug Success Side");
				manager.PlayCustom(@"Hugged");
				Flags.HuggedNudist = true;
			})
		);
	}
}
