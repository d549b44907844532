/*
 * Plays the father showing Dropsy the shed. Once DadHasShownShed is set, the dad is hidden;
 * otherwise leaving through the exit runs GoToBed, a queued sequence through the sleeping scene
 * and back to the living area. The exit only appears three seconds after this object wakes.
 */
using UnityEngine;

public class BehaviourDadShed : MonoBehaviour
{
	private Walker walker;
	private GameObject exit;
	private float timer;
	
	void Awake ()
	{
		walker = GetComponent<Walker>();
		exit = GameObject.Find("Exit to BigTop Outside");
		timer = 0;
		
		if (Flags.DadHasShownShed)
		{
			gameObject.SetActive(false);
		}
		else 
		{
			// Returning true from the hook is taken here to mean the normal exit is replaced by
			// GoToBed.
			exit.GetComponent<SceneBridge>().ExitHook += () => {
				GoToBed();
				return true;
			};
		}
	}
	
	void Update ()
	{
		timer += Time.deltaTime;
		// Keeps the exit inactive for the first three seconds; after that it is re-enabled every
		// frame.
		exit.SetActive(timer > 3);
	}
	
	void GoToBed ()
	{
		Flags.DadHasShownShed = true;
		Player.Dropsy.walker.Stop();

		// Any running sequence is cancelled first; if control is still blocked afterwards, nothing
		// is queued.
		Director.Cancel();
		if (Director.BlockControl) return;

		Director.Enqueue(
			Dialogue2.ScriptPlay("Let's Go To Bed", gameObject),
			0.5,
			ScriptEvent.Do(() =>
				{
					// The dad's walk isn't waited on; half a second later Dropsy walks to the same
					// spot.
					walker.WalkTo(168, -28);
				}),
			0.5,
			Player.Dropsy.walker.ScriptWalkTo(168, -28),
			ScreenFader.ScriptFadeOut(),
			2,
            ScriptEvent.Do(() =>
                {
                    // Placement stays blocked through both scene changes until the final switch,
                    // which also sets Bed.ShouldWakeUp.
                    SceneBridge.BlockPlacement = true;
                    SceneBridge.ChangeToScene("Dropsy Sleeping");
                    Clock.SkipForwardTo(TimeOfDay.Night);
				}),
			ScreenFader.ScriptFadeIn(),
            ScriptEvent.Do(() =>
				{
					CameraSystem.SnapTo(GameObject.Find("Dropsy Asleep"));
				}),
			8,
			ScreenFader.ScriptFadeOut(),
			2,
            ScriptEvent.Do(() =>
				{
                    Clock.SkipForwardTo(TimeOfDay.Night);
					SceneBridge.ChangeToScene("Bigtop Shed Interior");
				}),
			1,
			ScreenFader.ScriptFadeIn(),
            ScriptEvent.Do(() =>
				{
					CameraSystem.SnapTo(GameObject.Find("Exit to BigTop Outside"));
				}),
			2,
            ScriptEvent.Do(() =>
                {
					GameObject.Find("Door").GetComponent<AnimationController>().Play("Robot");
				}),
			6,
			ScreenFader.ScriptFadeOut(),
			3,
            ScriptEvent.Do(() =>
				{
					Flags.OpeningNight = true;
					SceneBridge.BlockPlacement = false;
					Bed.ShouldWakeUp = true;
					SceneBridge.ChangeToScene("Bigtop Living Area");
				}),
			1
		);
	}
}
