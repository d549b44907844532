/*
 * Manages the mine door, which needs two cranks. Each crank used moves the door one stage, from
 * Closed to Half Open to Fully Open, while a broken crank only plays a failed attempt. The crank
 * flags are kept in Flags, so Start rebuilds the door's stage from them. Update keeps the exit and
 * the door's collider matched to whether the mine has been opened.
 */
using UnityEngine;
using System;

public class BehaviourMineDoor : MonoBehaviour, IHandleEvents
{
	private AnimationController door;
	public  Clickable exit;
	private PolygonCollider2D collider;

	private void Start()
	{
		collider = GetComponent<PolygonCollider2D>();
		GameObject door_object = GameObject.Find("Door");
		door = door_object.GetComponentInChildren<AnimationController>();
		// Both flags give Fully Open, exactly one gives Half Open, and none gives Closed. Skipping
		// to the last frame shows that stage without playing it again.
		door.Play( Flags.MineUsedCrank1 && Flags.MineUsedCrank2 ? "Fully Open" : Flags.MineUsedCrank1 || Flags.MineUsedCrank2 ? "Half Open" : "Closed");
		door.SkipToLastFrame();
	}

	private void Update()
	{
		// While the mine is unopened, the collider is on and the exit is disabled. Once the mine
		// is opened, both flip.
		exit.Disabled = collider.enabled = !Flags.DropsyHasOpenedMine;
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive") {
			if (action == "Mine Crank Broken")
            {
                door.Play("Open Fail", () =>
                {
                    Player.Dropsy.EnqueueShrug();
                },2,()=>{
                    SoundPlayer.Play("Audio/Sounds/new sounds/finalsounds-mine-broken-lever");
                });
                return EventResponse.Handled;
            }
			else if (action == "Mine Crank 1")
			{
				Inventory.Remove("Mine Crank 1");
				Flags.MineUsedCrank1 = true;

				// Whichever crank is used second opens the door fully, in either order.
				if (Flags.MineUsedCrank2) OpenMineFull();
				else OpenMineHalf();

				return EventResponse.Handled;
			}
			else if (action == "Mine Crank 2")
			{
				Inventory.Remove("Mine Crank 2");
				Flags.MineUsedCrank2 = true;

				if (Flags.MineUsedCrank1) OpenMineFull();
				else OpenMineHalf();

				return EventResponse.Handled;
			}
            else if (action == "Click")
            {
                // The examination is recorded, but the method still returns Unhandled.
                Flags.DropsyHasExaminedMine = true;
            }
		}
		return EventResponse.Unhandled;
	}

	private void OpenMineHalf()
	{
		Player.Dropsy.manager.StopCustom();

		Director.Enqueue(
			Player.Dropsy.walker.ScriptTurnTo(Directions.UpRight),
            SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/mine and tram sounds/mine-lever-insert"),
            ScriptEvent.Do(() => door.Play("Half Open")).Until(door.IsRepeating),
            0.5,
            SoundPlayer.ScriptPlay("Audio/Sounds/UISounds/incedental-suspense"), 
			1d, 
			Player.Dropsy.walker.ScriptTurnTo(Directions.DownRight, () => {
	            Player.Dropsy.manager.PlayCustom("Sad Sigh");
				Dropsy.SoundSad();
	        })
		);
	}

	private void OpenMineFull()
	{
		// This flag is set before the sequence is queued, so the next Update already turns off the
		// collider and enables the exit.
		Flags.DropsyHasOpenedMine = true;
		Player.Dropsy.manager.StopCustom();

		Director.Enqueue(
			Player.Dropsy.walker.ScriptTurnTo(Directions.UpRight),
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/mine and tram sounds/mine-lever-insert"),
			ScriptEvent.Do(() => door.Play("Fully Open", null, 37, () => SoundPlayer.Play("Audio/Sounds/new sounds/mine and tram sounds/mine-dooropen")))
					   .Until(door.IsRepeating)
					   .Finally(() => SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve")),
			ScriptEvent.Do(() => Dropsy.SoundDelighted()),
            Player.Dropsy.manager.ScriptedPlayCustom("Dance")
		);
	}
}
