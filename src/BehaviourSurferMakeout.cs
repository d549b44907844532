/*
 * Each time the current animation finishes, picks the next one: Kiss with a one-in-ten chance,
 * since Random.Range(0, 10) returns 0 to 9, and Idle otherwise.
 */
using UnityEngine;

public class BehaviourSurferMakeout : MonoBehaviour {
	AnimationController animController;

	void Start() {
		animController = gameObject.GetComponentInChildren<AnimationController>();
	}

	void Update () {
		if (animController.HasFinished()) {
			animController.Play((Random.Range(0, 10) == 0)? "Kiss" : "Idle");
		}
	}
}
