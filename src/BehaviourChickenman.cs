/*
 * Drives the bird-masked man through three states kept in flags. Before the argument he refuses
 * hugs and walks off, which sets BirdmanGoneToArgue. In the costume shop the clerk yells at him
 * and he leaves, which sets BirdmanArgued. After that, a hug makes him ditch the mask and storm
 * off. Start destroys him wherever the flags say he should not be, and Update switches his idle
 * and walk animations to match the state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BehaviourChickenman : MonoBehaviour, IHandleEvents {
	Walker walker;
	AnimationManager manager;

	void Start() {
		manager = GetComponent<AnimationManager>();
		walker = GetComponent<Walker>();
		
		// He is destroyed if the mask is gone; in City North if he has left to argue but not yet
		// argued; and in City Costume Shop unless he has left to argue and not yet argued. The &&
		// in the last term binds before ||, so it reads as (!GoneToArgue || Argued) && scene is
		// the shop.
		if(
			Flags.BirdmanDitchedMask ||
			(Flags.BirdmanGoneToArgue && !Flags.BirdmanArgued && SceneManager.GetActiveScene().name == "City North") ||
			(!Flags.BirdmanGoneToArgue || Flags.BirdmanArgued) && SceneManager.GetActiveScene().name == "City Costume Shop"
		) Destroy(gameObject);

		if(SceneManager.GetActiveScene().name == "City Costume Shop") {
			gameObject.GetComponentInChildren<DayNightTint>().enabled = false;
		}
	}

    void Update() {
		if(Flags.BirdmanArgued) {
			manager.IdleAnimation = "Smoke";
		}
		if(Flags.BirdmanDitchedMask) {
			manager.WalkingAnimation = "Storm";
		}
		// Together with Start, this fires only in the shop, in the single state where he exists
		// there. GetYelledAt ends by destroying him and setting BirdmanArgued, so he is removed
		// from the shop on later visits.
		if(Flags.BirdmanGoneToArgue && !Flags.BirdmanDitchedMask && SceneManager.GetActiveScene().name == "City Costume Shop" && !Director.BlockControl) {
			GetYelledAt();
		}
	}

    public EventResponse HandleEvent(string type, string action) {
		if(type == "Arrive" && action == "Hug") {
			if(!Flags.BirdmanArgued) RefuseHug();
			else GetHugged();
			return EventResponse.Handled;
		}
		if(type == "Arrive" && action == "Click") {
			Squawk();
			return EventResponse.Handled;
		}

		return EventResponse.Unhandled;
	}

	void Squawk() {
		if(!Flags.BirdmanArgued)
			Director.Enqueue(
				Dialogue2.ScriptPlay("Dislike Clown Hugs", gameObject),
				ScriptEvent.Do(() => Toolbar.FlashIcon("Hug")),
				3.0
			);
		else
			Director.Enqueue(
				Dialogue2.ScriptPlay("Hate Clown Hugs", gameObject),
				ScriptEvent.Do(() => Toolbar.FlashIcon("Hug")),
				3.0
			);
	}

	void RefuseHug() {
		var exit = GameObject.Find("Exit to City Costume Shop").transform.Find("WalkOffPoint");

		Director.Enqueue(
			ScriptEvent.Do(() => {
				manager.PlayCustom("Avoid");
				Player.Dropsy.manager.PlayCustom("Hug Stumble", null, 19, () => Dropsy.SoundSad());
			}).Until(Player.Dropsy.manager.NotPlayingCustom),
			manager.ScriptedPlayCustom("Sigh"),
			walker.ScriptWalkTo(exit.position, Directions.None, () => {
				Destroy(this.gameObject);
				Flags.BirdmanGoneToArgue = true;
			}),
			1.0
		);
		Player.Dropsy.EnqueueShrug();
	}

	void GetYelledAt() {
		var point = new Vector3(144, 22);
		walker.SetDirection(Directions.Left);
		CameraSystem.Follow(transform, true);

		var clerk = GameObject.Find("Costume Shop Clerk");
		var yell = Dialogue2.Find("Yell At Employee", clerk);
		var clerkManager = clerk.GetComponent<AnimationManager>();

		Director.Enqueue(
			Dialogue2.ScriptPlay("Hate Clown Hugs", gameObject),
			ScriptEvent.Do(() => {
				clerkManager.TalkingAnimation = "Yell";
				yell.Play();
			}).Until(yell.IsFinished),
			Dialogue2.ScriptPlay("Hate Clowns", gameObject),
			ScriptEvent.Do(() => {
				clerkManager.TalkingAnimation = "Yell";
				yell.Play();
			}).Until(yell.IsFinished).Finally(() => {
				clerkManager.TalkingAnimation = "Talk";
			}),
			manager.ScriptedPlayCustom("Sigh"),
			walker.ScriptWalkTo(point, Directions.None, () => {
				Destroy(gameObject);
				Flags.BirdmanArgued = true;
				CameraSystem.Follow(Player.Dropsy.transform, false);
			})
		);
	}

	void GetHugged() {
		var exit = GameObject.Find("BirdmanExitPoint").transform;

		Director.Enqueue(
			ScriptEvent.Do(() => {
				manager.PlayCustom("Hugged");
				Dropsy.SoundHug();
				Player.Dropsy.manager.PlayCustom("Hug Success Side");
			}).Until(Player.Dropsy.manager.NotPlayingCustom),
			manager.ScriptedPlayCustom("Angry", () => {
				Flags.BirdmanDitchedMask = true;
				Flags.HuggedBirdman = true;
				walker.WalkTo(exit.position, Directions.None, () => Destroy(this.gameObject));
			}),
			SoundPlayer.ScriptPlay("Audio/Sounds/Characters/People Speech/man-yell-loop"),
			ScriptEvent.Do(() => Dropsy.SoundDelighted()),
			Player.Dropsy.manager.ScriptedPlayCustom("Dance")
		);
	}
}
