/*
 * Gameboy kid who runs away when Dropsy comes within 80 units of him on either side. Update keeps
 * him facing Dropsy. RunAway sets GameboyKidRanAway, stops Dropsy, and queues dialogue, screams, a
 * walk off through an exit and Dropsy's sad sigh. The exit depends on the side and the scene, and
 * Start removes the kid once he has run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BehaviourGameboyKid : MonoBehaviour {
	AnimationManager manager;
	AnimationController controller;
	Walker walker;

	void Start() {
		manager = GetComponent<AnimationManager>();
		controller = GetComponentInChildren<AnimationController>();
		walker = GetComponent<Walker>();

		if(Flags.GameboyKidRanAway) Destroy(gameObject);
	}

    void Update() {
		var dropsyPosX = Player.Dropsy.transform.position.x;
		var selfPosX = transform.position.x;

		if(!Flags.GameboyKidRanAway) {
			walker.SetDirection(dropsyPosX > selfPosX ? Directions.Right : Directions.Left);

			// Example: with the kid at x = 500, Dropsy at 430 sends him to the first exit and
			// Dropsy at 560 to the second. Dropsy at exactly 420, 500 or 580 triggers neither.
			if(dropsyPosX < selfPosX && dropsyPosX > selfPosX-80) {
				RunAway(GameObject.Find(SceneManager.GetActiveScene().name == "City Main" ? "Exit to City Playground" : "Exit to City Main").transform);
			}
			if(dropsyPosX > selfPosX && dropsyPosX < selfPosX+80) {
				RunAway(GameObject.Find(SceneManager.GetActiveScene().name == "City Main" ? "Exit to Road West D" : "Exit to Forest Sad Tree").transform);
			}
		}
	}

	void RunAway(Transform exit) {
		// Setting the flag first keeps Update from calling RunAway again on later frames.
		Flags.GameboyKidRanAway = true;
		Player.Dropsy.walker.Stop();

		var point = exit.Find("WalkOffPoint");

		Director.Enqueue(
			ScriptEvent.Do(() => Dialogue2.Play("Dropsy Is Scary", gameObject)),
			0.3,
			SoundPlayer.ScriptPlay("Audio/Sounds/Characters/People Speech/littlekid-7"),
			1.5,
			SoundPlayer.ScriptPlay("Audio/Sounds/Characters/People Speech/littlekid-scream-long"),
			walker.ScriptWalkTo(point.position, Directions.None, () => Destroy(gameObject)),
			Player.Dropsy.walker.ScriptTurnTo(
				Directions.DownRight,
				() => {
					Player.Dropsy.manager.PlayCustom("Sad Sigh");
					Dropsy.SoundSad();
				}
			)
		);
	}
}
