/*
 * Runs the bridge cutscene when the glove is used on the button, once all three wires are cut and
 * while the bridge is still retracted.
 */
using UnityEngine;

public class BehaviourUFOButton : MonoBehaviour, IHandleEvents {	
    public EventResponse HandleEvent(string type, string action) {
		if (!Flags.UFO_BridgeExtended && Flags.UFO_WireBirdy_Cut && Flags.UFO_WireMousy_Cut && Flags.UFO_WireEughh_Cut && type == "Arrive" && action == "Glove") {
			PlayBridgeExtendCutscene();
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
    }

	void PlayBridgeExtendCutscene()
	{
		Director.Enqueue(
            SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/skyscraper sounds/keycard-unlock"),
			0.8,
			ScriptEvent.Do(() => {
				BehaviourUFOBuildingVisibility.ShowBuildingExteriorForCutscene = true;
			}),
			0.2,
			ScriptEvent.Do(() => {
				CameraSystem.PanTo(new Vector3(0, 32, 0));
			}),
			1,
			ScriptEvent.Do(() => {
				// BehaviourUFOBridge sees this flag on its next Update and plays the extension
				// while the camera is panned to it.
				Flags.UFO_BridgeExtended = true;
			}),
			4,
            SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/misc new sounds/incidental-suspense"),
			2,
			ScriptEvent.Do(() => {
				// Puts the building's usual visibility back and returns the camera to the player.
				BehaviourUFOBuildingVisibility.ShowBuildingExteriorForCutscene = false;
				CameraSystem.Follow(Player.Current.transform);
			}),
			1
		);
	}
}
