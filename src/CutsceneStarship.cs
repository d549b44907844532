/*
 * Starts the scene with Dropsy stunned at the left end and the clock on day, then runs the
 * elevator ride when he walks to the shaft. The pad is moved into place once Dropsy passes x =
 * 510. The ride is queued whenever he is past x = 320 and below y = 0, and the director is not
 * blocking control.
 */
using UnityEngine;

public class CutsceneStarship : MonoBehaviour 
{
	PolyNav.PolyNavObstacle shaftObstacle;
	Transform elevatorPad;
	bool stepped;


	void Start () 
	{
		shaftObstacle = GameObject.Find ("Shaft Obstacle").GetComponent<PolyNav.PolyNavObstacle> ();
		elevatorPad = GameObject.Find ("Elevator Pad").transform;
		Player.Dropsy.transform.position = new Vector3 (-112f, -64f, 0);
		Player.Dropsy.walker.SetDirection (Directions.Right);

		CameraSystem.Follow (Player.Dropsy.transform, false);

		Director.Enqueue (
			ScreenFader.ScriptFadeIn (),
			Player.Dropsy.manager.ScriptedPlayCustom ("Stunned"),
			1
		);

		Clock.SkipForwardTo(TimeOfDay.Day);
	}

	void Update()
	{
		if (Player.Dropsy.transform.position.x > 510 && !stepped) 
		{
			elevatorPad.transform.position = new Vector3 (533f, -75f, 1);
			stepped = true;
		}

		if (Player.Dropsy.transform.position.x > 320 && Player.Dropsy.transform.position.y < 0 && !Director.BlockControl) 
		{
			Director.Enqueue (
				Player.Dropsy.walker.ScriptWalkTo (530f, -50f),
				2,
				ScriptEvent.Do (() => {
					shaftObstacle.enabled = false;
					Player.Dropsy.transform.position = new Vector3 (530f, -50f, 0);
				}).ThenRepeat (
					() => {
						// The pad rises 50 units per second with Dropsy 25 units above it. From y
						// = -75 to 386 this takes about 9.2 s, with the shaft obstacle disabled
						// meanwhile.
						elevatorPad.position = new Vector3 (533f, elevatorPad.position.y + Time.deltaTime * 50, 1);
						Player.Dropsy.transform.position = new Vector3 (530f, elevatorPad.position.y + 25f, 0f);

						if(elevatorPad.position.y > 50)
							Player.Dropsy.walker.TurnTo(Directions.Up);
					}
				).Until (
				() => {
					return elevatorPad.position.y >= 386;	
				}
				).Finally (
				() => {
					shaftObstacle.enabled = true;
					elevatorPad.position = new Vector3 (533f, 386f, 1);
					Player.Dropsy.transform.position = new Vector3 (530f, 411f, 0);
				}
			));
		}
	}
}
