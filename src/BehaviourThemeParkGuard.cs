/*
 * Drives a guard who stops the player until an ID card has been shown. HandleEvent takes "Arrive"
 * events whose action is an item name, a click or a hug, and routes them to ShowID, Talk, Hug or
 * Halt. Update halts the player who comes too near before Flags.DropsyHasShownID is set. Each
 * reaction sets the AnimationManager's talking animation and queues its steps on the Director so
 * they play in order, using the components Start looks up.
 */
using UnityEngine;

public class BehaviourThemeParkGuard : MonoBehaviour, IHandleEvents
{
	private AnimationController animController;

	private AnimationManager manager;

	private void Start()
	{
		animController = GetComponentInChildren<AnimationController>();
		manager = GetComponent<AnimationManager>();
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive")
		{
			if (action == "ID Card")
			{
				ShowID();
			}
			else if (action == "Click")
			{
				Talk();
			}
			else if (action == "Hug")
			{
				Hug();
			}
			else if (!Flags.DropsyHasShownID)
			{
				// Until the ID is shown, any item other than the ID card or a hug counts as getting
				// too close.
				Halt(tooClose: true);
			}
			else
			{
				return EventResponse.Unhandled;
			}
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	private void Update()
	{
		// Fires once the player is within 30 units left of the guard or anywhere to its right,
		// e.g. guard at x 200 and player at 175; the BlockControl check keeps it from firing again
		// each frame while the queued halt sequence plays.
		if (!Director.BlockControl && !Flags.DropsyHasShownID && Player.Current.transform.position.x > base.transform.position.x - 30f)
		{
			Halt(tooClose: true);
		}
	}

	private void Talk()
	{
		if (Flags.DropsyHasShownID)
		{
			manager.TalkingAnimation = "Talk";
			Director.Enqueue(Dialogue2.ScriptPlay("Proceed", base.gameObject));
		}
		else
		{
			manager.TalkingAnimation = "Halt";
			Director.Enqueue(Dialogue2.ScriptPlay("Have Snack ID", base.gameObject));
		}
	}

	private void Halt(bool tooClose)
	{
		Player current = Player.Current;
		current.walker.Stop();
		manager.TalkingAnimation = "Halt";
		animController.PlayAsInterrupt("Halt");
		// Queued in order: the scared reaction, the "Halt" line, a switch to the talking
		// animation, the "Have Snack ID" line, then, only when tooClose, a walk 60 left and 10
		// down ending facing right with a shrug; the null passed otherwise is skipped by
		// Director.Enqueue.
		Director.Enqueue(ScriptEvent.Do(delegate
		{
			SoundPlayer.Play("Audio/Sounds/Dropsy/scared-1");
			Player.Dropsy.manager.PlayCustom("Scared");
		}), Dialogue2.ScriptPlay("Halt", base.gameObject), ScriptEvent.Do(delegate
		{
			manager.TalkingAnimation = "Talk";
		}), Dialogue2.ScriptPlay("Have Snack ID", base.gameObject), tooClose ? current.walker.ScriptWalkTo(current.transform.position.x - 60f, current.transform.position.y - 10f, Directions.Right, delegate
		{
			Player.FireEvent("Shrug");
		}) : null);
	}

	private void ShowID()
	{
		Player current = Player.Current;
		current.walker.Stop();
		current.walker.TurnTo(Directions.Right);
		manager.TalkingAnimation = "Talk";
		// GiveItem runs until the custom animation ends, 0.5 and 3 are Director pauses in seconds,
		// and the flag is set after the first pause, before the player walks 90 right and 40 down
		// to dance.
		Director.Enqueue(ScriptEvent.Do(Player.Dropsy.GiveItem, "ID Card").Until(Player.Dropsy.manager.NotPlayingCustom), 0.5f, ScriptEvent.Do(delegate
		{
			Player.Dropsy.manager.StopCustom();
			Flags.DropsyHasShownID = true;
			Dialogue2.Play("Proceed", base.gameObject);
		}), 3f, current.walker.ScriptWalkTo(current.transform.position.x + 90f, current.transform.position.y - 40f, Directions.DownRight, delegate
		{
			Player.Dropsy.manager.PlayCustom("Dance");
			Dropsy.SoundDelighted();
		}));
	}

	private void Hug()
	{
		// Before the job flag is set, a hug only gets the "Halt" line and a sad sigh.
		if (Flags.DropsyHasTakenJob)
		{
			Director.Enqueue(Player.Dropsy.manager.ScriptedPlayCustom("Hug Success Side", delegate
			{
				Flags.HuggedSnackGuard = true;
			}));
		}
		else
		{
			Director.Enqueue(Dialogue2.ScriptPlay("Halt", base.gameObject), Player.Dropsy.walker.ScriptTurnTo(Directions.DownLeft, delegate
			{
				Player.Dropsy.manager.PlayCustom("Sad Sigh");
				Dropsy.SoundSad();
			}));
		}
	}
}
