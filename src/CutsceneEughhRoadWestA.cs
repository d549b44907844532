/*
 * Once Eughh is available and neither the statue sniff nor the first statue piece has happened,
 * queues a single scene. Dropsy walks up, Eughh walks to (139, 50) and sniffs, then walks down to
 * (135, -30) and leaves the party.
 */
using UnityEngine;

public class CutsceneEughhRoadWestA : MonoBehaviour
{
	private AnimationController controller;


	void Awake()
	{
		controller = gameObject.GetComponentInChildren<AnimationController>();
	}


	// Update is called once per frame
	void Update()
	{
		if (Eughh.IsAvailable && !Flags.EughhHasSniffedStatue && !Flags.DropsyHasStatuePiece1) {EughhSmellsStatue(); }
	}

	void EughhSmellsStatue()
	{
		// Set first so Update cannot queue the scene again.
		Flags.EughhHasSniffedStatue = true;
		Eughh eughh = Player.Eughh;
		AnimationManager eughhManager = eughh.GetComponent<AnimationManager> ();
		eughh.shouldFollow = false;

		Director.Enqueue (
			ScriptEvent.Do(() => {
				Player.Dropsy.walker.WalkTo (150f, 70f, Directions.Down);
			}),
			eughh.walker.ScriptWalkTo (139f, 50, Directions.Left).Finally(() => {
				eughhManager.PlayCustom ("Sniff");
			}),
			2f, 
			ScriptEvent.Do(() => {
				eughhManager.StopCustom ();
				eughh.walker.WalkTo (135f, -30f, Directions.Down);
			}),
			2f,
			ScriptEvent.Do(() => {
				Eughh.IsAvailable = false;
				eughh.Enabled = false;
			})
		);
	}
}
