/*
 * Stages dad leaving the toilet and riding off with Dropsy, once, when dad has gone to work again.
 * Start swaps dad's walk, talk and idle animations for the sick set. Play places everyone and
 * hides dad. It then queues the cough, dad's exit, his line, both walks to the motorcycle, the
 * ride off screen and the change to the desert road.
 */
using UnityEngine;

public class CutsceneMotorcyleToilet : MonoBehaviour 
{
	GameObject dad;
	AnimationManager dadManager;
	SpriteRenderer dadRenderer;
	Walker dadWalker;

	Transform motorcycle;

	void Start () 
	{
		motorcycle = GameObject.Find ("Motorcycle").transform;
		dad = GameObject.Find ("Dad");
		dadRenderer = dad.GetComponentInChildren<SpriteRenderer> ();
		dadWalker = dad.GetComponent<Walker> ();
		dadManager = dad.GetComponent<AnimationManager> ();

		dadManager.WalkingAnimation = "Work Sick Walk";
		dadManager.TalkingAnimation = "Work Sick Talk";
		dadManager.IdleAnimation = "Work Sick Idle";
	}

	void Update () 
	{
		if(Flags.DadGoneToWorkAgain && !Flags.DadHasUsedToilet)
		{
			Play ();
			return;
		}
	}

	void Play()
	{
		Flags.DadHasUsedToilet = true;

		Player.Dropsy.transform.position = new Vector3(-15, 125, 0);
		Player.Eughh.transform.position = new Vector3(78, 144, 0);
		Player.Dropsy.walker.Stop ();

		dad.transform.position = new Vector3(60, 149, 0);
		dadWalker.SetDirection (Directions.Left);
		// Dad stays hidden until the Exit Potty step turns his renderer back on.
		dadRenderer.enabled = false;
		motorcycle.position = new Vector3(-40, 131, 0);

		CameraSystem.SnapTo(new Vector3(0,500,0));

		Director.Enqueue(
			0.1f,
			ScreenFader.ScriptFadeIn(),
			2f,
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/misc new sounds/dadcough-inportapotty"),
			3f,
			ScriptEvent.Do(()=>
				{
					// The Until on this step holds the queue until the custom Exit Potty animation
					// stops playing.
					dadRenderer.enabled = true;
					dadManager.controller.flipped = true;
					dadManager.PlayCustom("Exit Potty");
				}).Until (dadManager.NotPlayingCustom),
			0.5f,
			Dialogue2.ScriptPlay("Sick", dad),
			0.5f,
			dadWalker.ScriptWalkTo (motorcycle.position + new Vector3(-40, -5, 0)),
			0.1f,
			Player.Dropsy.walker.ScriptWalkTo (motorcycle.position + new Vector3(70, -5, 0), Directions.Up),
			ScriptEvent.Do(()=>
				{
					// Riders and dad are hidden once they reach the bike, leaving only the
					// motorcycle animation. The bike then moves left at 100 units per second from
					// x = -40 to past -300, about 2.6 s.
					Player.Dropsy.GetComponentInChildren<SpriteRenderer>().enabled = false;
					Player.Eughh.GetComponentInChildren<SpriteRenderer>().enabled = false;
					dadRenderer.enabled = false;

					SoundPlayer.Play ("Audio/Sounds/World SFX/motorcycle");
					motorcycle.transform.GetComponentInChildren<AnimationController> ().Play ("Dad Dropsy Work Start");
				}),
			0.5f,
			ScriptEvent.Repeat(()=>
				{
					motorcycle.position += new Vector3(-100 * Time.deltaTime, 0, 0);
				}).Until(()=> {return motorcycle.position.x < -300;}),
			ScreenFader.ScriptFadeOut(),
			3,
			ScriptEvent.Do(()=>
				{	
					SceneBridge.ChangeToScene("Desert Road");
				}),
			ScreenFader.ScriptFadeIn()
		);
	}
}
