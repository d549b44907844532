/*
 * Each frame, the karaoke girl's animations follow the duet flag. Clicks and hugs are handled only
 * after the duet; before it, both are returned unhandled.
 */
using UnityEngine;

public class BehaviourKaraokeGirl : MonoBehaviour, IHandleEvents {
	Walker walker;
	AnimationManager manager;

	void Start () {
		walker = gameObject.GetComponent<Walker>();
		manager = gameObject.GetComponent<AnimationManager>();
	}

	void Update () {
		if (Flags.PerformedDuet) {
			manager.IdleAnimation = "Sing Happy";
			manager.TalkingAnimation = "Talk Happy";
		} else {
			// The talking animation is left alone here, so before the duet it keeps whatever it
			// already had.
			manager.IdleAnimation = "Sing Sad";
		}
	}

	public EventResponse HandleEvent(string type, string action) {
		if (type != @"Arrive") return EventResponse.Unhandled;

		if (action == @"Click" && Flags.PerformedDuet) {
			Talk();
		} else if (action == @"Hug" && Flags.PerformedDuet) {
			Hug();
		} else return EventResponse.Unhandled;

		return EventResponse.Handled;
	}

	private void Talk() {
		Director.Enqueue(new object[]{
			Dialogue2.ScriptPlay(Flags.PerformedDuet ? "Dropsy Cool" : "Buy Bootlegs", gameObject)
		});
	}
 
	private void Hug() {
		Director.Enqueue(
			Player.Dropsy.walker.ScriptWalkTo(-26f, -25f, Directions.Left),
			ScriptEvent.Do(() => {
				Player.Dropsy.manager.PlayCustom("Hug Success Side");
				manager.PlayCustom(@"Hugged");
				Flags.HuggedKaraokeGirl = true;
			})
		);
	}
}
