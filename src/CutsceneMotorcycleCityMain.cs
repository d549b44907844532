/*
 * Plays one of two motorcycle drives through the city, chosen each frame in Update from story
 * flags. Each drive sets its own done flag first, so it is queued only once. It disables the
 * player characters, points the camera at the bike and queues a Repeat step that moves the bike
 * until it leaves the screen. The screen fades out on the way, and the scene then changes.
 */
using UnityEngine;

public class CutsceneMotorcycleCityMain : MonoBehaviour
{
	Transform motorcycle;
	AnimationController motorcycleController;

	void Awake()
	{
		motorcycle = GameObject.Find ("Motorcycle").transform;
		motorcycleController = motorcycle.GetComponentInChildren<AnimationController> ();
	}

	void Start () 
	{

	}

	void Update () 
	{
		if(Flags.DadGoneToWorkAgain && !Flags.DadDrivenThroughCity)
		{
			DriveToWork ();
			return;
		}

		if(Flags.DadLeftJunkyard && !Flags.DrivenBackThroughCity)
		{
			DriveHome ();
			return;
		}
	}

	void DriveToWork()
	{
		Flags.DadDrivenThroughCity = true;

		Player.Dropsy.Enabled = false;
		Player.Eughh.Enabled = false;
		Player.Mousy.Enabled = false;
		Player.Birdy.Enabled = false;


		motorcycle.position = new Vector3(-640f, -64f, 0f);

		CameraSystem.SnapTo(motorcycle.position);	
		CameraSystem.Follow (motorcycle, false);

		Director.Enqueue(
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/motorcycle-loop"),
			ScriptEvent.Repeat(()=>
			{
				// Speed is 120 units per second, rising to 175 past x = -100. From -640 that is
				// 540 units at 120 (4.5 s), then 500 units at 175 (about 2.9 s) until x passes
				// 400.
				motorcycle.position += new Vector3(120 * Time.deltaTime, 0f, 0f);

				if(motorcycle.position.x > -100)
				{
					motorcycle.position += new Vector3(55 * Time.deltaTime, 0f, 0f);
				}

				if(motorcycle.position.x > 260)
				{
					ScreenFader.FadeOut ();
				}
			}).Until(()=> {return motorcycle.position.x > 400;}).Finally(()=>
				{
					SceneBridge.ChangeToScene("Road North Potty");
				})
		);
	}

	void DriveHome()
	{
		Flags.DrivenBackThroughCity = true;

		Player.Dropsy.Enabled = false;
		Player.Eughh.Enabled = false;
		Player.Mousy.Enabled = false;
		Player.Birdy.Enabled = false;

		motorcycle.position = new Vector3(300f, -64f, 0f);

		// For the leftward trip home, the drawn child is shifted 100 units right and flipped, and
		// the camera starts 150 units left of the bike.
		motorcycleController.transform.position += new Vector3(100, 0, 0);
		motorcycleController.Play ("Dad Dropsy Start");
		motorcycleController.flipped = true;

		CameraSystem.SnapTo(motorcycle.position + new Vector3(-150, 0, 0));	
		CameraSystem.Follow (motorcycle, false);

		Director.Enqueue(
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/motorcycle-loop"),
			ScriptEvent.Repeat(()=>
				{
					motorcycle.position -= new Vector3(125 * Time.deltaTime, 0f, 0f);

					if(motorcycle.position.x < -50)
					{
						motorcycle.position -= new Vector3(75 * Time.deltaTime, 0f, 0f);
					}

					if(motorcycle.position.x < -200)
					{
						ScreenFader.FadeOut ();
					}
				}).Until(()=> {return motorcycle.position.x < -450;}).Finally(()=>
					{
						SceneBridge.ChangeToScene("BigTop Outside");
					}),
			0.1,
			ScreenFader.ScriptFadeIn()
		);
	}
}
