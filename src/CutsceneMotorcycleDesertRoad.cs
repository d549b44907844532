/*
 * Drives the motorcycle left across the desert road once, when dad has gone to work again, then
 * loads the junkyard entrance.
 */
using UnityEngine;

public class CutsceneMotorcycleDesertRoad : MonoBehaviour 
{
	Transform motorcycle;

	void Start () 
	{
		motorcycle = GameObject.Find ("Motorcycle").transform;
	}

	void Update () 
	{
		if(Flags.DadGoneToWorkAgain && !Flags.DadDrivenThroughDesertRoad)
		{
			Play ();
			return;
		}
	}

	void Play()
	{
		Flags.DadDrivenThroughDesertRoad = true;

		motorcycle.position = new Vector3(220, -46, 0);

		Player.Dropsy.Enabled = false;
		Player.Eughh.Enabled = false;

		// Camera pan is slowed for the drive and set back to DefaultPanSpeed just before the scene
		// change.
		CameraSystem.panSpeed = 4f;

		CameraSystem.SnapTo(motorcycle.position);	
		CameraSystem.Follow (motorcycle, false);

		Director.Enqueue(
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/motorcycle-loop"),
			ScriptEvent.Repeat(()=>
				{
					// At 100 units per second from x = 220, the bike passes -420 after 640 units,
					// about 6.4 s, fading out from -200.
					motorcycle.position += new Vector3(-100 * Time.deltaTime, 0, 0);
					if(motorcycle.position.x < -200)
					{
						ScreenFader.FadeOut ();
					}
				}).Until(()=> {return motorcycle.position.x < -420;}),
			ScriptEvent.Do(()=>
				{
					CameraSystem.panSpeed = CameraSystem.DefaultPanSpeed;
					SceneBridge.ChangeToScene("Junkyard Entrance");
					CameraSystem.Follow (Player.Dropsy.transform, false);
				}),
			ScreenFader.ScriptFadeIn()
		);

	}
}
