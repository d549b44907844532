/*
 * Club door click: at night or dawn, unless the bouncer has been hugged, Dropsy walks to a fixed
 * spot facing left, a voice sound plays and the bouncer says "No Entry". At other times Dropsy
 * walks there facing down and shrugs. Clicks are reported handled even when nothing is queued.
 */
using UnityEngine;

public class BehaviourClubDoor : MonoBehaviour, IHandleEvents {
	AnimationManager anim;

	void Start() {
		anim = GetComponent<AnimationManager>();
	}

    public EventResponse HandleEvent(string type, string action) {
		var dropsy = Player.Dropsy;
		if(type == "Arrive" && action == "Click") {
			if(Clock.CurrentTime == TimeOfDay.Night || Clock.CurrentTime == TimeOfDay.Dawn) {
				if(!Flags.HuggedBouncer)
					Director.Enqueue(
						ScriptEvent.Do(() => {
							dropsy.walker.WalkTo(120, -40, Directions.Left);
							SoundPlayer.Play("Audio/Sounds/Characters/People Speech/man-6");
						}),
						0.1,
						Dialogue2.ScriptPlay("No Entry", GameObject.Find("Bouncer"))
					);
			}
			else {
				Director.Enqueue(
					ScriptEvent.Do(() => {
						dropsy.walker.WalkTo(120, -40, Directions.Down);
						Player.FireEvent("Shrug");
					})
				);
			}

			return EventResponse.Handled;
		}

		return EventResponse.Unhandled;
	}
}
