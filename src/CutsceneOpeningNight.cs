/*
 * Plays the opening night circus act. Start caches the lift, podium and cover transforms. Outside
 * opening night it hides the three mutants; otherwise, if the act is not done, it stops the music
 * and drops the three lifts below their stops. Update queues Play once. Play chains walks, turns
 * and sounds with the Raise and Move methods as ScriptEvent.WaitFor conditions. Each of these
 * moves a transform by one frame's worth and returns true once it sits at its stop. The act ends
 * by jumping the clock to night and loading the circus video scene.
 */
using UnityEngine;

public class CutsceneOpeningNight : MonoBehaviour
{
	//Platforms
	Transform elevatorEughh, elevatorBirdy, elevatorMousy;
	Transform podium, coverEughh, coverBirdy, coverMousy;

	AnimationController controller;
	GameObject podiumdropsy;

	void Start()
	{
		GameObject.Find("UI Camera");

		elevatorEughh = GameObject.Find ("Elevator Eughh").transform;
		elevatorBirdy = GameObject.Find ("Elevator Birdy").transform;
		elevatorMousy = GameObject.Find ("Elevator Mousy").transform;
		podium = GameObject.Find("Podium").transform;
		coverEughh = GameObject.Find("Cover Eughh").transform;
		coverBirdy = GameObject.Find("Cover Birdy").transform;
		coverMousy = GameObject.Find("Cover Mousy").transform;

		controller = GetComponent<AnimationController> ();
		podiumdropsy = GameObject.Find("Dropsy On Podium");

		if(!Flags.OpeningNight)
		{
			GameObject.Find ("Mutant Eughh").SetActive(false);
			GameObject.Find ("Mutant Birdy").SetActive(false);
			GameObject.Find ("Mutant Mousy").SetActive(false);
			return;
		}

		if(!Flags.DoneCircusAct)
		{
			MusicPlayer.StopMusic();
			elevatorEughh.position = new Vector3 (-93f, -265f,15f);
			elevatorBirdy.position = new Vector3 (39f, -253,20f);
			elevatorMousy.position = new Vector3 (95f, -275f,15f);
		}



	}

	void Update () 
	{
		if (!Flags.OpeningNight) {
			// Outside opening night, the Obstacle component is switched off again every frame.
			var poly = GameObject.Find ("Obstacle").GetComponent<PolyNav.PolyNavObstacle> ();
			poly.enabled = false;
			return;
		}

		if(Flags.OpeningNight && !Flags.DoneCircusAct)
		{
			Play();
			return;
		}
	}

	bool RaiseDropsy()
	{
		var n = podium.position;
		// Rises 16 units per second. A frame that passes -44 overshoots, and the next frame clamps
		// to exactly -44, so the equality test can succeed.
		n.y = n.y < -44 ? n.y + Time.deltaTime*16 : -44;
		podium.position = n;
		return n.y == -44;
	}

	bool MoveCovers()
	{
		var n = coverEughh.position;
		var nb = coverBirdy.position;
		var nm = coverMousy.position;
		n.y = n.y > -85 ? n.y - Time.deltaTime*40 : -95;
		nb.y = nb.y > -73 ? nb.y - Time.deltaTime*40 : -90;
		nm.y = nm.y > -95 ? nm.y - Time.deltaTime*40 : -105;
		coverEughh.position = n;
		coverBirdy.position = nb;
		coverMousy.position = nm;
		// True only once all three covers have been set to their fixed end values in the same
		// call.
		return n.y == -95 && nb.y == -90 && nm.y == -105;

	}

	bool RaiseEughh()
	{
		var n = elevatorEughh.position;
		// From its start y of -265, this lift climbs 200 units at 30 per second, about 6.7 s. For
		// example, at -66 with a 0.1 s frame it reaches -63, and the next call sets -65 and
		// returns true.
		n.y = n.y < -65 ? n.y + Time.deltaTime*30 : -65;
		elevatorEughh.position = n;
		return n.y == -65;
	}

	bool RaiseBirdy()
	{
		var n = elevatorBirdy.position;
		n.y = n.y < -53 ? n.y + Time.deltaTime*30 : -53;
		elevatorBirdy.position = n;
		return n.y == -53;
	}

	bool RaiseMousy()
	{
		var n = elevatorMousy.position;
		n.y = n.y < -75 ? n.y + Time.deltaTime*30 : -75;
		elevatorMousy.position = n;
		return n.y == -75;
	}

	void Play()
	{
		// Setting the flag first keeps Update from queuing the act again on later frames.
		Flags.DoneCircusAct = true;

		CameraSystem.Follow (Player.Dropsy.transform, false);

		Director.Enqueue(
			Player.Dropsy.walker.ScriptWalkTo(-280, -68),
			1,
			Player.Dropsy.walker.ScriptTurnTo(Directions.DownLeft),
			1.5,
			Player.Dropsy.walker.ScriptTurnTo(Directions.Right),
			1.5,
			Player.Dropsy.walker.ScriptWalkTo(0, -60),
			1.5,
			Player.Dropsy.walker.ScriptTurnTo(Directions.Left),
			1.5,
			Player.Dropsy.walker.ScriptTurnTo(Directions.Right),
			1.5,
			Player.Dropsy.walker.ScriptTurnTo(Directions.DownRight),
			0.1,
			ScriptEvent.Do(()=>
			{
				// Dropsy's own sprite is hidden and the separate podium figure is shown for the
				// reveal.
				podiumdropsy.GetComponent<SpriteRenderer>().enabled = true;
				Player.Dropsy.spriteRenderer.enabled = false;

				Player.Dropsy.walker.TurnTo(Directions.Down);
			}),
			1.5,
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/finalsounds-skyscraper-lab-tube-rising"),
			ScriptEvent.WaitFor(RaiseDropsy),
			1.5,
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/mine and tram sounds/mine-tram-send"),
			ScriptEvent.WaitFor(MoveCovers),
			2,
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/mine and tram sounds/tram-rumble-buzz"),
			ScriptEvent.WaitFor(RaiseEughh),
			0.1,
			ScriptEvent.Do(()=>
				{
					podiumdropsy.GetComponent<AnimationController>().FaceLeft();
				}),
			ScriptEvent.Do(Dropsy.SoundScared),
			podiumdropsy.GetComponent<AnimationController>().ScriptPlay("Surprised At Eughh"),
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/mine and tram sounds/tram-rumble-buzz"),
			ScriptEvent.WaitFor(RaiseBirdy),
			0.1,
			ScriptEvent.Do(()=>
				{
					podiumdropsy.GetComponent<AnimationController>().FaceRight();
				}),
			ScriptEvent.Do(Dropsy.SoundScared),
			podiumdropsy.GetComponent<AnimationController>().ScriptPlay("Surprised At Birdy"),
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/mine and tram sounds/tram-rumble-buzz"),
			ScriptEvent.WaitFor(RaiseMousy),
			0.1,
			ScriptEvent.Do(Dropsy.SoundScared),
			podiumdropsy.GetComponent<AnimationController>().ScriptPlay("Surprised At Mousy"),
			0.9,
			ScriptEvent.Do(()=>
			{
				Clock.SkipForwardTo(TimeOfDay.Night);
				SceneBridge.ChangeToScene("Video Circus");
			})
		);
	}
		
}
