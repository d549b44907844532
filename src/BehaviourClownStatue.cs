/*
 * Lets the statue pieces be placed only in order: a piece's flag is set only if the previous
 * piece's flag is set. An out-of-order piece falls through as unhandled and stays in the
 * inventory. Pieces 1 to 3 reopen the closeup with a discovery sound; piece 4 closes it, plays a
 * solve sound and checks an achievement.
 */
using UnityEngine;

public class BehaviourClownStatue : MonoBehaviour, IHandleEvents {
	public Transform closeup;

	void Awake() {}

	void Start () {}

	void Update () {}

	public EventResponse HandleEvent(string type, string action) {
		if (type != @"Arrive") {
			return EventResponse.Unhandled;
		}

		if (action == @"Click") {
			CloseupWindow.Show(closeup);
			return EventResponse.Handled;
		}

		// Part 1 has no prerequisite, so it is accepted whenever it is offered.
		if (action == @"Statue Part 1") {
			Flags.PlacedStatuePiece1 = true;
		} else if (action == @"Statue Part 2" && Flags.PlacedStatuePiece1) {
			Flags.PlacedStatuePiece2 = true;
		} else if (action == @"Statue Part 3" && Flags.PlacedStatuePiece2) {
			Flags.PlacedStatuePiece3 = true;
		} else if (action == @"Statue Part 4" && Flags.PlacedStatuePiece3) {
			Flags.PlacedStatuePiece4 = true;
			CloseupWindow.Close();
			SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
			Inventory.Remove(action);
			Achievements.CheckFamilyReunion();
			return EventResponse.Handled;
		} else return EventResponse.Unhandled;

		CloseupWindow.Show(closeup);
		SoundPlayer.Play("Audio/Sounds/UISounds/incidental-discovery");
		Inventory.Remove(action);
		return EventResponse.Handled;
	}
}
