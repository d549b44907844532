/*
 * Runs the crab parents, which exist only once the UFO has appeared and the bridge is extended.
 * This component handles every "Arrive" event: handing over the Crab Baby makes them happy, after
 * which hugs and thanks are possible; before that, they scare the current player. UFO_CrabsHappy
 * also shows the kid each frame.
 */
using UnityEngine;

public class BehaviourUFOCrabFamily : MonoBehaviour, IHandleEvents {

	public AnimationController momAnimations, dadAnimations;
	public Dialogue2 wheresTheKidDialogue, fuckOffDialogue, recieveKidDialogue, thanksDialogue;
	public GameObject kid;
	public PolyNav.PolyNavObstacle obstacle;

	void Awake() {
		if (!Flags.UFO_Appeared || !Flags.UFO_BridgeExtended) {
			// This is the opposite condition of BehaviourUFOCrabDad.Start, so the parents and the
			// lone crab never coexist.
			Destroy(transform.parent.gameObject);
		}
	}
	
	void Update() {
		kid.SetActive(Flags.UFO_CrabsHappy);
	}

	public EventResponse HandleEvent(string type, string action) {
		if (type == "Arrive") {
			if (action == "Crab Baby") {
				DropsyGivesBaby();
			}
			else if (Flags.UFO_CrabsHappy && action == "Hug") {
				// Hugs are only accepted after the baby has been returned; any other arrival then
				// plays the thanks line.
				DropsyHugsCrabs();
			}
			else if (Flags.UFO_CrabsHappy) {
				thanksDialogue.Play();
			}
			else {
				CrabsGetAngry();
			}
			return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}
	
	void CrabsGetAngry() {
		SoundPlayer.Play("Audio/Sounds/Characters/scarybird");
		fuckOffDialogue.Play();
		Player.Current.EnqueueScared();
	}

	void DropsyHugsCrabs() {
		Director.Enqueue(
			ScriptEvent.Do(delegate {
				Player.Dropsy.manager.PlayCustom("Hug Success Side");
				momAnimations.Play("Hugged", delegate { momAnimations.Play("Idle"); }, -1);
				dadAnimations.Play("Hugged", delegate { dadAnimations.Play("Idle"); }, -1);
				Flags.HuggedMutantCrabs = true;
			})
		);
	}
	
	void DropsyGivesBaby() {
		Director.Enqueue(
			ScriptEvent.Do(Player.Dropsy.GiveItem, "Crab Baby").Until(Player.Dropsy.manager.NotPlayingCustom),
			ScriptEvent.Do(Inventory.Remove, "Crab Baby"),
			ScriptEvent.Do(delegate {
				Flags.UFO_CrabsHappy = true;
			}),
			SoundPlayer.ScriptPlay("Audio/Sounds/UISounds/incidental-puzzlesolve"),
			recieveKidDialogue.ScriptPlay()
		);
	}
}
