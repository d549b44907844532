/*
 * On scene start, hides the listed objects and queues a cutscene. The camera follows the crab to
 * the exit, the screen fades and the scene changes to the museum exhibit. Dropsy and any enabled
 * companions are then moved to the static DropsyPosition before the fade back in.
 */
using UnityEngine;
public class BehaviourCrabEscapeCutscene : MonoBehaviour {

	// Variables
	public Walker crabWalker;
	public Transform exitPoint;
	public GameObject[] thingsToHide;
	/// <summary>
	/// This is read after the scene change to place Dropsy and the enabled companions; this class
	/// never writes it.
	/// </summary>
	public static Vector3 DropsyPosition;

	void Start() {
		// Hide the stuff
		foreach (var thing in thingsToHide) {
			thing.SetActive(false);
		}
		
		Director.Enqueue(
			ScriptEvent.Do(() => {
				CameraSystem.SnapTo(crabWalker.transform.position);
				CameraSystem.Follow(crabWalker.transform, false);
				SceneBridge.BlockPlacement = true;
			}),
			crabWalker.ScriptWalkTo(exitPoint),
			ScreenFader.ScriptFadeOut(),
			2,
			ScriptEvent.Do(() => SceneBridge.ChangeToScene("Beach Museum Exhibit")),
			ScriptEvent.Do(() => {
				// BlockPlacement stays true across the scene change and is cleared here, just
				// before the characters are placed by hand.
				SceneBridge.BlockPlacement = false;
				Player.Dropsy.transform.position = DropsyPosition;
				if (Player.Eughh.Enabled) {
					Player.Eughh.transform.position = DropsyPosition;
				}
				if (Player.Birdy.Enabled) {
					Player.Birdy.transform.position = DropsyPosition;
				}
				if (Player.Mousy.Enabled) {
					Player.Mousy.transform.position = DropsyPosition;
				}
				CameraSystem.SnapTo(Player.Dropsy.transform.position);
				CameraSystem.Follow(Player.Dropsy.transform, false);
			}),
			ScreenFader.ScriptFadeIn(),
			2
		);
	}
}
