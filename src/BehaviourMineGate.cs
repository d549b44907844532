/*
 * Handles the locked mine gate. Clicking it plays a locked sound and then a shrug. Using the Gate
 * Key uses up the key and queues the unlock scene.
 */
using UnityEngine;

public class BehaviourMineGate : MonoBehaviour, IHandleEvents
{
	private AnimationManager manager;
	private Walker walker;

	private void Start()
	{
		manager = GetComponentInChildren<AnimationManager>();
		walker = GetComponentInChildren<Walker>();
	}

	public EventResponse HandleEvent(string type, string action)
	{
		if (type == "Arrive") {
			if (action == "Click")
			{
				Director.Enqueue(
                    SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/skyscraper sounds/door-locked"),
					0.5
				);
                Player.Dropsy.EnqueueShrug();
			}
			else if (action == "Gate Key")
			{
				// The key leaves the inventory at once. DropsyHasUnlockedGate is set only partway
				// through the queued sequence, after the unlock sound.
				Inventory.Remove("Gate Key");
				
				Director.Enqueue(
                    SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/misc new sounds/unlock-with-metal-key"),
					0.3,
					ScriptEvent.Do(() => Flags.DropsyHasUnlockedGate = true),
                    SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/mine and tram sounds/mine-gateopen"),
					1,
                    SoundPlayer.ScriptPlay("Audio/Sounds/UISounds/incidental-discovery")
				);
			} else {
				return EventResponse.Unhandled;
			}
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}
}
