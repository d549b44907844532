/*
 * Makes Eughh available on entry unless he has already got lost. While Dropsy lacks the first
 * statue piece, it pins Eughh every frame at (70, -65), sniffing, with following turned off.
 */
using UnityEngine;

public class CutsceneEughhAncientForest : MonoBehaviour
{
	private AnimationController controller;


	// Start is called before the first frame update
	void Start()
	{
		controller = gameObject.GetComponentInChildren<AnimationController>();
		if (!Flags.EughhGotLost) {
			Eughh.IsAvailable = true;
			Player.Eughh.Enabled = true;
		}
	}


	void Update()
	{
		Eughh eughh = Player.Eughh;
		AnimationManager eughhanim = Player.Eughh.GetComponent<AnimationManager> ();

		//Scripted event: Eughh smells the pieces of the statue
		if (!Flags.DropsyHasStatuePiece1) {
			// These settings are reapplied every frame, so anything that moves Eughh or stops the
			// Sniff is overridden until the statue piece flag is set.
			eughh.shouldFollow = false;
			eughhanim.PlayCustom ("Sniff");
			eughh.transform.position = new Vector3 (70f, -65f, 0f);
		}
	}

	void EughhSmellsStatue()
	{

		Eughh eughh = Player.Eughh;
		AnimationManager eughhanim = Player.Eughh.GetComponent<AnimationManager> ();
		Flags.EughhSmellsStatue = true;
		Director.Enqueue (
			ScriptEvent.Do (() => {
				eughh.shouldFollow = false;
				eughhanim.PlayCustom ("Sniff");
			}),
			eughh.transform.position = new Vector3 (70f, -65f, 0f)); 
	}
}
