/*
 * Plays the bassist's reactions when Dropsy arrives after a click or an item use, picking a
 * dialogue, hug or trade scene from the global Flags and queuing it on Director so the steps play
 * in order. Handing over the business card reuses BehaviourDrummer.BandGetsGig, so either band
 * member can start the gig scene. Signing the tape swaps the inventory item and sets the signature
 * flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BehaviourBassist : MonoBehaviour, IHandleEvents {
	private Walker walker;
	private AnimationManager manager;

	void Start() {
		walker = gameObject.GetComponent<Walker>();
		manager = gameObject.GetComponent<AnimationManager>();
	}

	public EventResponse HandleEvent(string type, string action) {
		switch (type) {
			case "Arrive":

				// Branches are tried top to bottom and the first match wins. A click goes to the
				// drummer hint only after the engine was checked and before the drummer was talked
				// to; in every other case a click goes to Talk.
				if (action == "Click" && Flags.DropsyCheckedEngine && !Flags.DropsyTalkedToDrummer) {
					SeeDrummer();
				}
				else

				if (action == "Click" && (!Flags.DropsyCheckedEngine || Flags.DropsyTalkedToDrummer)) {
					Talk();
				}
				else

				if (action == "Business Card" && !Flags.BandHasJob) {
					BehaviourDrummer.BandGetsGig(gameObject);
				}
				else

				if (action == "Signature Tape") {
					SignTape();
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

	private void Talk() {
		Director.Enqueue(
			ScriptEvent.Do(() => {
				Dialogue2.Find(Flags.BandHasJob ? "Rock On" : "Help Get Job", gameObject).Play();
			})
		);
	}

	private void Hug() {
		if (Flags.BandHasJob) {
			Director.Enqueue(
				ScriptEvent.Do(() => {
					Player.Dropsy.manager.PlayCustom("Hug Success Side", () => {
						Flags.HuggedBassist = true;
					});
					manager.PlayCustom("Hug");
				})
            );
		} else {
			Director.Enqueue(
				ScriptEvent.Do(() => {
					Player.Dropsy.manager.PlayCustom("Hug Stumble");
					manager.PlayCustom("Hug Refuse");
				})
			);
		}
	}

	private void SeeDrummer() {
		Director.Enqueue(
				Dialogue2.ScriptPlay("See Drummer", gameObject));
	}

	private void SignTape() {
		Director.Enqueue(
			Dialogue2.ScriptPlay("Signature?", gameObject),
			Dialogue2.ScriptPlay("Okay Signature", gameObject),
			manager.ScriptedPlayCustom("Sign Tape"),
			ScriptEvent.Do(() => {
				// The inventory swap runs only after both dialogues and the signing animation
				// ahead of it in the queue have finished.
				Inventory.Remove("Signature Tape");
				Inventory.Add("Signature Tape Signed", true);

				SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
				Flags.DropsyHasBassistSignature = true;
			})
		);
	}
}
