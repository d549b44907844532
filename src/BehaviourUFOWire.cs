/*
 * Shows a wire as cut once the flag named by snippedFlagName is set. A flag already set at start
 * jumps to the last Cut frame, and a flag set later plays Cut from Update.
 */
using System;
using UnityEngine;

public class BehaviourUFOWire : MonoBehaviour {
	public AnimationController controller;
	public string snippedFlagName;

	void Awake() {
		if (controller == null) {
			controller = GetComponentInChildren<AnimationController>();
		}
	}

	void Start() {
		if (Flags.Get(snippedFlagName)) {
			controller.Play("Cut");
			controller.SkipToLastFrame();
		}
	}

	void Update() {
		// pretty sloppy update check but eh
		if (Flags.Get(snippedFlagName) && controller.CurrentName != "Cut") {
			controller.Play("Cut");
		}
	}
}
