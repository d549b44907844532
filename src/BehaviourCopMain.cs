/*
 * Main cop. Giving him Retro Game 1 before the arrest runs a cutscene that fades the screen, sets
 * BootleggerArrested, removes the game from the inventory and makes Dropsy dance. Once that flag
 * is set, Update keeps the happy talk and idle animations, clicks get friendly dialogue and hugs
 * succeed. Before it, clicks and hugs are both met with yelling.
 */
using UnityEngine;

public class BehaviourCopMain : MonoBehaviour, IHandleEvents {
	Walker walker;
	AnimationManager manager;

	public Sprite GiveGame;
	
	void Start() {
		walker = gameObject.GetComponent<Walker>();
		manager = gameObject.GetComponent<AnimationManager>();
	}

    void Update() {
		if(Flags.BootleggerArrested){
			manager.TalkingAnimation = "Talk Happy";
			manager.IdleAnimation = "Idle Happy";
		}
	}

    public EventResponse HandleEvent(string type, string action) {
		if(type == "Arrive") {
			// Giving the game again after the arrest falls through to the last else and is
			// reported Unhandled.
			if(action == "Retro Game 1" && !Flags.BootleggerArrested) {
				ArrestBootlegger();
			}
			else if(action == "Click") {
				Talk();
			}
			else if(action == "Hug") {
				Hug();
			}
			else {
				return EventResponse.Unhandled;
			}

			return EventResponse.Handled;
		}

		return EventResponse.Unhandled;
	}

	void ArrestBootlegger() {
		manager.TalkingAnimation = "Talk Happy";
		// Switched early so the cop already uses the happy talk animation during the arrest
		// dialogue, before Update takes over once the flag is set.
		Director.Enqueue(
			ScriptEvent.Do(Player.Dropsy.GiveItem, "Retro Game 1").Until(Player.Dropsy.manager.NotPlayingCustom),
			0.1f,
			ScriptEvent.Do(() => manager.PlayCustom("Ponder")).Until(manager.NotPlayingCustom),
			ScriptEvent.Do(() => Dialogue2.Find("Arrest Bootlegger", gameObject).Play()),
			7f,
			ScreenFader.ScriptFadeOut(),
			3f,
			ScreenFader.ScriptFadeIn(),
			1f,
			ScriptEvent.Do(() => Dialogue2.Find("Like Dropsy", gameObject).Play()),
			3f,
			ScriptEvent.Do(() => {
				Flags.BootleggerArrested = true;
				Inventory.Remove("Retro Game 1");
				SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
			}),
			1f,
			ScriptEvent.Do(() => {
				Player.Dropsy.manager.PlayCustom("Dance");
				Dropsy.SoundDelighted();
			}),
			2f
		);
	}

	void Talk() {
		Director.Enqueue(
			Dialogue2.ScriptPlay(Flags.BootleggerArrested ? "Like Dropsy" : "Yell At Dropsy", gameObject)
		);
	}

	void Hug() {
		if(Flags.BootleggerArrested) {
			Director.Enqueue(
				ScriptEvent.Do(() => {
					// HuggedCop is set in the callback passed to Dropsy's hug animation, not when
					// the hug starts.
					Player.Dropsy.manager.PlayCustom("Hug Success Side", () => Flags.HuggedCop = true);
					manager.PlayCustom("Hug");
				})
			);
		}
		else {
			Director.Enqueue(
				Dialogue2.ScriptPlay("Yell At Dropsy", gameObject)
			);
		}
	}
}
