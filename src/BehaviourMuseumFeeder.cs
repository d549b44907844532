/*
 * Runs the crab food dispenser. Once the crab has escaped, every action is refused. A click gives
 * Crab Food unless Dropsy already holds some. Crab Food is carried to the feeding spot, handed
 * over and removed. Snack Cakes play their own animation, then destroy the crab and set the escape
 * flag.
 */
using UnityEngine;

public class BehaviourMuseumFeeder : MonoBehaviour, IHandleEvents {
	AnimationController animationController;
	public Transform feedingSpot;
	public GameObject crab;

	void Awake() {
		animationController = GetComponentInChildren<AnimationController>();
		// The feeding spot's sprite is hidden, so the marker only serves as a walk target.
		feedingSpot.GetComponent<SpriteRenderer>().enabled = false;
	}

	void Update () {
	}

	public EventResponse HandleEvent(string type, string action) {
		if (type != @"Arrive") return EventResponse.Unhandled;

		if (Flags.MutantCrabHasEscapedTank) {
			DropsySaysNo();
			return EventResponse.Handled;
		}

		if (action == @"Click") {
			// This keeps Dropsy to one Crab Food at a time.
			if (Inventory.Has("Crab Food")) {
				DropsySaysNo();
			} else {
				DispenseCrabFood();
			}

			return EventResponse.Handled;
		}

		if (action == "Crab Food") {
			DropsyInsertsCrabFood();
			return EventResponse.Handled;
		}

		if (action == "Snack Cakes") {
			DropsyInsertsSnackCakes();
			return EventResponse.Handled;
		}

		return EventResponse.Unhandled;
	}

	private void DropsySaysNo() {
		Player.Dropsy.EnqueueNo();
	}

	private void DispenseCrabFood() {
		Director.Enqueue(
			ScriptEvent.Do(() => {
				Inventory.Add("Crab Food");
				SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
			})
		);
	}

	private void DropsyInsertsCrabFood() {
		Director.Enqueue(
			Player.Dropsy.walker.ScriptWalkTo(feedingSpot, Directions.UpRight),
			Player.Dropsy.ScriptGiveItem("Crab Food"),
			ScriptEvent.Do(() => Inventory.Remove("Crab Food")),
			animationController.ScriptPlay("Deploy Crab Food")
		);
	}

	private void DropsyInsertsSnackCakes() {
		Director.Enqueue(
			Player.Dropsy.walker.ScriptWalkTo(feedingSpot, Directions.UpRight),
			Player.Dropsy.ScriptGiveItem("Snack Cakes"),
			animationController.ScriptPlay("Deploy Snack Cakes"),
			1f,
			ScriptEvent.Do(() => {
				// This runs one second after the snack cake animation step; once the flag is set,
				// HandleEvent refuses every later action.
				Destroy(crab);
				Flags.MutantCrabHasEscapedTank = true;
			})
		);
	}
}
