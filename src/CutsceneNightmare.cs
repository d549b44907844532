/*
 * Fades the scene in and, only the first time, snaps the camera left and walks Dropsy in while he
 * is scared.
 */
using UnityEngine;

public class CutsceneNightmare : MonoBehaviour
{
	void Start()
	{
		ScreenFader.FadeIn ();
	}

	void Update () 
	{
		if(!Flags.FirstDreamSequence)
		{
			Flags.FirstDreamSequence = true;

			CameraSystem.SnapTo(-380,0);

			Director.Enqueue(
				Player.Dropsy.walker.ScriptWalkTo(-460, -55),
				Player.Dropsy.walker.ScriptTurnTo(Directions.Right),
				1,
				Player.Dropsy.walker.ScriptWalkTo(-420, -55),
				1);

			Player.Dropsy.EnqueueScared();
		}
	}


	
}
