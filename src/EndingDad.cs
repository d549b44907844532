/*
 * Ending dad who speaks a line on click and, on hug, plays a paired hug that sets the dad flag
 * once the player's hug animation ends.
 */
using System;
using UnityEngine;

public class EndingDad : MonoBehaviour, IHandleEvents
{
	AnimationManager manager;

	void Start()
	{
		manager = GetComponent<AnimationManager>();
	}

	public EventResponse HandleEvent (string type, string action)
	{
		if (type == "Arrive" && action == "Click") {
			Dialogue2.Play("Love Dropsy", gameObject);
		} else if (type == "Arrive" && action == "Hug") {
			Hug();
		} else return EventResponse.Unhandled;
		return EventResponse.Handled;
	}

	void Hug()
	{
		Director.Enqueue(
			Player.Dropsy.walker.ScriptTurnTo(Directions.Left),
			ScriptEvent.Do(() => {
				manager.PlayCustom("Hugged");
				Player.Dropsy.manager.PlayCustom("Hug Success Side");
			}).Until(Player.Dropsy.manager.NotPlayingCustom).Finally(() => {
				Flags.HuggedDad = true;
				manager.StopCustom();
			})
		);
	}
}
