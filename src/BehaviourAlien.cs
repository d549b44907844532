/*
 * Runs an alien that stays invisible and unclickable, with its random banter disabled, until
 * Appear is called. Appear runs once: it reveals the sprite through a queued animation and enables
 * banter and clicks right away. Feeding Crystals leads through the eat and poop animations to
 * Flags.FedAlien. After that, Update shows happy animations and the glowing rings until Dropsy has
 * them, and only then can the alien be hugged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BehaviourAlien : MonoBehaviour, IHandleEvents
{
	private Walker walker;
	private AnimationManager manager;
	private SpriteRenderer spriteRenderer;
	public Sprite GiveCrystals;
	private GameObject rings;
	private Transform hugpoint;

	public bool appeared = false;

	void Start()
	{
		walker = gameObject.GetComponent<Walker>();
		manager = gameObject.GetComponent<AnimationManager>();
		spriteRenderer = GetComponentInChildren<SpriteRenderer>();
		spriteRenderer.enabled = false;
		rings = GameObject.Find("Glowing Rings");
		hugpoint = GameObject.Find("AlienHugPoint").transform;

		foreach (var behaviour in GetComponents<DialogueRandomBanter>()) {
			behaviour.enabled = false;
		}

		GetComponent<Clickable>().Disabled = true; // hiding clicked box.
	}

	void Update()
	{
		if (Flags.FedAlien) {
			manager.IdleAnimation = "Idle Happy";
			manager.TalkingAnimation = "Idle Happy";
		}
		rings.SetActive(Flags.FedAlien && !Flags.DropsyHasRings);
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive") {
			if (action == "Crystals") {
				Feed();
			} else if (action == "Click") {
				Talk();
			} else if (action == "Hug") {
				Hug();
			} else {
				return EventResponse.Unhandled;
			}
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	public void Appear()
	{
		// The appeared guard keeps repeat calls from queuing the reveal again.
		if (appeared) {
			return;
		}
		appeared = true;
		Director.Enqueue(
				ScriptEvent.Do(() => {
					spriteRenderer.enabled = true;
					manager.PlayCustom("Appear");
				})
				.Until(manager.NotPlayingCustom)
				);
		// These run immediately when Appear is called, while the sprite reveal waits in the
		// Director queue.
		foreach (var behaviour in GetComponents<DialogueRandomBanter>()) {
			behaviour.enabled = true;
		}

		GetComponent<Clickable>().Disabled = false; // show text box
	}

	private void Feed()
	{
		// FedAlien is set by the callback attached to the Poop animation, so the rings and the hug
		// option depend on that step.
		Director.Enqueue(
				ScriptEvent.Do(() => Player.Dropsy.GiveItem("Crystals"))
				.Until(Player.Dropsy.manager.NotPlayingCustom)
				.Finally(() => {
				// Crystals leave the inventory in this Finally step, which follows the give
				// animation.
				manager.IdleAnimation = "Idle Happy";
				manager.TalkingAnimation = "Idle Happy";
				Inventory.Remove("Crystals");
				}),
				0.1f,
				Dialogue2.ScriptPlay("Crystals!", gameObject),
				manager.ScriptedPlayCustom("Eat")
				.Until(manager.NotPlayingCustom),
				manager.ScriptedPlayCustom("Poop", () => Flags.FedAlien = true),
				Dialogue2.ScriptPlay("Like Dropsy", gameObject)
				);
	}

	private void Talk()
	{
		Director.Enqueue(Dialogue2.ScriptPlay(Flags.FedAlien ? "Like Dropsy" : "Hungry", gameObject));
	}

	private void Hug()
	{
		if (Flags.FedAlien) {
			Director.Enqueue(
					Player.Dropsy.walker.ScriptWalkTo(hugpoint.position.x, hugpoint.position.y, Directions.Left),
					ScriptEvent.Do(() =>
						{
						// HuggedAlien is set in the callback of Dropsy's hug animation rather than
						// at once.
						Player.Dropsy.manager.PlayCustom("Hug Success Low", () => Flags.HuggedAlien = true);
						manager.PlayCustom("Hug");
						manager.IdleAnimation = "Idle Happy";
						})
					);
		} else {
			Director.Enqueue(Dialogue2.ScriptPlay("Hungry", gameObject));
			Player.Dropsy.EnqueueShrug();
		}
	}
}
