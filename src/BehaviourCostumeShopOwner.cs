/*
 * Costume shop owner in his shop. Until the pendant has been given, Update makes him yell and
 * sends Dropsy back to WalkOffPoint whenever Dropsy is left of a point 200 units to his right and
 * no script is blocking control. Clicks, hugs and pendant items choose between a friendly and a
 * hostile reply by the same flag.
 */
using UnityEngine;

public class BehaviourCostumeShopOwner : MonoBehaviour, IHandleEvents {
	AnimationManager manager;

	public Transform WalkOffPoint;

	Dialogue2 hateClowns, thankYou;

	void Start() {
		manager = gameObject.GetComponent<AnimationManager>();
		hateClowns = Dialogue2.Find("Hate Clowns", gameObject);
		thankYou = Dialogue2.Find("Thank You", gameObject);
	}

    public EventResponse HandleEvent(string type, string action) {
		if(type == "Arrive") {
			if(action == "Click" || action == "Eughh") {
				Talk();
			}
			else if(action == "Hug") {
				Hug();
			}
			else if(action.Contains("Pendant")) {
				ShowPendant();
			}
			else {
				return EventResponse.Unhandled;
			}
			
			return EventResponse.Handled;
		}

		return EventResponse.Unhandled;
	}

	void Update() {
		if(Director.BlockControl) return;
		if(Flags.DropsyHasGivenPendant) return;
		// Example: with the owner at x = 300, this fires for Dropsy at any x below 500, including
		// positions to the owner's left.
		if(Player.Dropsy.transform.position.x < transform.position.x + 200) YellAtClown();
	}

	void Talk() {
		if(Flags.DropsyHasGivenPendant) {
			manager.TalkingAnimation = "Talk";
			manager.controller.Play("Talk");
			thankYou.Play();
		}
		else {
			manager.TalkingAnimation = "Yell";
			manager.controller.Play("Yell");
			hateClowns.Play();
		}
	}

	void Hug() {
		if(Flags.DropsyHasGivenPendant) {
			manager.PlayCustom("Hug");
			Player.Dropsy.GetComponent<AnimationManager>().PlayCustom("Hug Success Side");

			Flags.HuggedCostumeShopOwner = true;
		}
		else {
			manager.TalkingAnimation = "No";
			hateClowns.Play();
			Player.FireEvent("Shrug");
		}
	}

	void YellAtClown() {
		Player.Dropsy.walker.Stop();
		// The camera snaps to the owner while he yells. The Finally hands the camera back to
		// Dropsy once the scared animation ends, before Dropsy walks to WalkOffPoint facing right.
		CameraSystem.ActiveInCutscene = false;
		CameraSystem.SnapTo(transform.position);

		Director.Enqueue(
			ScriptEvent.Do(() => {
				manager.TalkingAnimation = "Yell";
				hateClowns.Play();

				SoundPlayer.Play("Audio/Sounds/Dropsy/scared-1");
				Player.Dropsy.manager.PlayCustom("Scared");
			}).Until(Player.Dropsy.manager.NotPlayingCustom).Finally(() => {
				manager.TalkingAnimation = "Talk";
				CameraSystem.Follow(Player.Dropsy.transform, false);
			}),

			Player.Dropsy.walker.ScriptWalkTo(WalkOffPoint.position.x, WalkOffPoint.position.y, Directions.Right)
		);
	}

	void ShowPendant() {
		manager.TalkingAnimation = "No";
		hateClowns.Play();
		Player.FireEvent("Shrug");
	}
}
