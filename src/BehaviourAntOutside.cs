/*
 * Plays a one-time opening-night scene. Start destroys the object unless it is opening night and
 * the ant has not yet spoken. Otherwise the first Update marks that as done, removes the clown car
 * and queues dialogue that ends with the ant walking off.
 */
using UnityEngine;

public class BehaviourAntOutside : MonoBehaviour {
	Walker walker;
	AnimationManager manager;

	void Start() {
		walker = GetComponent<Walker>();
		manager = GetComponent<AnimationManager>();

		if (!Flags.OpeningNight || Flags.AntToldDropsyToPerform) {
			Destroy(gameObject);
		}
	}

	void Update () {
		if (Flags.OpeningNight && !Flags.AntToldDropsyToPerform) {
			TellDropsyToPerform();
		}
	}

	void TellDropsyToPerform() {
		// This flag is set first so the Update check fails on later frames and the sequence is
		// queued only once.
		Flags.AntToldDropsyToPerform = true;
		Flags.DropsyHasClownCar = false;
		Destroy(GameObject.Find("Clown Car"));
		manager.IdleAnimation = "Idle Happy";
		manager.TalkingAnimation = "Welcome";

		Director.Enqueue(
			Player.Dropsy.walker.ScriptTurnTo(Directions.DownRight),
			1,
			Dialogue2.ScriptPlay("Today Is Opening Day", gameObject),
			1,
			ScriptEvent.Do(() => { manager.TalkingAnimation = "Talk"; }),
			Dialogue2.ScriptPlay("Get Your Shit Together", gameObject),
			1,

			walker.ScriptWalkTo(180f, -140f)
		);
	}
}
