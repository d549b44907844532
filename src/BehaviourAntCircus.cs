/*
 * Runs the ant character's reactions to clicks and hugs at the circus. HandleEvent sends Arrive
 * events to Hug or Click. Click reads the global Flags, picks one story beat and queues it on the
 * Director. Each training beat appends its sequences in call order, and most of them end with the
 * screen faded out so the next one can move actors out of sight. GoHome ends the chain: it
 * restores the companions and marks Dropsy tired. Depending on flags read when it is called, it
 * also queues the opening-night scene change and the clown car gift.
 */
using System;
using UnityEngine;

public class BehaviourAntCircus : MonoBehaviour, IHandleEvents
{
    private AnimationManager manager;
    private Walker walker;
    private Transform hugpoint;

    void Start()
    {
        walker = gameObject.GetComponent<Walker>();
        manager = gameObject.GetComponent<AnimationManager>();
       
        // Start dereferences the result of Find, so the scene must contain an object named
        // AntHugPoint or Start throws.
        hugpoint = GameObject.Find("AntHugPoint").transform;
    }

    /// <summary>
    /// Only Arrive events are handled. Within them, Click and Hug return Handled after queueing
    /// their sequence, and any other action or event type returns Unhandled.
    /// </summary>
    public EventResponse HandleEvent(string type, string action)
    {
        if (type == "Arrive")
        {
            if (action == "Click")
            {
                Click();
            }
            else if (action == "Hug")
            {
                Hug();
            }
            else
            {
                return EventResponse.Unhandled;
            }
            return EventResponse.Handled;
        }

        return EventResponse.Unhandled;
    }

    private void Hug()
    {
        // Dropsy walks to the hug point with no change of facing. On arrival both characters play
        // their hug animations and the ant's idle becomes the happy one, and the 2.5 pause holds
        // the queue while the hug plays.
        Director.Enqueue(
            Player.Dropsy.walker.ScriptWalkTo(
                hugpoint.position.x, hugpoint.position.y,
                Directions.None, () =>
                {
                    Player.Dropsy.manager.PlayCustom("Hug Success Side");
                    manager.PlayCustom("Hug");
                    manager.IdleAnimation = "Idle Happy";
                }),
            2.5);
    }

    private void Click()
    {
        // The branches are tested top to bottom and the first match wins, so a tired Dropsy gets
        // the go-home line whatever the training progress. For example, with DropsyIsTired false,
        // DropsyHasTakenJob true and TrainedEughh false, the click runs TrainNew. When no branch
        // matches, the same go-home line is queued.
        if (Flags.DropsyIsTired)
        {
            Director.Enqueue(Dialogue2.ScriptPlay("Go Home, Sleep, and Come Back", gameObject));
        }
        else if (Flags.DropsyHasTakenJob && !Flags.TrainedEughh)
        {
            TrainNew();
        }
        else if (Flags.TrainedEughh && !Flags.DropsyHasBirdysMom)
        {
            FindBirdy();
        }
        else if (Flags.EughhGotLost && !Flags.EughhRescued)
        {
            FindEughh();
        }
        else if (Flags.EughhRescued && !Flags.FinalTrainingComplete)
        {
            FinalTraining();
        }
        else if (Flags.OpeningNight)
        {
            OpeningNight();
        }
        else
        {
            Director.Enqueue(Dialogue2.ScriptPlay("Go Home, Sleep, and Come Back", gameObject));
        }
    }

    private void TrainNew()
    {
        // The three trained flags are set before anything is queued, so a second click while the
        // sequence is still running no longer matches this branch.
        Flags.TrainedEughh = true;
        Flags.TrainedMousy = true;
        Flags.TrainedBirdy = true;

        manager.TalkingAnimation = "Welcome";
        manager.IdleAnimation = "Idle Happy";

        // Each call appends to the Director queue, so the sequences play back to back in this
        // order. TrainBirdy ends faded out, and GoHome relies on that to move the actors and fade
        // back in.
        WelcomeToThemepark();
        TrainEughh();
        TrainMousy();
        TrainBirdy();
        GoHome();
    }

    private void WelcomeToThemepark()
    {
        // The camera follows the ant as it walks to two spots, and Dropsy is turned to face it at
        // each one. The last step hands the camera back to the current player.
        Director.Enqueue(
            Dialogue2.ScriptPlay("Dropsy!", gameObject),
            ScriptEvent.Do(() =>
            {
                CameraSystem.Follow(this.transform);
            }),
            walker.ScriptWalkTo(-30, -55, Directions.Right, () =>
            {
                Player.Dropsy.walker.TurnTo(Directions.Left);
                Dialogue2.Play("Welcome!", gameObject);
            }),
            5,
            walker.ScriptWalkTo(110, -55, Directions.Left, () =>
            {
                manager.TalkingAnimation = "Talk";
                Player.Dropsy.walker.TurnTo(Directions.Right);
                Dialogue2.Play("Do You Like It?", gameObject);
            }),
            4,
            ScriptEvent.Do(() =>
            {
                Player.Dropsy.manager.PlayCustom("Dance");
                Dropsy.SoundDelighted();
                CameraSystem.Follow(Player.Current.transform);
            }),
            3
        );
    }

    private void TrainEughh()
    {
        Director.Enqueue(
            Dialogue2.ScriptPlay("Train Eughh", gameObject),
            ScreenFader.ScriptFadeOut(),
            1,
            ScriptEvent.Do(() =>
            {
                // The companions are made unavailable and disabled for the training tableau, and
                // the second step restores both properties.
                Eughh.IsAvailable = Player.Eughh.Enabled = false;
                Mousy.IsAvailable = Player.Mousy.Enabled = false;
                Birdy.IsAvailable = Player.Birdy.Enabled = false;

                Player.Dropsy.transform.position = new Vector3(-90, -52, 0);
                Player.Dropsy.manager.PlayCustom("Train Eughh");
                transform.position = new Vector3(-20, -55, 0);
                manager.PlayCustom("Ponder");

                // The camera target sits 75 units above Dropsy. With Dropsy at (-90, -52), the
                // camera goes to (-90, 23).
                CameraSystem.SnapTo(Player.Dropsy.transform.position.x, Player.Dropsy.transform.position.y + 75);
            }),
            1,
            ScreenFader.ScriptFadeIn(),
            3,
            ScreenFader.ScriptFadeOut(),
            1,
            ScriptEvent.Do(() =>
            {
                Eughh.IsAvailable = Player.Eughh.Enabled = true;
                Mousy.IsAvailable = Player.Mousy.Enabled = true;
                Birdy.IsAvailable = Player.Birdy.Enabled = true;

                // Returns everyone to the shared end pose: Dropsy at (43, -61) facing right and
                // the ant at (110, -55), the same spots that GoHome and the other training steps
                // use.
                Player.Dropsy.manager.StopCustom();
                Player.Dropsy.walker.SetDirection(Directions.Right);
                Player.Dropsy.transform.position = new Vector3(43, -61);
                transform.position = new Vector3(110, -55, 0);

                CameraSystem.SnapTo(transform.position);
            }),
            1,
            ScreenFader.ScriptFadeIn(),
            1
        );
    }

    private void TrainMousy()
    {
        Director.Enqueue(
            Dialogue2.ScriptPlay("Train Mousy", gameObject),
            ScreenFader.ScriptFadeOut(),
            1,
            ScriptEvent.Do(() =>
            {
                Eughh.IsAvailable = Player.Eughh.Enabled = false;
                Mousy.IsAvailable = Player.Mousy.Enabled = false;
                Birdy.IsAvailable = Player.Birdy.Enabled = false;

                Player.Dropsy.transform.position = new Vector3(85, -80, 0);
                Player.Dropsy.manager.PlayCustom("Train Mousy");
                transform.position = new Vector3(0, -70, 0);
                manager.PlayCustom("Ponder");
                // Follows the same pattern as TrainEughh, except the ant faces right during the
                // tableau and turns left again on return.
                walker.TurnTo(Directions.Right);

                CameraSystem.SnapTo(Player.Dropsy.transform.position.x, Player.Dropsy.transform.position.y);
            }),
            1,
            ScreenFader.ScriptFadeIn(),
            3,
            ScreenFader.ScriptFadeOut(),
            1,
            ScriptEvent.Do(() =>
            {
                Eughh.IsAvailable = Player.Eughh.Enabled = true;
                Mousy.IsAvailable = Player.Mousy.Enabled = true;
                Birdy.IsAvailable = Player.Birdy.Enabled = true;

                Player.Dropsy.manager.StopCustom();
                Player.Dropsy.walker.SetDirection(Directions.Right);
                Player.Dropsy.transform.position = new Vector3(43, -61);
                transform.position = new Vector3(110, -55, 0);
                walker.TurnTo(Directions.Left);

                CameraSystem.SnapTo(transform.position);
            }),
            2,
            ScreenFader.ScriptFadeIn(),
            1
        );
    }

    private void TrainBirdy()
    {
        // Unlike the other training steps, this one restores neither companions nor positions and
        // ends faded out. GoHome, which TrainNew queues next, performs that restore.
        Director.Enqueue(
            Dialogue2.ScriptPlay("Train Birdy", gameObject),
            ScreenFader.ScriptFadeOut(),
            1,
            ScriptEvent.Do(() =>
            {
                Eughh.IsAvailable = Player.Eughh.Enabled = false;
                Mousy.IsAvailable = Player.Mousy.Enabled = false;
                Birdy.IsAvailable = Player.Birdy.Enabled = false;

                Player.Dropsy.transform.position = new Vector3(30, -55, 0);
                Player.Dropsy.manager.PlayCustom("Train Birdy");
                // The ant is not moved here, so it stays at (110, -55), where TrainMousy left it.
                manager.PlayCustom("Ponder");

                CameraSystem.SnapTo(Player.Dropsy.transform.position.x, Player.Dropsy.transform.position.y);
            }),
            1,
            ScreenFader.ScriptFadeIn(),
            3,
            ScreenFader.ScriptFadeOut(),
            1
        );
    }
    
    private void FindBirdy()
    {
        Dialogue2.Play("Where Is Birdy?", gameObject);
    }

    private void FindEughh()
    {
        Dialogue2.Play("Where Is Eughh?", gameObject);
    }

    private void FinalTraining()
    {
        // The flag is set before GoHome is called below, so GoHome sees it and queues the
        // opening-night scene change. Setting it also stops Click from reaching this branch again.
        Flags.FinalTrainingComplete = true;
        manager.IdleAnimation = "Idle Happy";

        Director.Enqueue(
            Dialogue2.ScriptPlay("You Found Eughh!", gameObject),
            Dialogue2.ScriptPlay("Train Final", gameObject),
            ScreenFader.ScriptFadeOut(),
            1f,
            ScriptEvent.Do(() =>
            {
                Player.Dropsy.transform.position = new Vector3(0, -55, 0);
                Eughh.IsAvailable = Player.Eughh.Enabled = false;
                Mousy.IsAvailable = Player.Mousy.Enabled = false;
                Birdy.IsAvailable = Player.Birdy.Enabled = false;

                Player.Dropsy.manager.PlayCustom("Train Final");
                manager.PlayCustom("Ponder");

                CameraSystem.SnapTo(Player.Dropsy.transform.position.x, Player.Dropsy.transform.position.y + 75);
            }),
            1f,
            ScreenFader.ScriptFadeIn(),
            8f,
            ScreenFader.ScriptFadeOut(),
            1f,
            ScriptEvent.Do(() =>
            {
                // The ant goes back to its usual spot while the screen is faded out, and GoHome's
                // first step then snaps the camera there.
                transform.position = new Vector3(110, -55, 0);
            })
        );

        GoHome();
    }

    private void GoHome()
    {
        // This sequence expects to start faded out. The camera snaps to the ant, and Dropsy and
        // the companions are reset before the fade-in, so the jump is hidden.
        Director.Enqueue(
            ScriptEvent.Do(() =>
            {
                CameraSystem.SnapTo(transform.position);
            }),
            1,
            ScriptEvent.Do(() =>
            {
                Flags.DropsyIsTired = true;
                // Marks Dropsy tired and skips the clock to night, so later clicks get the go-home
                // line for as long as the flag stays set.
                Clock.SkipForwardTo(TimeOfDay.Night);
                Player.Dropsy.manager.StopCustom();
                Player.Dropsy.walker.SetDirection(Directions.Right);
                Player.Dropsy.transform.position = new Vector3(43, -61);
                Eughh.IsAvailable = Player.Eughh.Enabled = true;
                Mousy.IsAvailable = Player.Mousy.Enabled = true;
                Birdy.IsAvailable = Player.Birdy.Enabled = true;
            }),
            1,
            ScreenFader.ScriptFadeIn(),
            1,
            Dialogue2.ScriptPlay("Good Job", gameObject),
            1,
            Dialogue2.ScriptPlay("Go Home, Sleep, and Come Back", gameObject)
        );

        // The flag is read when GoHome is called, not when the queue reaches this point. After
        // TrainNew it is still false; after FinalTraining it is true.
        if (Flags.FinalTrainingComplete)
        {
            Director.Enqueue(
                1,
                Dialogue2.ScriptPlay("Opening Night", gameObject),
                2,
                ScreenFader.ScriptFadeOut(),
                3,
                ScriptEvent.Do(() =>
                {
                    // The clock moves on to dusk after the earlier skip to night. Both scene names
                    // are set to Road West B before the change to BigTop Outside.
                    Clock.SkipForwardTo(TimeOfDay.Dusk);
                    string previousScene = "Road West B";
                    RoomProperties.PreviousSceneName = previousScene;
                    RoomProperties.CurrentSceneName = previousScene;
                    SceneBridge.ChangeToScene("BigTop Outside");
                }),
                ScreenFader.ScriptFadeIn(),
                3
            );
        }

        // The clown car is granted once. The flag is set straight away, so any later GoHome skips
        // the gift and leaves ClownCarScene as set here.
        if (!Flags.DropsyHasClownCar)
        {
            Flags.DropsyHasClownCar = true;
            Strings.ClownCarScene = "Snack Cake Complex Main";
            Director.Enqueue(
                1,
                Dialogue2.ScriptPlay("Present For Dropsy", gameObject)
            );
        }
    }

    private void OpeningNight()
    {
        // INTENTNIONALLY LEFT BLANK
    }
}
