/*
 * Runs the father's outdoor story beside his motorcycle, driven by static Flags. Awake looks up
 * the motorcycle and bird, Start picks the dad's animations, the motorcycle's look and who is
 * visible, and Update starts a one-shot cutscene (meeting, tyre theft or fainting). Each cutscene
 * sets its guard flag before queueing, so the next frame doesn't start it again. HandleEvent
 * answers clicks and items with more Director sequences, and flags set inside queued lambdas only
 * change when that step runs.
 */
using System;
using UnityEngine;

public class BehaviourDadOutside : MonoBehaviour, IHandleEvents
{
	private Walker walker;
	private AnimationManager manager;
	private Transform motorcycle;
	private AnimationController motorcycleController;
	private GameObject bird;

	public Sprite TyreSprite;

	void Awake ()
	{
		manager = GetComponent<AnimationManager>();
		walker = GetComponent<Walker>();
		// The motorcycle and the bird are found by scene object name, so renaming either object in
		// the scene breaks these lookups.
		motorcycle = GameObject.Find("Motorcycle").transform;
		motorcycleController = motorcycle.GetComponentInChildren<AnimationController>();
		bird = GameObject.Find("Thieving Mutant Bird");
		bird.SetActive(false);
	}
	
	void Start ()
	{
		if (Flags.MetDad)
		{
			// Places the dad where the meeting walk leaves him, 48 right of and 3 above the
			// motorcycle.
			transform.position = new Vector3(motorcycle.position.x + 48, motorcycle.position.y + 3);
		}
		// Before he leaves for work he uses the work animation set; the tyre branch below can
		// switch it back to the plain set.
		if (!Flags.DadGoneToWork)
		{
			manager.IdleAnimation = "Work Idle";
			manager.TalkingAnimation = "Work Talk";
			manager.WalkingAnimation = "Work Walk";
		}
		if (Flags.DadTyreHasBeenStolen && !Flags.DadTyreHasBeenReturned)
		{
			manager.IdleAnimation = "Idle";
			manager.TalkingAnimation = "Talk";
			manager.WalkingAnimation = "Walk";
			motorcycleController.Play("Idle Broken");
			Flags.DadHideMotorcycleJunk = true;
		}
		else if (Flags.DadGoneToWork && !Flags.DropsyHasPlacedDrawing || Flags.DadGoneToWorkAgain && !Flags.DadLeftJunkyard)
		{
			gameObject.SetActive(false);
			motorcycle.gameObject.SetActive(false);
		}
		else if (Flags.DadSickInside)
		{
			gameObject.SetActive(false);
			Flags.DadHideMotorcycleJunk = true;
			motorcycleController.Play("Idle No Trailer");
		}
		// At night he is hidden when (no drawing placed, or tyre stolen) and (not left the
		// junkyard, or already fainted), on top of the branches above.
		if (Clock.CurrentTime == TimeOfDay.Night)
		{
			if (!Flags.DropsyHasPlacedDrawing || Flags.DadTyreHasBeenStolen)
			{
				if (!Flags.DadLeftJunkyard || Flags.DadHasFainted)
				{
					gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Only one branch can start per frame, and each cutscene method sets its own guard flag first,
	/// so every one of them runs once.
	/// </summary>
	void Update ()
	{
		if (!Flags.MetDad)
		{
			DadMeeting();
		}
		else 
		{
			if (Flags.DropsyHasPlacedDrawing && !Flags.DadTyreHasBeenStolen)
			{
				BirdStealsTyre();
			}
			else if (Flags.DadLeftJunkyard && !Flags.DadHasFainted)
			{
				FaintAfterWork();
			}
		}
	}
	
	/// <summary>
	/// A click after he has gone to work, with the tyre still in place, does nothing but still
	/// returns Handled; other types or actions return Unhandled.
	/// </summary>
	public EventResponse HandleEvent (string type, string action)
	{
		if (type == "Arrive" && action == "Click")
		{
			if (!Flags.DadGoneToWork)
			{
				EnqueueDemandPresentForMom();
			}
			else if (Flags.DadTyreHasBeenStolen)
			{
				Dialogue2.Play("Sad About Tyre", gameObject);
			}
		}
		else if (type == "Arrive" && action == "Hug")
		{
			Hug();
		}
		else if (type == "Arrive" && action == "Birthday Drawing")
		{
			ShowPresentToDad();
		}
		else if (type == "Arrive" && action == "Tyre")
		{
			DropsyReturnsTyre();
		}
		else
		{
            return EventResponse.Unhandled;
		}
        return EventResponse.Handled;
	}
	
	void Hug ()
	{
	    // Dropsy turns left and both play their hug animations until Dropsy's ends; then the hug
	    // is recorded and the dad's custom animation stops.
	    Director.Enqueue(
	        Player.Dropsy.walker.ScriptTurnTo(Directions.Left),
	        ScriptEvent.Do(() =>
            {
                manager.PlayCustom("Hugged");
                Player.Dropsy.manager.PlayCustom("Hug Success Side");
            })
                .Until(Player.Dropsy.manager.NotPlayingCustom)
                .Finally(() =>
                {
                    Flags.HuggedDad = true;
                    manager.StopCustom();
                })
	    );
	}
	
	void DadMeeting ()
	{
		// Set at once so Update doesn't call this again next frame; the rest runs as queued steps.
		Flags.MetDad = true;
		Clock.PauseTime = false;
		AnimationController junk = motorcycle.Find("Junk").GetComponent<AnimationController>();
		Player.Dropsy.walker.SetDirection(Directions.DownLeft);
		// He starts 55 left of the motorcycle while the camera snaps to the spot 48 to its right,
		// where he walks after the junk toss.
		transform.position = new Vector3(motorcycle.position.x - 55, motorcycle.position.y + 4, 0);

        Director.Enqueue(
            ScriptEvent.Do(() =>
            {
                CameraSystem.SnapTo(motorcycle.position.x + 48, motorcycle.position.y + 3);
            }),
			manager.ScriptedPlayCustom("Junk Toss", () =>
				{
					// Passed as the toss animation's callback, switching the motorcycle's Junk
					// child to its added state.
					junk.Play("Junk Added");
				}),
            0.5,
			walker.ScriptWalkTo(motorcycle.position.x + 48, motorcycle.position.y + 3),
            0.2,
			Dialogue2.ScriptPlay("Going To Work", gameObject),
            0.2,
			Player.Dropsy.walker.ScriptWalkTo(transform.Find("WalkToPoint"), Directions.Left),
            0.5,
            ScriptEvent.Do(() =>
                {
                    Toolbar.FlashIcon("Hug");
                }),
            3.0,
            ScriptEvent.Do(() =>
                {
                    manager.PlayCustom("Hugged Work");
                    Player.Dropsy.manager.PlayCustom("Hug Success Side");
                })
                .Until(Player.Dropsy.manager.NotPlayingCustom)
                .Finally(() =>
                {
                    Flags.HuggedDad = true;
                }),
            3.0
        );

		EnqueueDemandPresentForMom();
	}
	
	void EnqueueDemandPresentForMom ()
	{
		Director.Enqueue(
			Dialogue2.ScriptPlay("Got A Present For Mom?", gameObject),
			0.2
		);

		// Checked when the lines are queued, not when they play, so the outcome is fixed at the
		// moment of the click or meeting.
		if (Inventory.Has("Birthday Drawing"))
		{
			ShowPresentToDad();
		}
		else 
		{
			Player.Dropsy.EnqueueNo();
			Director.Enqueue(
				Dialogue2.ScriptPlay("Get Your Present", gameObject),
				0.2
			);
		}
	}
	
	void ShowPresentToDad ()
	{
		Director.Enqueue(
            ScriptEvent.Do(() =>
				{
					Player.Dropsy.manager.PlayCustom("Show Drawing");
				}).Until(Player.Dropsy.manager.NotPlayingCustom),
            0.5f,
            Dialogue2.ScriptPlay("Go To Grave", gameObject),
            0.2
		);

		WorldMap.EnqueueShowPoint("Mom Marker");

		Director.Enqueue(
			ScriptEvent.Do(() =>
				{
					gameObject.SetActive(false);
					motorcycleController.Play("Dad Work Start");
					SoundPlayer.Play("Audio/Sounds/World SFX/motorcycle");
				}),
			1f,
			ScriptEvent.Repeat(() =>
				{
					// The motorcycle speeds up in steps: 100 units per second, 200 past x 100 and
					// 300 past x 200. At x 150 with a 0.1 s frame it goes 10 + 10 to 170; the loop
					// ends past 500.
					motorcycle.position += new Vector3(100 * Time.deltaTime, 0, 0);
					if (motorcycle.position.x > 100)
					{
						motorcycle.position += new Vector3(100 * Time.deltaTime, 0, 0);
					}
					if (motorcycle.position.x > 200)
					{
						motorcycle.position += new Vector3(100 * Time.deltaTime, 0, 0);
					}
				})
				.Until(() => motorcycle.position.x > 500),
			ScriptEvent.Do(() =>
				{
					motorcycle.transform.position = new Vector3(-1000, 1000, 0);
					Flags.DadGoneToWork = true;
				})
		);
	}
	
	void BirdStealsTyre ()
	{
		Flags.DadTyreHasBeenStolen = true;
		Flags.DadHideMotorcycleJunk = true;
		motorcycle.GetComponentInChildren<AnimationController>().Play("Idle Broken");
		transform.position = new Vector3(motorcycle.position.x - 12, motorcycle.position.y - 6);
		
        Director.Enqueue(
            ScriptEvent.Do(() =>
            {
                CameraSystem.SnapTo(bird.transform.position);
            }),
            manager.ScriptedPlayCustom("Bird Fight"),
            ScriptEvent.Do(() =>
            {
                // Activated only after the fight; the camera follows the bird at 88 units per
                // second until x passes 700.
                bird.SetActive(true);
                CameraSystem.SnapTo(bird.transform.position);
                CameraSystem.Follow(bird.transform, false);
            })
                .ThenRepeat(() =>
                {
                    bird.transform.position = new Vector3(bird.transform.position.x + Time.deltaTime * 88, bird.transform.position.y, bird.transform.position.z);
                })
                .Until(() => bird.transform.position.x > 700),
            1,
            ScriptEvent.Do(() =>
            {
                CameraSystem.SnapTo(transform.position);
            }),
            Dialogue2.ScriptPlay("Sad About Tyre", gameObject),
            0.5,
            ScriptEvent.Do(() =>
            {
                CameraSystem.Follow(Player.Current.transform, false);
            })
        );
	}
	
	void DropsyReturnsTyre ()
	{
		Flags.DadTyreHasBeenReturned = true;
        Director.Enqueue(
            ScriptEvent.Do(() =>
            {
                Player.Dropsy.GiveObject(TyreSprite);
            })
                .Until(Player.Dropsy.manager.NotPlayingCustom)
                .Finally(Inventory.Remove, "Tyre"),
            Dialogue2.ScriptPlay("Thanks For Tyre", gameObject),
            ScriptEvent.Do(() =>
            {
                Dialogue2.Play("Happy", gameObject);
                SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
            }),
            2,
            ScreenFader.ScriptFadeOut(),
            1,
            ScriptEvent.Do(() =>
            {
                // The repair happens while the screen is faded out: the trailer comes back and the
                // dad returns to his work animations.
                motorcycleController.Play("Idle Trailer");
                SoundPlayer.Play("Audio/Sounds/World SFX/fixcrap");
                manager.IdleAnimation = "Work Idle";
                manager.TalkingAnimation = "Work Talk";
                manager.WalkingAnimation = "Work Walk";
            }),
            4f,
            ScreenFader.ScriptFadeIn(),
            2f,
            Dialogue2.ScriptPlay("Come With Me To Work?", gameObject),
            0.5f,
            ScriptEvent.Do(Dropsy.SoundDelighted),
            Player.Dropsy.manager.ScriptedPlayCustom("Dance"),
            walker.ScriptWalkTo(motorcycle.position.x + 48, motorcycle.position.y + 3),
            0.2f,
            Player.Dropsy.walker.ScriptWalkTo(new Vector3(-60, -3), Directions.Up),
            0.2f,
            ScriptEvent.Do(() => 
                {
                    Player.Dropsy.Enabled = false;
                    Player.Eughh.Enabled = false;
                    transform.GetComponentInChildren<SpriteRenderer>().enabled = false;
                    SoundPlayer.Play("Audio/Sounds/World SFX/motorcycle");
                    motorcycle.GetComponentInChildren<AnimationController>().Play("Dad Dropsy Work Start");
                    CameraSystem.Unfollow();
                }),
            0.3,
            ScriptEvent.Repeat(() =>
                {
                    // Same stepped speed-up as the first departure, ending once x passes 500.
                    motorcycle.position += new Vector3(100 * Time.deltaTime, 0, 0);
                    if (motorcycle.position.x > 100)
                    {
                        motorcycle.position += new Vector3(100 * Time.deltaTime, 0, 0);
                    }
                    if (motorcycle.position.x > 200)
                    {
                        motorcycle.position += new Vector3(100 * Time.deltaTime, 0, 0);
                    }
                })
                .Until(() => motorcycle.position.x > 500),
            ScreenFader.ScriptFadeOut(),
            3,
            ScriptEvent.Do(() =>
                {
                    // DadGoneToWorkAgain makes Start hide dad and motorcycle until he has left the
                    // junkyard.
                    Clock.PauseTime = true;
                    Flags.DadGoneToWorkAgain = true;
                    SceneBridge.ChangeToScene("City Main");
                    CameraSystem.Follow(Player.Dropsy.transform, false);
                }),
            ScreenFader.ScriptFadeIn()
        );
	}
	
	void FaintAfterWork ()
	{
		Flags.DadHasFainted = true;
		motorcycleController.Play("Idle No Trailer");
		transform.position = new Vector3(80, -10);
		Player.Dropsy.transform.position = new Vector3(40, -30);
		manager.IdleAnimation = "Sick Idle";
		CameraSystem.SnapTo(Player.Dropsy.transform.position);
		// BehaviourTV.Awake in a later scene reads this channel and plays it, with the set already
		// on.
		Strings.TVChannel = "SnackAd";
		Flags.TVIsOn = true;
        Director.Enqueue(
			0.2,
			Player.Dropsy.walker.ScriptTurnTo(Directions.Right),
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/misc new sounds/dadcough-inportapotty"),
			manager.ScriptedPlayCustom("Cough Bad"),
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/misc new sounds/dadcough3"),
			0.5, ScriptEvent.Do(() =>
                {
					manager.PlayCustom("Faint");
				}),
            0.5,
			SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/misc new sounds/dad-fall"),
			ScriptEvent.Do(() =>
                {
					SoundPlayer.Play("Audio/Sounds/UISounds/incedental-suspense");
				}),
			Player.Dropsy.walker.ScriptWalkTo(75, -30, Directions.Right),
			0.1,
			Player.Dropsy.manager.ScriptedPlayCustom("Crouch"),
			1,
			ScreenFader.ScriptFadeOut(),
			2,
            ScriptEvent.Do(() =>
                {
                    // These two flags make BehaviourDadSick in the living area start its sick
                    // scene once control is free.
                    Flags.DadSickInside = true;
                    Flags.DropsyHasWokenUp = true;
					SceneBridge.ChangeToScene("BigTop Living Area");
				}),
			1,
            ScriptEvent.Do(() =>
				{
					// Dropsy is placed at (486, 15) facing left, the same spot
					// BehaviourDadSick.DadIsSick walks him to on later visits.
					Player.Dropsy.transform.position = new Vector3(486, 15);
					CameraSystem.SnapTo(Player.Dropsy.gameObject);
					Player.Dropsy.walker.SetDirection(Directions.Left);
				}),
            ScreenFader.ScriptFadeIn(),
			0.1
		);
	}
}
