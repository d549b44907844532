/*
 * Shows a mirror closeup when Dropsy arrives and clicks. The counter loop picks a different
 * animation for each of the first three clicks: two goofy ones and a spooky one that scares
 * Dropsy. Later clicks only make Dropsy refuse.
 */
using UnityEngine;

public class BehaviourBathroomMirror : MonoBehaviour, IHandleEvents {
	Transform closeup;
	AnimationController controller;
	int loop;

	void Awake() {
		closeup = GameObject.Find("Mirror Closeup").transform;
		controller = closeup.GetComponent<AnimationController>();
	}

	public EventResponse HandleEvent(string type, string action) {
		if (type != "Arrive") {
			return EventResponse.Unhandled;
		}
		if (action == "Click") {
			ShowMirror();
		} else {
			return EventResponse.Unhandled;
		}

		return EventResponse.Handled;
	}

	private void ShowMirror() {
		// Only the first three visits open the window; from the fourth on, loop is 3 or more and
		// only the refusal runs.
		if (loop < 3) {
			CloseupWindow.Show(closeup);
		}
		if (loop == 0) {
			controller.Play("Goofy1", () => {
				CloseupWindow.Close();
			}, 1, () => {
				Dropsy.SoundAmused();
			});
		} else if (loop == 1) {
			controller.Play("Goofy2", () => {
				CloseupWindow.Close();
			}, 1, () => {
				Dropsy.SoundDelighted();
			});
		} else if (loop == 2) {
			controller.Play("Spooky", () => {
				Player.Dropsy.EnqueueScared();
				CloseupWindow.Close();
			}, 1, () => {
				SoundPlayer.Play("Audio/Sounds/new sounds/misc new sounds/jumpscare");
			});
		} else {
			Player.Dropsy.EnqueueNo();
		}
		// This runs on every click, including refusals, so loop keeps growing past 3 and is never
		// reset while the component lives.
		loop++;
	}
}
