/*
 * Dialling wand in the phone closeup. Each ClickButton appends a digit and queues the wand sliding
 * to the button and back around the button's action. It then checks whether the dialled digits
 * contain the competition number. A match while CalledRadioShow is unset clears the cursor action,
 * plays the win sound, closes the closeup and makes Dropsy dance.
 */
using UnityEngine;

public class BehaviourDiallingWand : MonoBehaviour {
	public static Vector3 worldPosition;
	public static Vector3 uiPosition;

	Vector3 initialPosition, targetPosition;
	float stepToTarget;
	bool hasWon, pressingButton;

	const string
		CompetitionPhoneNumber = "5559725",
		CompetitionSoundPath = "Audio/Sounds/World SFX/dropsy-youwon";

	void Start() {
		initialPosition = transform.localPosition;
		targetPosition = initialPosition;
	}

    void Update() {
		stepToTarget += Time.deltaTime * 10 * (pressingButton ? 1 : -1);
		// The step changes by 10 per second and is clamped to 0..1. At 60 fps it goes 0, 0.17,
		// 0.33 and so on, reaching the button in about 0.1 s, which matches the queued 0.1 delays.
		stepToTarget = stepToTarget > 1 ? 1 : stepToTarget < 0 ? 0 : stepToTarget;

		float step = Util.EaseEnds(stepToTarget, 1);
		transform.localPosition = initialPosition + (targetPosition - initialPosition) * step;
	}

	string numbersPressed = "";
	public void ClickButton(string number, Vector2 target, System.Action buttonPress) {
		numbersPressed += number;
		// The history is capped: at 21 digits the oldest 10 are dropped, leaving 11, which is
		// still enough to hold the 7-digit number if it was entered last.
		if(numbersPressed.Length > 20) numbersPressed = numbersPressed.Substring(10);

		Director.Enqueue(
			(System.Action)(() => {
				targetPosition = new Vector3(target.x, target.y, transform.localPosition.z);
				pressingButton = true;
			}),
			0.1,
			buttonPress,
			(System.Action)(() => pressingButton = false),
			0.1,
			(System.Action)(() => {
				if(!Flags.CalledRadioShow && numbersPressed.Contains(CompetitionPhoneNumber)) {
					WinCompetition();
				}
			})
		);
	}

	void WinCompetition() {
		Cursor.ClearAction();

		Director.Enqueue(
			1,
			(System.Action)(() => SoundPlayer.Play(CompetitionSoundPath)),
			4,
			(System.Action)(() => {
				Flags.CalledRadioShow = true;
				CloseupWindow.Close();
				SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
			}),
			1,
			(System.Action)(() => {
				Player.Dropsy.manager.PlayCustom("Dance");
				Dropsy.SoundDelighted();
			})
		);
	}
}
