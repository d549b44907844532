/*
 * Runs a guard who keeps Dropsy from moving left past him until the scooter's tyre is attached.
 * Update halts Dropsy whenever control is free, Dropsy is left of the guard's x plus 50, and
 * Flags.AttachedRascalTyre is false. Arrive events and Talk branch on two flags,
 * ShowedAirportGuardTyre and AttachedRascalTyre, and lead to the hug that sets HuggedAirportGuard.
 * Every animation name goes through Hatify, which switches to hat variants when the guard had
 * already been hugged at Start.
 */
using System;
using UnityEngine;

public class BehaviourAirportGuard : MonoBehaviour, IHandleEvents
{
	private AnimationManager manager;
	private Walker walker;
	private Transform hugpoint;
	public Sprite GiveTyre;
	private bool guardisawake;
	/// <summary>
	/// Read from the hug flag only in Start, so a hug during this visit changes animation names
	/// only once Start runs again.
	/// </summary>
	private bool hatted;

	void Start()
	{
		manager = GetComponent<AnimationManager>();
		walker = GetComponent<Walker>();
		hugpoint = GameObject.Find("GuardHugPoint").transform;
		guardisawake = false;
		if (Flags.HuggedAirportGuard) {
			hatted = true;
		}
		manager.IdleAnimation = Hatify("Idle");
		manager.TalkingAnimation = Hatify("Yell");
		manager.WalkingAnimation = Hatify("Walk");
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive") {
			if (action == "Rascal Tyre") {
				AcceptTyre();
			} else if (action == "Hug" && Flags.HuggedAirportGuard) {
				Hug();
			} else if (action == "Hug" && !Flags.HuggedAirportGuard) {
				Talk();
			} else if (action == "Click") {
				Talk();
			} else {
				Halt(tooClose: false);
			}
			// Every Arrive action counts as handled; unrecognised items make the guard halt
			// without pushing Dropsy back.
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	void Update()
	{
		if (!Director.BlockControl && Player.Dropsy.transform.position.x < transform.position.x + 50 && !Flags.AttachedRascalTyre) {
			Halt(tooClose: true);
		}
	}

	private string Hatify(string anim)
	{
		if (!hatted) {
			return anim;
		}
		// Only these five names have hat variants: with hatted set, "Talk" becomes "Talk Hat",
		// while "Yell" and "Walk" stay unchanged.
		if (anim == "Idle" || anim == "Wake Up" || anim == "Talk" || anim == "Idle Awake" || anim == "Hug") {
			return anim + " Hat";
		}
		return anim;
	}

	private void Halt(bool tooClose)
	{
		Player.Current.walker.Stop();
		// Control is switched to Dropsy before the halt script, so the walk-back below moves
		// Dropsy even if another character was active.
		Player.Current = Player.Dropsy;
		manager.TalkingAnimation = Hatify("Yell");
		Dropsy dropsy = Player.Dropsy;
		dropsy.walker.Stop();
		Director.Enqueue(
				manager.ScriptedPlayCustom(Hatify("Wake Up")),
				ScriptEvent.Do(() => {
					Dialogue2.Play("Halt", gameObject);
					SoundPlayer.Play("Audio/Sounds/Dropsy/scared-1");
					dropsy.manager.PlayCustom("Scared");
				}),
				2.8f,
				Dialogue2.ScriptPlay("Accident", gameObject),
				tooClose ? dropsy.walker.ScriptWalkTo(dropsy.transform.position.x + 60, dropsy.transform.position.y, Directions.Left, () => Player.FireEvent("Shrug", null) /* HACK */) : null
				);
	}

	private void AcceptTyre()
	{
		// This flag is set immediately, not when the queued script runs; the tyre stays in
		// inventory until the scooter's AttachTyre removes it.
		Flags.ShowedAirportGuardTyre = true;
		manager.TalkingAnimation = Hatify("Talk");
		Director.Enqueue(
				ScriptEvent.Do(() => Player.Dropsy.GiveItem("Rascal Tyre"))
				.Until(Player.Dropsy.manager.NotPlayingCustom),
				0.1f,
				manager.ScriptedPlayCustom(Hatify("Wake Up")),
				Dialogue2.ScriptPlay("You Found My Tyre?", gameObject),
				0.1,
				ScriptEvent.Do(() =>
				{
					manager.IdleAnimation = Hatify("Idle Awake");
					guardisawake = true;
				})
				);
	}

	private void Talk()
	{
		manager.TalkingAnimation = Hatify("Talk");
		// The Wake Up animation is queued ahead of any dialogue unless the tyre exchange already
		// woke him during this visit.
		if (!guardisawake) {
			Director.Enqueue(manager.ScriptedPlayCustom(Hatify("Wake Up")));
		}
		if (Flags.HuggedAirportGuard) {
			Director.Enqueue(Dialogue2.ScriptPlay("Like Dropsy", gameObject));
		} else if (Flags.ShowedAirportGuardTyre && Flags.AttachedRascalTyre) {
			Director.Enqueue(
					Dialogue2.ScriptPlay("Thank You", gameObject),
					Player.Dropsy.walker.ScriptWalkTo(hugpoint.position.x, hugpoint.position.y, Directions.None,
						() => {
							Player.Dropsy.manager.PlayCustom("Hug Success Side");
							manager.PlayCustom(Hatify("Hug"));
							Flags.HuggedAirportGuard = true;
						}
						)
					);
		} else if (!Flags.ShowedAirportGuardTyre && Flags.AttachedRascalTyre) {
			Director.Enqueue(
					Dialogue2.ScriptPlay("You Found My Tyre?", gameObject),
					ScriptEvent.Do(() =>
					{
						manager.IdleAnimation = Hatify("Idle Awake");
						guardisawake = true;
					}),
					Dialogue2.ScriptPlay("Thank You", gameObject),
					Player.Dropsy.walker.ScriptWalkTo(hugpoint.position.x, hugpoint.position.y, Directions.None,
						() => {
							Player.Dropsy.manager.PlayCustom("Hug Success Side");
							manager.PlayCustom(Hatify("Hug"));
							Flags.HuggedAirportGuard = true;
						}
						)
					);
		} else if (Flags.ShowedAirportGuardTyre && !Flags.AttachedRascalTyre) {
			Director.Enqueue(Dialogue2.ScriptPlay("Fix My Scooter?", gameObject));
		} else if (!Flags.ShowedAirportGuardTyre) {
			Yell();
		}
	}

	private void Hug()
	{
		Director.Enqueue(Player.Dropsy.walker.ScriptWalkTo(hugpoint.position.x, hugpoint.position.y, Directions.None,
					() =>
					{
					Player.Dropsy.manager.PlayCustom("Hug Success Side");
					manager.PlayCustom(Hatify("Hug"));
					Flags.HuggedAirportGuard = true;
					}
					)
				);
	}

	private void Yell()
	{
		manager.TalkingAnimation = Hatify("Yell");
		// Unlike Halt, this uses the current player without switching to Dropsy, and it always
		// walks them 60 right.
		Player player = Player.Current;
		player.walker.Stop();

		Director.Enqueue(
				ScriptEvent.Do(() => {
					Dialogue2.Play("Halt", gameObject);
					SoundPlayer.Play("Audio/Sounds/Dropsy/scared-1");
					Player.Dropsy.manager.PlayCustom("Scared");
				}),
				2.8f,
				Dialogue2.ScriptPlay("Accident", gameObject),
				player.walker.ScriptWalkTo(player.transform.position.x + 60, player.transform.position.y, Directions.None, () => Player.FireEvent("Shrug", null) /* HACK */)
				);
	}
}
