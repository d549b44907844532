/*
 * Makes a hospital door answer clicks: until the player has taken a job it opens and talks about
 * medicine costs, and after that the player just shrugs.
 */
using UnityEngine;

public class BehaviourHospitalDoor : MonoBehaviour, IHandleEvents
{
	Walker walker;
 	AnimationManager manager;
	AnimationController controller;

	void Start()
	{
		walker = gameObject.GetComponent<Walker>();
		manager = gameObject.GetComponent<AnimationManager>();
		controller = gameObject.GetComponentInChildren<AnimationController>();
	}

	void Update()
	{

	}

	public EventResponse HandleEvent (string type, string action)
	{
		if (type == "Arrive") {
			if (action == "Click") {
				Talk();
			} else return EventResponse.Unhandled;
			return EventResponse.Handled;
		} else {
			return EventResponse.Unhandled;
		}
	}

	void Talk()
	{
		// Once the job flag is set, the door no longer opens.
		if(Flags.DropsyHasTakenJob) {
			Director.Enqueue(
				2.0,
				Player.Dropsy.walker.ScriptTurnTo(Directions.Down),
				Player.Dropsy.manager.ScriptedPlayCustom("Shrug")
			);
		} else {
			// The door opens, speaks, plays its talk animation and closes, and only then does the
			// player turn away and sigh.
			Director.Enqueue(
				controller.PlayAnimationToEnd("Open"),
				ScriptEvent.Do(() => Dialogue2.Play("Medicine Costs Bub",gameObject)),
				controller.PlayAnimationToEnd("Talk"),
				controller.PlayAnimationToEnd("Close"),
				Player.Dropsy.walker.ScriptTurnTo(Directions.DownLeft),
				ScriptEvent.Do(() => {
					Player.Dropsy.manager.PlayCustom("Sad Sigh");
					Dropsy.SoundSad();
				})
			);
		}
	}
}
