/*
 * Plays a locked-door sound and a half-second pause when Dropsy arrives and clicks, and makes him
 * shrug; other actions are unhandled.
 */
using UnityEngine;

public class BehaviourLockedDoor : MonoBehaviour, IHandleEvents {
	AnimationManager manager;
	Walker walker;

	// Use this for initialization
	void Start () {
		manager = GetComponentInChildren<AnimationManager>();
		walker = GetComponentInChildren<Walker>();
	}
	
	public EventResponse HandleEvent(string type, string action){
		if (type != @"Arrive") return EventResponse.Unhandled;

		if (action == @"Click") {
			Director.Enqueue(
					SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/skyscraper sounds/door-locked"),
					0.5
				);
			// This is called right after the sound sequence is queued.
			Player.Dropsy.EnqueueShrug();
		} else return EventResponse.Unhandled;

		return EventResponse.Handled;
	}
}
