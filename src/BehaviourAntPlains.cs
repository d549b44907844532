/*
 * Runs the ant on the plains. On scene start it decides whether the ant is shown. When the player
 * arrives, it picks a dialogue or a hug scene depending on whether Dropsy has taken the job.
 */
using UnityEngine;

public class BehaviourAntPlains : MonoBehaviour, IHandleEvents
{
	private AnimationManager manager;
	private Walker walker;
	private bool takejob;

	void Start()
	{
		manager = GetComponentInChildren<AnimationManager>();
		walker  = GetComponent<Walker>();
		// This flag is read only once, so Click and Hug ignore any later change to it until the
		// object starts again.
		takejob = Flags.DropsyHasTakenJob;
		if (Flags.PoliceChase)
		{
			gameObject.SetActive(false);
		}
		else if (takejob)
		{
			// After the job, the ant shows only at times other than Day and Dusk. Otherwise, the
			// active state set by the scene is kept.
			gameObject.SetActive(Clock.CurrentTime != TimeOfDay.Day && Clock.CurrentTime != TimeOfDay.Dusk);
		}
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive") {
			if (action == "Click") Click();
			else if (action == "Hug") Hug();
			else {
				return EventResponse.Unhandled;
			}
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	private void Click()
	{
		if (takejob)
		{
			Director.Enqueue(
				Dialogue2.ScriptPlay("Like Clown", gameObject)
			);
		} else {
			Director.Enqueue(
				Dialogue2.ScriptPlay("Talk About Snacks", gameObject)
			);
		}
	}

	private void Hug()
	{
		if (takejob)
		{
			Director.Enqueue(
				ScriptEvent.Do(() => {
					Player.Dropsy.manager.PlayCustom("Hug Success Side");
					manager.PlayCustom("Hug");
				}),
				2.5
			);
		} else {
			Director.Enqueue(
				Dialogue2.ScriptPlay("Clowns Are Bad", gameObject),
				Player.Dropsy.walker.ScriptTurnTo(Directions.Down),
				0.1,
				Player.Dropsy.manager.ScriptedPlayCustom("Shrug")
			);
		}
	}
}
