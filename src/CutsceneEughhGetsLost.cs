/*
 * Runs the scene in which Eughh gets lost. Awake removes Ant at night unless every trigger
 * condition holds, and Update starts Play once Dropsy is not tired, all three companions are
 * trained, Birdy's mom is found and Eughh is not yet lost. Play queues a chain across three
 * scenes: Ant questions Dropsy, Eughh sniffs around the factory facade until a bot shorts out and
 * he falls, the fall continues in the factory as the tram leaves, and the party returns to the
 * megacircus without Eughh. Several locals are assigned inside steps and read by later lambdas.
 */
using System;
using UnityEngine;

public class CutsceneEughhGetsLost : MonoBehaviour
{
    void Awake()
    {
        // abort Ant cutscene if disrupted
        if (Clock.CurrentTime == TimeOfDay.Night && !Director.BlockControl)
        {
            // Ant is destroyed whenever the scene cannot start, so Ant remains at night only when
            // the same conditions that trigger Play hold.
            if (Flags.DropsyIsTired || !Flags.TrainedEughh || !Flags.TrainedMousy || !Flags.TrainedBirdy || !Flags.DropsyHasBirdysMom || Flags.EughhGotLost || Director.BlockControl)
            {
                Destroy(GameObject.Find("Ant"));
            }
        }
    }

    void Update()
    {
		if (!Flags.DropsyIsTired && Flags.TrainedEughh && Flags.TrainedMousy && Flags.TrainedBirdy && Flags.DropsyHasBirdysMom && !Flags.EughhGotLost && !Director.BlockControl) {Play();}
	}

	void Play()
	{
        // Setting EughhGotLost first makes the Update test fail from the next frame on, so Play
        // runs once.
        Flags.EughhGotLost = true;
        Flags.TramAtJunkyard = false;

        Player.Eughh.shouldFollow = false;
        Player.Birdy.Enabled = Player.Mousy.Enabled = Player.Eughh.Enabled = false;
        Player.Eughh.transform.position = new Vector3(186f, -100f, 0f);
		CameraSystem.Follow(Player.Eughh.transform);
        
        // These start as null and are assigned inside later steps. The lambdas capture the
        // variables themselves, so steps that run afterwards see the objects found after the scene
        // change.
        AnimationController botController = null;
        Transform tram = null;        
		Walker dogwalker = null;
        AnimationManager dogmanager = null;
        Transform dogfall = null;

        // Read before any scene change and stored as a Vector3 value, so it can still place Dropsy
        // back at Ant's spot after the scenes have changed.
        Vector3 antPos = GameObject.Find("Ant").transform.Find("WalkToPoint").position;

        CameraSystem.Follow(Player.Dropsy.transform);

		AudioClip sniff = Resources.Load("Audio/Sounds/new sounds/companion sounds/eughh-sniff") as AudioClip;
		AudioClip sniffpee = Resources.Load("Audio/Sounds/new sounds/companion sounds/eughh-sniff-pee") as AudioClip;

        Director.Enqueue(
			Player.Dropsy.walker.ScriptWalkTo (antPos, Directions.None),
			1,
			Dialogue2.ScriptPlay ("Where Are Your Companions?", GameObject.Find ("Ant")),
			.5,
			Player.Dropsy.walker.ScriptTurnTo(Directions.DownLeft),
			1d,
			Player.Dropsy.walker.ScriptTurnTo(Directions.DownRight),
			1d,
			Player.Dropsy.walker.ScriptTurnTo(Directions.Left),
			.1,
			ScreenFader.ScriptFadeOut (),
			2,
			ScriptEvent.Do(() => {
				SceneBridge.ChangeToScene ("Snack Cake Factory Facade");
			}),
			.1,
			ScreenFader.ScriptFadeIn (),
			ScriptEvent.Do(() => {
                Player.Dropsy.Enabled = Player.Birdy.Enabled = Player.Mousy.Enabled = false;
                Player.Eughh.Enabled = Eughh.IsAvailable = true;
                Player.Eughh.shouldFollow = false;

                Player.Eughh.transform.position = new Vector3(180f, -100f, 0f);
                CameraSystem.Follow(Player.Eughh.transform);

                dogwalker = Player.Eughh.walker;
                dogmanager = Player.Eughh.manager; 
                dogfall = GameObject.Find("Dogfall").transform;
				// Dogfall is parked at y = 500 with its sprite on until the fall step moves it to
				// Eughh's position.
				dogfall.position = new Vector3 (0f, 500f, 0f);
				dogfall.GetComponent<SpriteRenderer> ().enabled = true;
                if (Flags.EughhIsWearingCostume) { dogfall.GetComponent<AnimationController>().Play("Cakefall"); }
                botController = GameObject.Find("Hydrant Bot").GetComponentInChildren<AnimationController>();
                GameObject.Find("Stairs Dropsy Obstacle").SetActive(false);
            }),
			1d,
			ScriptEvent.Do(() => {
                // Each sniff stop waits until Eughh has arrived and the Sniff animation has
                // repeated more than once. The last stop starts Pee and waits only for arrival.
                dogwalker.WalkTo(120f, -90f, Directions.None, () => {
                    dogmanager.PlayCustom("Sniff");
					SoundPlayer.PlayClip(sniff);
                });
            }).Until(() => { 
                return dogwalker.IsStopped() && dogmanager.controller.repeatCount > 1;
            }),
			ScriptEvent.Do(() => {
                dogwalker.WalkTo(-70f, -90f, Directions.None, () => {
                    dogmanager.PlayCustom("Sniff");
					SoundPlayer.PlayClip(sniff);
                });
            }).Until(() => {
                return dogwalker.IsStopped() && dogmanager.controller.repeatCount > 1;
            }),
            ScriptEvent.Do(() => {
                dogwalker.WalkTo(70f, 43f, Directions.None, () => {
                    dogmanager.PlayCustom("Sniff");
					SoundPlayer.PlayClip(sniff);
                });
            }).Until(() => {
                return dogwalker.IsStopped() && dogmanager.controller.repeatCount > 1;
            }),
            ScriptEvent.Do(() => {
                dogwalker.WalkTo(120f, 43f, Directions.None, () => {
                    dogmanager.PlayCustom("Pee");
					SoundPlayer.PlayClip(sniffpee);
                });
            }).Until(() => {
                return dogwalker.IsStopped();
            }),
			2,
            ScriptEvent.Do(() => {
                // Waits until the bot's Short Out animation is past strip index 10 before the fall
                // begins.
                botController.Play("Short Out");
            }).Until(() => { return botController.stripIndex > 10; }),
            ScriptEvent.Do(() => {
                // Swaps Eughh for the Dogfall sprite at his spot, then moves it down 70 units per
                // second until y < -52. From the last stop at y = 43 that is about 95 units, close
                // to 1.4 seconds.
                dogfall.position = Player.Eughh.transform.position;
                Player.Eughh.Enabled = false;
                dogfall.GetComponent<AnimationController>().Restart();
			}).ThenRepeat(() => {
                dogfall.position = new Vector3(dogfall.transform.position.x, dogfall.transform.position.y - (Time.deltaTime * 70), dogfall.transform.position.z);
            }).Until(() => { return dogfall.position.y < -52f; }),
			ScreenFader.ScriptFadeOut(),
			2,
			ScreenFader.ScriptFadeIn(),
			ScriptEvent.Do(() => {
                Player.Eughh.Enabled = false;
                Eughh.IsAvailable = false;
                // BlockPlacement stays true through the factory part and is cleared in the final
                // setup step.
                SceneBridge.BlockPlacement = true;
				SceneBridge.ChangeToScene ("Snack Cake Factory");
			}),
            ScriptEvent.Do(() => {
                Player.Dropsy.Enabled = Player.Birdy.Enabled = Player.Mousy.Enabled = Player.Eughh.Enabled = false;
                // Dogfall is looked up again because the earlier lookup was made while the facade
                // scene was loaded, and the costume animation is reapplied for the same reason.
                dogfall = GameObject.Find("Dogfall").transform;
                if (Flags.EughhIsWearingCostume) { dogfall.GetComponent<AnimationController>().Play("Cakefall"); }
                CameraSystem.SnapTo(dogfall.position);
                CameraSystem.Follow(dogfall);
            }),
            1,
            ScriptEvent.Repeat(() => {
                // Dogfall falls at 80 units per second until it is below y = -128; after that the
                // tram moves left at 50 units per second until it passes x = -660.
                dogfall.position = new Vector3(dogfall.transform.position.x, dogfall.transform.position.y - (Time.deltaTime * 80), dogfall.transform.position.z);
            }).Until(() => { return dogfall.position.y < -128f; }),
            ScriptEvent.Do(() => {
                tram = GameObject.Find("Tram").transform;
                SoundPlayer.Play("Audio/Sounds/new sounds/mine and tram sounds/snack-cake-tram-leave");
			}).ThenRepeat(() => {
                tram.position = new Vector3(tram.position.x - (Time.deltaTime * 50), tram.position.y, tram.position.z);
            }).Until(() => { return tram.position.x < -660f; }),
			ScreenFader.ScriptFadeOut(),
			2,
			ScreenFader.ScriptFadeIn(),
			ScriptEvent.Do(() => {
                RoomProperties.CurrentSceneName = "";
                SceneBridge.ChangeToScene("Snack Cake Complex Megacircus");
            }),
            .1,
            ScriptEvent.Do(() => {
                // Back in the megacircus, Dropsy, Birdy and Mousy return, while Eughh stays
                // disabled and unavailable and loses the costume.
                Player.Dropsy.Enabled = Player.Birdy.Enabled = Player.Mousy.Enabled = true;
                Player.Eughh.Enabled = Eughh.IsAvailable = false;
                Flags.EughhIsWearingCostume = false;

                Player.Dropsy.walker.TurnTo(Directions.Left);
                Player.Dropsy.transform.position = new Vector3(48, -64f, 0f);
                Player.Birdy.transform.position = new Vector3(-370f, -70f, 0f);
                Player.Mousy.transform.position = new Vector3(-380f, -72f, 0f);
                Player.Dropsy.transform.position = antPos;
                CameraSystem.SnapTo(Player.Dropsy.transform.position);
                CameraSystem.Follow(Player.Dropsy.transform);
                SceneBridge.BlockPlacement = false;
            }),
            3,
            ScriptEvent.Do(() => {
                // The dialogue object is parented to Birdy and placed 24 units above him, so Birdy
                // appears to say the line.
                Transform text = GameObject.Find("<Birdy> Eughh Got Lost!").transform;
                text.parent = Player.Birdy.transform;
                text.localPosition = new Vector3(0, 24f, -10f);
                text.GetComponent<Dialogue2>().Play();
            }),
            6
        );
	}
}
