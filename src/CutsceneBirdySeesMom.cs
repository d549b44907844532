/*
 * Watches the story flags each frame. The first time Dropsy has Birdy's mom while control is free,
 * it queues a one-off scene: Birdy stops following, cries beside Dropsy, walks back and forth, and
 * then rejoins the party.
 */
using UnityEngine;

public class CutsceneBirdySeesMom : MonoBehaviour
{

	// character reference vars
	private AnimationController controller;


	// Start is called before the first frame update
	void Start()
	{

		// get character components
		controller = gameObject.GetComponentInChildren<AnimationController> ();
	}


	// Update is called once per frame
	void Update()
	{

		// scripted event : birdy sees mom
		if (!Director.BlockControl && Flags.DropsyHasBirdysMom && !Flags.BirdyHasCried) {BirdyCries();}
	}



	void BirdyCries()
	{

		// The flag is set before anything is queued, so the Update test fails on the next frame
		// and the scene is queued only once.
		Flags.BirdyHasCried = true;
		AnimationManager birdyanim = Player.Birdy.GetComponent<AnimationManager> ();
		CloseupWindow.Close ();

		// The ScriptWalkTo targets use Dropsy's position at the moment Enqueue is called, but the
		// first Do step reads Dropsy's position only when that step runs.
		Director.Enqueue (
			ScriptEvent.Do (() => {
				Player.Birdy.shouldFollow = false;
				Player.Birdy.walker.WalkTo (Player.Dropsy.transform.position.x - 50f, Player.Dropsy.transform.position.y, Directions.Right);
				}),
			Player.Dropsy.walker.ScriptTurnTo (Directions.Left),
			birdyanim.ScriptedPlayCustom ("Help"),
			Dialogue2.ScriptPlay ("Mom...", GameObject.Find ("Birdy")),
			0.1f,
			birdyanim.ScriptedPlayCustom ("Help"),
			Dialogue2.ScriptPlay ("Sad", GameObject.Find ("Birdy")),
			2f,
			Player.Birdy.walker.ScriptWalkTo (Player.Dropsy.transform.position.x - 80f, Player.Dropsy.transform.position.y, Directions.Left),
			4f,
			Player.Birdy.walker.ScriptWalkTo (Player.Dropsy.transform.position.x - 40f, Player.Dropsy.transform.position.y, Directions.Right),
			birdyanim.ScriptedPlayCustom ("Help"),
			Dialogue2.ScriptPlay ("Bury Mom", GameObject.Find ("Birdy")),
			2f,
			ScriptEvent.Do (() => {
				Birdy.IsAvailable = true;
				Player.Birdy.Enabled = true;
				Player.Birdy.shouldFollow = true;
				birdyanim.StopCustom ();
			})
		);
	}

}
