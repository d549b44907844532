/*
 * Toggles the tollbooth arm when Mousy is used on it, and keeps the exit clickable disabled while
 * Flags.TollboothOpen is false.
 */
using System;
using UnityEngine;

public class BehaviourTollbooth : MonoBehaviour, IHandleEvents
{
	private AnimationController tollbootharm;
	public Clickable exit;

	private void Awake()
	{
		// Until the booth has been opened once, each Awake resets it to closed.
		if (!Flags.DropsyHasOpenedTollbooth) {
			Flags.TollboothOpen = false;
		}
	}

	void Start()
	{
		tollbootharm = GameObject.Find("Tollbooth Arm").GetComponentInChildren<AnimationController>();
		tollbootharm.Play(Flags.TollboothOpen ? "Open" : "Close");
		// Jumping to the last frame shows the arm at rest without replaying the animation on load.
		tollbootharm.SkipToLastFrame();
	}

	private void Update()
	{
		exit.Disabled = !Flags.TollboothOpen;
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive") {
			if (action == "Mousy" && !Flags.TollboothOpen) {
				Director.Enqueue(ScriptEvent.Do(() =>
							{
							tollbootharm.Play("Open");
							})
						.Until(tollbootharm.IsRepeating));
				// The dance and discovery sound play only the first time; both flags are set
				// immediately, before the queued arm animation finishes.
				if (!Flags.DropsyHasOpenedTollbooth) {
					Director.Enqueue(ScriptEvent.Do(() =>
								{
								SoundPlayer.Play("Audio/Sounds/UISounds/incidental-discovery");
								Dropsy.SoundDelighted();
								Player.Dropsy.manager.PlayCustom("Dance");
								})
							);
					Flags.DropsyHasOpenedTollbooth = true;
				}
				Flags.TollboothOpen = true;
				return EventResponse.Handled;
			} else if (action == "Mousy" && Flags.TollboothOpen) {
				Director.Enqueue(ScriptEvent.Do(() =>
							{
							tollbootharm.Play("Close");
							})
						.Until(tollbootharm.IsRepeating));
				Flags.TollboothOpen = false;
				return EventResponse.Handled;
			}
		}
		return EventResponse.Unhandled;
	}
}
