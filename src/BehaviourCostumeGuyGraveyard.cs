/*
 * Costume shop owner in the graveyard: giving him the pendant sets DropsyHasGivenPendant, removes
 * it from the inventory and starts his pocketwatch dialogue. Update resets his idle and talk
 * animations from that flag every frame, and hugs succeed only once it is set. Two other items get
 * their own reaction lines.
 */
using UnityEngine;

public class BehaviourCostumeGuyGraveyard : MonoBehaviour, IHandleEvents {
	AnimationManager manager;

	void Start() {
		manager = GetComponent<AnimationManager>();
	}

	void Update() {
		if(Flags.DropsyHasGivenPendant) {
			manager.IdleAnimation = "Idle Happy";
			manager.TalkingAnimation = "Talk Happy";
		}
		else {
			manager.IdleAnimation = "Idle";
			manager.TalkingAnimation = "Talk";
		}
	}

    public EventResponse HandleEvent(string type, string action) {
		if(type == "Arrive") {
			if(action == "Pendant") {
				Director.Enqueue(
					Player.Dropsy.ScriptGiveItem("Pendant"),
					ScriptEvent.Do(() => {
						Flags.DropsyHasGivenPendant = true;
						Inventory.Remove("Pendant");
					}),
					Dialogue2.ScriptPlay("My Pocketwatch?", gameObject)
				);
			}
			else if(action == "Hug" && Flags.DropsyHasGivenPendant) {
				Director.Enqueue(
					ScriptEvent.Do(() => manager.PlayCustom("Hug")),
					0.1f,
					ScriptEvent.Do(() => Player.Dropsy.GetComponent<AnimationManager>().PlayCustom("Hug Success Side")),
					1f,
					ScriptEvent.Do(() => Flags.HuggedCostumeShopOwner = true)
				);
			}
			else if(action == "Birdy's Mom") {
				Director.Enqueue(
					Player.Dropsy.ScriptGiveItem("Birdy's Mom"),
					Dialogue2.ScriptPlay("Reaction Birdy's Mom", gameObject)
				);
			}
			else if(action == "Eughh") {
				Director.Enqueue(
					Dialogue2.ScriptPlay("Reaction Eughh", gameObject)
				);
			}
			else {
				return EventResponse.Unhandled;
			}

			return EventResponse.Handled;
		}

		return EventResponse.Unhandled;
	}
}
