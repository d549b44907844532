/*
 * Crystals held by the foreman, reacting to a Click event rather than Arrive. Once the brothers
 * are reunited, the crystals go into the inventory, the object is destroyed and the foreman thanks
 * Dropsy. Before that the foreman refuses and Dropsy shrugs. Both paths close the closeup first,
 * and Start removes the crystals once they are collected.
 */
using UnityEngine;

public class BehaviourForemanCrystals : MonoBehaviour, IHandleEvents {
	AnimationManager manager;
	Walker walker;

	void Start() {
		walker = gameObject.GetComponent<Walker>();
		manager = gameObject.GetComponent<AnimationManager>();

		if(Flags.DropsyHasCrystals) Destroy(gameObject);
	}

    public EventResponse HandleEvent(string type, string action) {
		if(type == "Click") {
			if(Flags.BrothersReunited) {
				CollectCrystals();
			}
			else {
				GetTold();
			}

			return EventResponse.Handled;
		}

		return EventResponse.Unhandled;
	}

	void CollectCrystals() {
		CloseupWindow.Close();
		Inventory.Add("Crystals", true, null);
		Flags.DropsyHasCrystals = true;
		Destroy(this.gameObject);
		SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");

		Director.Enqueue(
			Dialogue2.ScriptPlay("Like Dropsy", GameObject.Find("Red Clay Foreman"))
		);
	}

	void GetTold() {
		CloseupWindow.Close();

		Director.Enqueue(
			Dialogue2.ScriptPlay("No Thank You", GameObject.Find("Red Clay Foreman")),
			Player.Dropsy.walker.ScriptTurnTo(Directions.Down, () => Player.Dropsy.manager.PlayCustom("Shrug"))
		);
	}
}
