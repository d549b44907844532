/*
 * Handles Dropsy's clicks, hugs and business card with the drummer, queuing dialogue and cutscenes
 * on Director. The card starts the static BandGetsGig scene, which the bassist shares and which
 * sets BandHasJob. Once the band has the job, a click runs FixBoat, which sets DrummerFixedEngine,
 * the flag that lets the boat start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BehaviourDrummer : MonoBehaviour, IHandleEvents {
	private Walker walker;
	private AnimationManager manager;

	void Start() {
		walker = gameObject.GetComponent<Walker>();
		manager = gameObject.GetComponent<AnimationManager>();
	}

	public EventResponse HandleEvent(string type, string action) {
		switch (type) {
			case "Arrive":

				// Branches are tried top to bottom and the first match wins. With the job and the
				// engine not yet fixed, a click fixes the boat. Without the job, a click asks for
				// help getting a gig once the engine was checked. Every remaining click just
				// talks.
				if (action == "Click" && Flags.BandHasJob && !Flags.DrummerFixedEngine) {
					FixBoat();
				}
				else

				if (action == "Business Card" && !Flags.BandHasJob) {
					BandGetsGig(gameObject);
				}
				else

				if (action == "Click" && !Flags.BandHasJob && Flags.DropsyCheckedEngine) {
					HelpGetGig();
				}
				else

				if (action == "Click" && !Flags.BandHasJob && !Flags.DropsyCheckedEngine) {
					Talk();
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

	private void Talk() {
		Director.Enqueue(
			Dialogue2.ScriptPlay(Flags.BandHasJob ? "Rock On" : "Busy", gameObject)
			);
	}

	private void Hug() {
		if (Flags.BandHasJob) {
			Director.Enqueue(
				ScriptEvent.Do(() => {
					Player.Dropsy.manager.PlayCustom("Shake Hand Low");
					manager.PlayCustom("Hug");
				})
			);
		} else {
			Director.Enqueue(
				Dialogue2.ScriptPlay("Busy", gameObject)
			);
		}
	}

	private void HelpGetGig() {
		Director.Enqueue(
			Dialogue2.ScriptPlay("Get Gig", gameObject)
		);

		// Set as soon as the dialogue is queued, not when it ends; the bassist reads this flag to
		// stop pointing Dropsy at the drummer.
		Flags.DropsyTalkedToDrummer = true;
	}

	public static void BandGetsGig(GameObject bandMember) {
		// The card leaves the inventory before the handover animation in the queue plays.
		Inventory.Remove("Business Card");
		Director.Enqueue(
			Player.Dropsy.ScriptGiveItem("Business Card"),
			.5,
			Dialogue2.ScriptPlay("Lets Rock", bandMember),
			1.0,
			ScreenFader.ScriptFadeOut(),
			2.0,
			ScriptEvent.Do(() => {
				Flags.BandHasJob = true;
				Clock.SkipForwardTo(TimeOfDay.Night);
				SceneBridge.ChangeToScene("City Record Store");
			}),
			1.0,
			ScriptEvent.Do(() => {
				Player.Dropsy.transform.position = new Vector3(-15, -45, 0);
				Player.Dropsy.walker.SetDirection(Directions.Up);
			}),
			1.0,
			ScreenFader.ScriptFadeIn()
		);
	}
	

	void FixBoat() {
		var drumanim = manager;

		Director.Enqueue(
			Dialogue2.ScriptPlay("Fix Boat", gameObject),
			2.5f,
			ScreenFader.ScriptFadeOut(),
			2f,
			ScreenFader.ScriptFadeIn(),
			ScriptEvent.Do(() => {
				drumanim.PlayCustom("Fix Boat");
				transform.position = new Vector3(-497, -50, 0);
				Player.Dropsy.transform.position = new Vector3(-570, -74, 0);
				Player.Dropsy.walker.SetDirection(Directions.Right);
				CameraSystem.SnapTo(Player.Dropsy.transform.position);
			}),
			SoundPlayer.ScriptPlay("Audio/Sounds/World SFX/fixcrap"),
			5f,
			ScreenFader.ScriptFadeOut(),
			2f,
			ScreenFader.ScriptFadeIn(),
			ScriptEvent.Do(() => {
				// After the second fade the repair ends, the clock jumps to night, and both
				// characters move to fixed spots before DrummerFixedEngine is set.
				drumanim.StopCustom();
				Clock.SkipForwardTo(TimeOfDay.Night);
				transform.position = new Vector3(309, -64, 0);
				Player.Dropsy.transform.position = new Vector3(254, -71, 0);
				Player.Dropsy.walker.SetDirection(Directions.Right);
				CameraSystem.SnapTo(Player.Dropsy.transform.position);
				Flags.DrummerFixedEngine = true;
			}),
			Dialogue2.ScriptPlay("Fix Boat", gameObject),
			ScriptEvent.Do(() => {
				Player.Dropsy.manager.PlayCustom("Shake Hand Low", () => {
					Flags.HuggedDrummer = true;
				});
				manager.PlayCustom("Hug");
			})
		);
	}
}
