/*
 * Shows the shed and grate to match the Eughh wire flag: intact with the grate hidden before the
 * cut, broken and wireless after it. When the flag turns on during play, a single Director scene
 * follows the shed, plays its pop and the grate break, then releases the crab kid.
 */
using System;
using UnityEngine;

public class BehaviourUFOShed : MonoBehaviour {
	public AnimationController shedController;
	public AnimationController grateController;

	public AnimationController wireController;
	public SpriteRenderer wireSprite;

	bool hasPlayedCutscene;

	public BehaviourUFOCrabKid crabKid;

	void Start() {
		// no wire cut - start shed at default
		if (!Flags.UFO_WireEughh_Cut) {
			grateController.gameObject.SetActive(false);
		} else {
			grateController.Play("Broken");
			shedController.Play("Wireless");
			// Marking the scene as played here keeps Update from replaying it on a load where the
			// wire is already cut.
			hasPlayedCutscene = true;
		}
	}

	void Update() {
		if (Flags.UFO_WireEughh_Cut && !hasPlayedCutscene) {
			// play baby escape animation
			hasPlayedCutscene = true;
			PlayBabyEscapeCutscene();
		}
	}

	void PlayBabyEscapeCutscene() {
		Director.Enqueue(
			ScriptEvent.Do(() => {
				CameraSystem.Follow(shedController.transform, false);
			}),
			1,
				shedController.ScriptPlay("Pop", () => {
					shedController.Play("Wireless");
					grateController.gameObject.SetActive(true);
				}),
			1,
				grateController.ScriptPlay("Break"),
			1,
			ScriptEvent.Do(() => {
				CameraSystem.Unfollow();
				crabKid.gameObject.SetActive(true);
				crabKid.EscapeSmokingGenerator();
			})
		);
	}
}
