/*
 * Sandwich pickup at the church: a click adds it to the inventory and destroys it only while the
 * preacher is distracted; otherwise the preacher tells Dropsy to go away. Start needs an object
 * named "Church Preacher" with a BehaviourPreacher, and removes the sandwich if it was already
 * collected.
 */
using UnityEngine;

public class BehaviourChurchSandwich : MonoBehaviour, IHandleEvents {
	BehaviourPreacher preacher;

	void Start() {
		preacher = GameObject.Find("Church Preacher").GetComponent<BehaviourPreacher>();

		if(Flags.CollectedSandwich) Destroy(gameObject);
	}

    public EventResponse HandleEvent(string type, string action) {
		if(type == "Arrive" && action == "Click") {
			if(preacher.IsDistracted) CollectSandwich();
			else GetTold();

			return EventResponse.Handled;
		}

		return EventResponse.Unhandled;
	}

	void CollectSandwich() {
		Inventory.Add("Sandwich", true, transform);
		Flags.CollectedSandwich = true;
		Destroy(this.gameObject);
		SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
	}

	void GetTold() {
		if(preacher.IsDistracted) return;

		preacher.TellDropsyToGoAway();
	}
}
