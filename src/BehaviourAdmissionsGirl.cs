/*
 * Runs a gatekeeper character who stops the player from walking past her on the right until she
 * has been hugged. Each frame, Update switches her to happy animations once
 * Flags.HuggedAdmissionsGirl is set. Until then, while the Director is not blocking control, it
 * calls Halt when the player gets past her. Arrive events dispatch on the action: coins are
 * refused, ear protectors start the exchange cutscene that ends by setting the hug flag, and
 * clicks and hugs branch on that same flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BehaviourAdmissionsGirl : MonoBehaviour, IHandleEvents
{
	private AnimationController animController;
	private Walker walker;
	private AnimationManager manager;
	public Sprite GiveEarProtectors;

	void Start()
	{
		walker = gameObject.GetComponent<Walker>();
		manager = gameObject.GetComponent<AnimationManager>();
	}

	void Update()
	{
		if (Flags.HuggedAdmissionsGirl) {
			manager.IdleAnimation = "Idle Happy";
			manager.TalkingAnimation = "Talk Happy";
		} else if (!Director.BlockControl && (Player.Current.transform.position.x > transform.position.x + 55)) {
			Halt(tooClose: true);
		}
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive") {
			if (action.Contains("Coin")) {
				Refuse();
			} else if (action == "Ear Protectors") {
				Exchange();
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

	private void Exchange()
	{
		// The ear protectors leave the inventory only in a later step, after the receive animation
		// starts, and the final step sets the hug flag that stops Update from halting. The walk
		// target is computed from Dropsy's position at the moment Exchange is called, 10 left and
		// 7 up.
		Director.Enqueue(
				0.5f,
				ScriptEvent.Do(() => Player.Dropsy.GiveItem("Ear Protectors"))
				.Until(Player.Dropsy.manager.NotPlayingCustom),
				0.1f,
				ScriptEvent.Do(() =>
				{
				manager.PlayCustom("Intro Ear Protectors");
				manager.TalkingAnimation = "Talk Ear Protectors";
				manager.IdleAnimation = "Talk Ear Protectors";
				}),
				Dialogue2.ScriptPlay("Give Ear Protectors", gameObject),
				0.1f,
				ScriptEvent.Do(() =>
				{
				manager.PlayCustom("Receive Ear Protectors");
				manager.TalkingAnimation = "Talk Happy";
				manager.IdleAnimation = "Idle Happy";
				}),
				1f,
				ScriptEvent.Do(() =>
				{
				Inventory.Remove("Ear Protectors");
				SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
				}),
				1.5f,
				Dialogue2.ScriptPlay("Dropsy Cool", gameObject),
				1f,
				Player.Dropsy.walker.ScriptWalkTo(Player.Dropsy.transform.position.x - 10, Player.Dropsy.transform.position.y + 7, Directions.UpLeft),
				ScriptEvent.Do(() =>
				{
				Player.Dropsy.GetComponent<AnimationManager>().PlayCustom("Hug Success Side");
				manager.PlayCustom("Hugged");
				Flags.HuggedAdmissionsGirl = true;
				})
				);
	}

	private void Refuse()
	{
		Director.Enqueue(Dialogue2.ScriptPlay("Give Cash", gameObject));
	}

	private void Talk()
	{
		Director.Enqueue(Dialogue2.ScriptPlay(Flags.HuggedAdmissionsGirl ? "Dropsy Cool" : "Buy Ticket", gameObject));
	}

	private void Halt(bool tooClose)
	{
		Player player = Player.Current;
		player.walker.Stop();
		manager.TalkingAnimation = "Talk";
		// The retreat walk's positions are read when Halt runs, so the player is sent 100 left and
		// 30 down from where they stopped; null is passed in that slot when not too close.
		Director.Enqueue(
				player.walker.ScriptTurnTo(Directions.Left),
				ScriptEvent.Do(() => Dialogue2.Play("Halt", gameObject)),
				5f,
				tooClose ? player.walker.ScriptWalkTo(player.transform.position.x - 100, player.transform.position.y - 30, Directions.Right) : null,
				ScriptEvent.Do(Dropsy.SoundSad)
				);
		player.EnqueueShrug();
	}

	private void Hug()
	{
		if (Flags.HuggedAdmissionsGirl) {
			Director.Enqueue(
					Player.Dropsy.walker.ScriptWalkTo(Player.Dropsy.transform.position.x - 12, Player.Dropsy.transform.position.y + 8, Directions.UpLeft),
					ScriptEvent.Do(() =>
					{
					Player.Dropsy.manager.PlayCustom("Hug Success Side");
					manager.PlayCustom("Hugged");
					})
					);
		} else {
			Director.Enqueue(
					Dialogue2.ScriptPlay("Buy Ticket", gameObject),
					Player.Dropsy.walker.ScriptTurnTo(Directions.DownLeft, () => {
						Player.Dropsy.manager.PlayCustom("Sad Sigh");
						Dropsy.SoundSad();
						})
					);
		}
	}
}
