/*
 * Reacts to clicks and hugs on Fork Parker, with the duet flag deciding each case. Before the duet
 * he only answers Go Away. After it he thanks Dropsy, and a hug walks Dropsy up-left beside him
 * and plays both hug animations.
 */
using UnityEngine;

public class BehaviourForkParker : MonoBehaviour, IHandleEvents {
	AnimationController animController;
	Walker walker;
	AnimationManager manager;

	bool IsSinging { get {
		return Flags.PerformedDuet;
	} }

	void Start() {
		walker = gameObject.GetComponent<Walker>();
		manager = gameObject.GetComponent<AnimationManager>();

		if (Flags.PerformedDuet) {
			manager.IdleAnimation = "Idle Drinking";
			manager.TalkingAnimation = "Talk Happy";
		}

		// IsSinging reads the same duet flag, so after the duet the Idle Drinking set just above
		// is always replaced by Singing.
		if (IsSinging) {
			manager.IdleAnimation = "Singing";
		}
	}

	public EventResponse HandleEvent(string type, string action) {
		if (type != @"Arrive") return EventResponse.Unhandled;

		if (action == @"Click") {
			Talk();
			return EventResponse.Handled;
		}

		if (action == @"Hug") {
			Hug();
			return EventResponse.Handled;
		}

		return EventResponse.Unhandled;
	}

	private void Talk() {
		Director.Enqueue(new object[]{
			Dialogue2.ScriptPlay(Flags.PerformedDuet ? "Thanks Dropsy" : "Go Away", gameObject)
		});
	}

	private void Hug() {
		if (Flags.PerformedDuet) {
			Director.Enqueue(
				Player.Dropsy.walker.ScriptWalkTo(
					Player.Dropsy.transform.position.x - 10f,
					Player.Dropsy.transform.position.y + 6f,
					Directions.UpLeft
				),
				ScriptEvent.Do(() => {
					Player.Dropsy.manager.PlayCustom("Hug Success Side");
					manager.PlayCustom(@"Hugged Cutscene");
					// This is set inside the queued step, so it becomes true only once Dropsy has
					// reached the hug spot.
					Flags.HuggedForkParker = true;
				})
			);
		} else {
			Director.Enqueue(new object[]{
				Dialogue2.ScriptPlay("Go Away", gameObject)
			});
		}
	}
}
