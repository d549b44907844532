/*
 * Bouncer reactions on arrival: a click plays a line chosen by whether he has been hugged. A hug
 * plays his hug animation, then a closeup that closes itself when its animation ends, then sets
 * HuggedBouncer. Every Arrive is reported handled, even when its action matches nothing.
 */
using UnityEngine;

public class BehaviourBouncer : MonoBehaviour, IHandleEvents {
	AnimationManager manager;
	Transform closeup;

	void Start() {
		manager = GetComponent<AnimationManager>();
		closeup = transform.Find("Closeup");
	}

    void Update() {}

    public EventResponse HandleEvent(string type, string action) {
		if(type == "Arrive") {
			if(action == "Click") Talk();
			else if(action == "Hug") {
				Director.Enqueue(
					ScriptEvent.Do(() => manager.PlayCustom("Hug")),
					0.8f,
					ScriptEvent.Do(() => {
						closeup.GetComponent<AnimationController>().Play("Fisting", CloseupWindow.Close);
						CloseupWindow.Show(closeup);
					}),
					1f,
					ScriptEvent.Do(() => Flags.HuggedBouncer = true)
				);
			}
			return EventResponse.Handled;
		}

		return EventResponse.Unhandled;
	}

	void Talk() {
		Director.Enqueue(
			Dialogue2.ScriptPlay(Flags.HuggedBouncer ? "Like Dropsy" : "Busy", gameObject)
		);
	}
}
