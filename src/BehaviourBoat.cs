/*
 * Runs the boat crossing between Red Clay North and the island. Once the drummer has fixed the
 * engine, a click on the boat fades out and loads the boat trip scene. In that scene the boat
 * moves itself and the camera each frame, and past either end of its track it fades out and loads
 * the destination. The static boatingToIsland carries the direction across scene loads, and the
 * static Boating marks that a crossing is under way.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BehaviourBoat : MonoBehaviour, IHandleEvents {
	private Clickable clickable;

	private static bool boatingToIsland;
	private float x;

	public static bool Boating;

	void Awake() {
		clickable = GetComponent<Clickable>();

		// if in boat scene go to other direction
		if (RoomProperties.CurrentSceneName == "City North" || RoomProperties.PreviousSceneName == "City North") {
			boatingToIsland = true;
		} else {
			// Any previous scene other than the island's east side counts as heading to the
			// island.
			boatingToIsland = RoomProperties.PreviousSceneName != "Red Clay Island East";
		}

		// to other direction
		if (SceneManager.GetActiveScene().name == "Red Clay Boat Trip") {
			// The boat starts at one end and travels toward the other. Starting from 100 at 30
			// units per second, it passes -100 after about 6.7 seconds.
			x = boatingToIsland ? 100 : -100;
		}
	}

	void Update() {
		if (SceneManager.GetActiveScene().name == "Red Clay Boat Trip") {
			DoBoatTrip();
		}
	}

	public EventResponse HandleEvent(string type, string action) {
		switch (type) {
			case "Arrive":
				switch (action) {
					case "Click":
						if (Flags.DrummerFixedEngine) {
							StartBoat();
							return EventResponse.Handled;
						}
						break;
				}
				break;
		}
		return EventResponse.Unhandled;
	}

	void StartBoat() {
		CloseupWindow.Close();
		Cursor.Disable = true;
		boatingToIsland = RoomProperties.CurrentSceneName != "Red Clay Island East";
		Boating = true;
		Director.Enqueue(
			ScreenFader.ScriptFadeOut(),
			2f,
			ScriptEvent.Do(() => {
				if (SceneManager.GetActiveScene().name == "Red Clay North" && Clock.CurrentTime != TimeOfDay.Night) {
					Clock.SkipForwardTo(TimeOfDay.Dusk);
				}

				SceneBridge.ChangeToScene("Red Clay Boat Trip");
			}),
			ScreenFader.ScriptFadeIn()
		);
	}

	void DoBoatTrip() {
		Player.Dropsy.Enabled = false;
		if (Player.Eughh != null) {
			Player.Eughh.Enabled = false;
		}
		if (Player.Mousy != null) {
			Player.Mousy.Enabled = false;
		}
		if (Player.Birdy != null) {
			Player.Birdy.Enabled = false;
		}

		CameraSystem.Follow(transform, false);
		CameraSystem.Instant = true;

		// move boat
		if (boatingToIsland) {
			x -= Time.deltaTime * 30f;
		} else {
			x += Time.deltaTime * 30f;
		}
		transform.position = new Vector3(x, transform.position.y, transform.position.z);
		transform.localScale = new Vector3(boatingToIsland ? 1 : -1, 1, 1);

		// move camera
		CameraSystem.pos.x = x;

		// end boat ride if correct side
		if (x < -100 || x > 100) {
			EndScene();

			return;
		}
		Toolbar.ForceHide = true;
		Boating = true;
	}

	void EndScene() {
		// head back and disable boating flag
		CameraSystem.Instant = false;
		if (Director.BlockControl) {
			return;
		}

		// boat back
		Director.Enqueue(
			ScreenFader.ScriptFadeOut(),
			2f,
				ScriptEvent.Do(() => {
					if (boatingToIsland) {
						if (!Flags.HasSeenGenerator) {
							Clock.SkipForwardTo(TimeOfDay.Night);
						}
					}

					// Arriving at the island lands in the cabin when ForemanBoatTrip is set and in
					// Red Clay Island East otherwise; the other direction lands in Red Clay North.
					SceneBridge.ChangeToScene(boatingToIsland ?
						Flags.ForemanBoatTrip ? "Red Clay Island Cabin" : "Red Clay Island East"
						: "Red Clay North");
					Toolbar.ForceHide = false;
					Boating = false;
					Cursor.Disable = false;
				}),
			ScreenFader.ScriptFadeIn()
		);
	}
}
