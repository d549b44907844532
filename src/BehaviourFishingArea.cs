/*
 * Handles a fishing spot used in several rooms. With the rod, the player fishes and the room is
 * recorded as fished, two rooms each give a one-time item, and the clown-fish achievement is
 * checked.
 */
using UnityEngine;
using System;

public class BehaviourFishingArea: MonoBehaviour, IHandleEvents
{
	public EventResponse HandleEvent (string type, string action)
	{
		if (type == "Arrive") {
			if (action == "Click" || action == "Fishing Rod") {
				Fish();
			} else return EventResponse.Unhandled;
			return EventResponse.Handled;
		} else return EventResponse.Unhandled;
	}

	void Fish()
	{
		
		if (Flags.DropsyHasFishingRod) {
			// The key includes the room name, for example 'Fished Road West D', so each room is
			// tracked separately.
			Flags.Set("Fished "+RoomProperties.CurrentSceneName,true);

			Director.Enqueue(
				Player.Dropsy.manager.ScriptedPlayCustom("Fishing")
			);

			// The item flag is set right away rather than in the queued step, so a later cast here
			// gives nothing more.
			if (RoomProperties.CurrentSceneName == "Road West D" && !Flags.DropsyHasNecklace) {
				Flags.DropsyHasNecklace = true;
				Director.Enqueue(
					ScriptEvent.Do(() => {
						Inventory.Add("Pearl Necklace");
						SoundPlayer.Play("Audio/Sounds/UISounds/incidental-discovery");
					})
				);
			}
			if (RoomProperties.CurrentSceneName == "Red Clay South" && !Flags.DropsyHasLiveFish) {
				Flags.DropsyHasLiveFish = true;
				Director.Enqueue(
					ScriptEvent.Do(() => {
						Inventory.Add("Live Fish");
						SoundPlayer.Play("Audio/Sounds/UISounds/incidental-discovery");
					})
				);
			}

			Director.Enqueue(
				ScriptEvent.Do(() => Achievements.CheckClownFish())
			);

		} else {
			Player.FireEvent("Shrug");
		}
	}
}
