/*
 * Shows the scooter as fixed or broken each frame from Flags.AttachedRascalTyre, and attaches the
 * tyre when Dropsy arrives with it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BehaviourRascalScooter : MonoBehaviour, IHandleEvents
{
	private AnimationManager manager;
	private AnimationController controller;
	private Walker walker;

	void Start()
	{
		manager = GetComponent<AnimationManager>();
		controller = GetComponentInChildren<AnimationController>();
		walker = GetComponent<Walker>();
	}

	void Update()
	{
		controller.Play(Flags.AttachedRascalTyre ? "Fixed" : "Broken");
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive") {
			if (action == "Rascal Tyre") {
				AttachTyre();
			} else {
				return EventResponse.Unhandled;
			}
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}
	private void AttachTyre()
	{
		// The tyre leaves the inventory at once, while the flag that frees the airport guard's
		// path is set in the callback of the Put Down animation.
		Inventory.Remove("Rascal Tyre");
		Director.Enqueue(
				Player.Dropsy.manager.ScriptedPlayCustom("Put Down", () => Flags.AttachedRascalTyre = true),
				ScriptEvent.Do(() => {
					Player.Dropsy.manager.PlayCustom("Dance");
					SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
					Dropsy.SoundDelighted();
				})
				);
	}
}
