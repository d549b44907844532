/*
 * Runs the caged crab that escapes when given a Rotten Snack Cake, queuing the give, alert, fade
 * and escape sound, then a switch to the "Beach Main" scene. Awake clears the cutscene flag each
 * time it runs and hides the crab once it has escaped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BehaviourCagedCrab : MonoBehaviour, IHandleEvents
{
	private AnimationManager aniManager;
	public AudioClip escapeClip;

	private void Awake()
	{
		aniManager = gameObject.GetComponentInChildren<AnimationManager>();
		Flags.CrabEscapeCutscene = false;
		if (Flags.MutantCrabHasEscapedTank) {
			gameObject.SetActive(false);
		}
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive") {
			if (action == "Rotten Snack Cake") {
				DoEscapeCutscene();
			} else if (action == "Click") {
				Talk();
			}
			else {
				return EventResponse.Unhandled;
			}
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	private void Talk()
	{
		Dialogue2.Play("Hungry", gameObject);
	}

	private void DoEscapeCutscene()
	{
		// The cake is removed before the script runs; the escape step records Dropsy's position in
		// BehaviourCrabEscapeCutscene.DropsyPosition and sets both flags before the scene change.
		Inventory.Remove("Rotten Snack Cake");
		Director.Enqueue(
				Player.Dropsy.ScriptGiveItem("Rotten Snack Cake"),
				ScriptEvent.Do(() => Dialogue2.Play("Cakes!!", gameObject)),
				aniManager.ScriptedPlayCustom("Alert"),
				2,
				ScreenFader.ScriptFadeOut(),
				2,
				ScriptEvent.Do(() =>
						{
						SoundPlayer.PlayClip(escapeClip);
						Flags.MutantCrabHasEscapedTank = true;
						Flags.CrabEscapeCutscene = true;
						BehaviourCrabEscapeCutscene.DropsyPosition = Player.Dropsy.transform.position;
						}),
				4,
				ScriptEvent.Do(() => SceneBridge.ChangeToScene("Beach Main")),
				ScreenFader.ScriptFadeIn()
				);
	}
}
