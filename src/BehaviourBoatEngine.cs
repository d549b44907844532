/*
 * Plays the engine breaking down when Dropsy clicks the boat engine: a put-down animation and the
 * engine sound, then after pauses a smoke puff and a shrug.
 */
using UnityEngine;

public class BehaviourBoatEngine : MonoBehaviour, IHandleEvents {
	public EventResponse HandleEvent(string type, string action) {
		switch (type) {
			case "Arrive":
				switch (action) {
					case "Click":
						EngineBreak();
						break;
				}
				// Every Arrive action is reported as handled, although only a click starts the
				// scene.
				return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	void EngineBreak() {
		CloseupWindow.Close();

		Director.Enqueue(
			Player.Dropsy.GetComponent<AnimationManager>().ScriptedPlayCustom("Put Down"),
			SoundPlayer.ScriptPlay("Audio/Sounds/World SFX/enginedies"),
			3f,
			ScriptEvent.Do(() => {
				var smoke = Instantiate(Resources.Load("Prefabs/Effects/Smoke Puff")) as GameObject;
				smoke.transform.position = new Vector3(-472, -26, -10);
			}),
			2f,
			ScriptEvent.Do(() => {
				Player.FireEvent("Shrug");
			})
		);
	}
}
