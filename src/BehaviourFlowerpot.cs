/*
 * Flowerpot on a ledge: grabbing it from the ledge sets FlowerpotHasFallen and plays a bee-sting
 * closeup, after which the pot falls and Dropsy is scared. Grabbing it from the ground adds it to
 * the inventory and sets FlowerpotHasBeenTaken. Awake shows the state that matches those flags.
 */
using UnityEngine;

public class BehaviourFlowerpot : MonoBehaviour, IHandleEvents {
	AnimationController controller;

	void Awake() {
		controller = GetComponent<AnimationController>();

		if(Flags.FlowerpotHasBeenTaken) controller.Play("Taken");
		else if(Flags.FlowerpotHasFallen) controller.Play("Fall");
		else controller.Play("Idle");

		// Jumping to the end makes a pot restored on scene load appear already fallen or taken,
		// without replaying the animation.
		controller.SkipToLastFrame();
	}

    public EventResponse HandleEvent(string type, string action) {
		if(type == "Ledge Grab") {
			GrabFromLedge();
			return EventResponse.Handled;
		}
		if(type == "Ground Grab") {
			GrabFromGround();
			return EventResponse.Handled;
		}

		return EventResponse.Unhandled;
	}

	void GrabFromLedge() {
		// The flag is set at once, before the queued closeup plays, rather than when the pot
		// lands.
		Flags.FlowerpotHasFallen = true;
		var beesting = GameObject.Find("Bee Closeup");
		var stingcon = beesting.GetComponent<AnimationController>();
		

		Director.Enqueue(
			ScriptEvent.Do(() => {
				stingcon.Play("Sting");
				stingcon.Restart();
				CloseupWindow.Show(beesting.transform);
				SoundPlayer.Play("Audio/Sounds/new sounds/misc new sounds/beestingcloseup");
			}).Until(stingcon.HasFinished).Finally(() => {
				CloseupWindow.Close();
				SoundPlayer.Play("Audio/Sounds/new sounds/misc new sounds/flower-pot-fall-break");
				controller.Play("Fall");

				Player.Dropsy.EnqueueScared();
			})
		);
	}

	void GrabFromGround() {
		Inventory.Add("Flower with Soil", true, null);
		SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");

		Flags.FlowerpotHasBeenTaken = true;
		controller.Play("Taken");
	}
}
