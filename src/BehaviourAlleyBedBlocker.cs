/*
 * Removes this blocker once the homeless lady has eaten. Until then, arriving at it turns Dropsy
 * toward her, plays her "No Dropsy" line and has Dropsy give a sad sigh. Every event first stops
 * her custom animation, and nothing is done if she isn't in the scene.
 */
using UnityEngine;

public class BehaviourAlleyBedBlocker : MonoBehaviour, IHandleEvents {
	Walker walker;
	AnimationManager manager;

	GameObject homelesslady;
	
	void Start() {
		walker = gameObject.GetComponent<Walker>();
		manager = gameObject.GetComponent<AnimationManager>();
		homelesslady = GameObject.Find("Homeless Lady");
	}

    void Update() {
		if(Flags.HomelessLadyHasEaten) gameObject.SetActive(false);
	}

    public EventResponse HandleEvent(string type, string action) {
		if(homelesslady == null) return EventResponse.Unhandled;

		var manager = homelesslady.GetComponent<AnimationManager>();
		manager.StopCustom();

		if(type == "Arrive") {
			Director.Enqueue(
				Player.Dropsy.walker.ScriptTurnTo(Directions.DownLeft, null),
				Dialogue2.ScriptPlay("No Dropsy", homelesslady),
				ScriptEvent.Do(() => Dropsy.SoundSad()),
				Player.Dropsy.manager.ScriptedPlayCustom("Sad Sigh")
			);
			
			return EventResponse.Handled;
		}

		return EventResponse.Unhandled;
	}
}
