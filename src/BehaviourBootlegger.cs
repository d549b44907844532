/*
 * Handles Dropsy's clicks, hugs and pearl-necklace trade with the bootlegger, queuing each scene
 * on Director. The trade sets PatronizedBootlegger, which switches his idle animation, his talk
 * line and whether a hug succeeds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BehaviourBootlegger : MonoBehaviour, IHandleEvents {
	private Walker walker;
	private AnimationManager manager;

	public Sprite GiveNecklace;

	void Start() {
		walker = gameObject.GetComponent<Walker>();
		manager = gameObject.GetComponent<AnimationManager>();
	}

	void Update() {
		// This is checked every frame, so the happy idle takes over as soon as the trade sets the
		// flag.
		if (Flags.PatronizedBootlegger) {
			manager.IdleAnimation = "Idle Happy";
		}
	}

	public EventResponse HandleEvent(string type, string action) {
		switch (type) {
			case "Arrive":

				if (action == "Pearl Necklace") {
					Patron();
                }
                else

                if (action == "Click") {
					Talk();
				}
				else

				if (action == "Hug") {
					Hug();
				}
				else

				{
					return EventResponse.Unhandled;
				}

				return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	private void Patron() {
		Director.Enqueue(
			Dialogue2.ScriptPlay("Make Trade", gameObject),
			1f,
				ScriptEvent.Do((string item) => {
					Player.Dropsy.GiveItem(item);
                }, "Pearl Necklace")
					.Until(Player.Dropsy.manager.NotPlayingCustom),
			.5f,
				ScriptEvent.Do(() => {
					Inventory.Remove("Pearl Necklace");
					Inventory.Add("Retro Game 1", true);
					SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");

					Flags.PatronizedBootlegger = true;
				})
		);
	}

	private void Talk() {
		Director.Enqueue(
			Dialogue2.ScriptPlay(Flags.PatronizedBootlegger ? "Dropsy Cool" : "Buy Bootlegs", gameObject)
		);
	}

	private void Hug() {
		if(Flags.PatronizedBootlegger) {
			Director.Enqueue(
				ScriptEvent.Do(() => {
					// The hugged flag is set only when Dropsy's hug animation completes.
					Player.Dropsy.manager.PlayCustom("Hug Success Side", () => {
						Flags.HuggedBootlegger = true;
					});
					manager.PlayCustom("Hug");
				})
			);
		} else {
			// Before the trade, a hug just replays the sales pitch.
			Director.Enqueue(
				Dialogue2.ScriptPlay("Buy Bootlegs", gameObject)
			);
		}
	}
}
