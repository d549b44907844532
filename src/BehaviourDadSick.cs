/*
 * Shows the sick father in the living area. Update starts the sick scene by itself once Dropsy has
 * woken up and control is free. Each frame it then picks the dad's animation from eatingCake, the
 * dialogue and the sickness flags; outside that state he sleeps at night and is hidden otherwise.
 * Clicks replay the scene or scare Dropsy, and the cake queues the cake sequence and Bed's
 * wake-up.
 */
using UnityEngine;
using System;

public class BehaviourDadSick : MonoBehaviour, IHandleEvents
{
	private AnimationController controller;
	private Dialogue2 sickDialogue;
	private bool eatingCake;
	
	void Awake ()
	{
		controller = GetComponentInChildren<AnimationController>();
		sickDialogue = Dialogue2.Find("I Am Sick", gameObject);
	}
	
	void Update ()
	{
		if (!Director.BlockControl && Flags.DropsyHasWokenUp && Flags.DadSickInside && !Flags.DadSickCutsceneFinished)
		{
			// DadIsSick sets DadSickCutsceneFinished, so this automatic start happens once.
			if (!Flags.FinalTrainingComplete) DadIsSick();
		}
		if (Flags.DadSickInside && !Flags.FinalTrainingComplete)
		{
			// Priority: eating cake, then Sick Talk while the dialogue plays, then Sicker, then
			// Sick.
			if (eatingCake)
			{
				controller.Play("Eat Cake");
			}
			else if (!Flags.DadSickInside)
			{
				controller.Play("Sleep");
			}
			else if (sickDialogue.IsPlaying)
			{
				controller.Play("Sick Talk");
			}
			else if (Flags.DadIsSicker)
			{
				controller.Play("Sicker");
			}
			else 
			{
				controller.Play("Sick");
			}
		}
		else if (Clock.CurrentTime == TimeOfDay.Night)
		{
			controller.Play("Sleep");
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	
	public EventResponse HandleEvent (string type, string action)
	{
		if (type == "Arrive" && action == "Click")
		{
			if (Flags.DadIsSicker)
			{
				DadIsSicker();
			}
			else if (Flags.DadSickInside)
			{
				DadIsSick();
			}
			else
            {
                return EventResponse.Unhandled;
			}
            return EventResponse.Handled;
		}
		else if (type == "Arrive" && action == "Miracle Cake" && !Flags.GaveDadCake)
		{
			GiveDadCake();
			return EventResponse.Handled;
		}

        return EventResponse.Unhandled;
	}
	
	void DadIsSick ()
	{
		Dropsy player = Player.Dropsy;
		CameraSystem.SnapTo(Player.Dropsy.gameObject);

		// On a repeat visit Dropsy first walks to (486, 15) facing left, where he stood when the
		// scene first played.
		if (Flags.DadSickCutsceneFinished)
		{
			Director.Enqueue(player.walker.ScriptWalkTo(486, 15, Directions.Left));
		}

        Director.Enqueue(
			ScriptEvent.Do(() =>
				{
					Player.Dropsy.manager.PlayCustom("Sit Down");
					player.controller.FaceLeft();
				}),
			2f,
			ScriptEvent.Do(sickDialogue.Play)
				.Until(sickDialogue.IsFinished)
				.Finally(Player.Dropsy.manager.StopCustom)
		);
		// Set when queued, not when the dialogue ends.
		Flags.DadSickCutsceneFinished = true;
		Clock.PauseTime = false;
	}
	
	void DadIsSicker ()
	{
		Player.Dropsy.EnqueueScared();
	}
	
	void GiveDadCake()
	{
		Dropsy player = Player.Dropsy;

		Director.Enqueue(
			ScriptEvent.Do(player.GiveItem, "Miracle Cake")
				.Until(player.manager.NotPlayingCustom),
			0.5f,
			ScriptEvent.Do(() =>
				{
					Player.Dropsy.manager.PlayCustom("Sit Down");
					Inventory.Remove("Miracle Cake");
					// eatingCake drives Update's Eat Cake animation through the fade until the
					// last step clears it.
					eatingCake = true;
				}),
			3f,
			ScreenFader.ScriptFadeOut(),
			3f,
			ScriptEvent.Do(() =>
				{
					eatingCake = false;
					Flags.DadIsSicker = true;
					Flags.BangingAtDoor = true;
					Flags.DropsyHasWokenUp = false;
					Flags.TVIsOn = true;
					BehaviourTV.knobChannelIndex = 0;
				}),
			ScreenFader.ScriptFadeIn()
		);
		// Called right after queueing, outside the sequence.
		UnityEngine.Object.FindObjectOfType<Bed>().EnqueueWakeUp();
	}
}
