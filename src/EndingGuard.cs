/*
 * Ending guard who speaks on click and, on hug, plays a paired hug that sets no flag.
 */
using UnityEngine;

public class EndingGuard : MonoBehaviour, IHandleEvents
{
	AnimationManager manager;

	void Start()
	{
		manager = GetComponent<AnimationManager>();
	}

	public EventResponse HandleEvent (string type, string action)
	{
		if (type == "Arrive" && action == "Click") {
			Dialogue2.Play("King Dropsy", gameObject);
		} else if (type == "Arrive" && action == "Hug") {
			Hug();
		} else return EventResponse.Unhandled;
		return EventResponse.Handled;
	}

	void Hug()
	{
		Director.Enqueue(
			ScriptEvent.Do(() => {
				manager.PlayCustom("Hug");
				Player.Dropsy.manager.PlayCustom("Hug Success Side");
			}).Until(Player.Dropsy.manager.NotPlayingCustom).Finally(() => {
				manager.StopCustom();
			})
		);
	}

}
