/*
 * Runs the opening-night escort. The robot leads Dropsy along a fixed path to the tent while a
 * snack ride climbs and drops in the background, and bystanders react as Dropsy passes. Update
 * destroys the robot when opening night is off or a police chase starts. It also moves the ride
 * every frame and starts the escort on the first frame it can, with gonetotent keeping the escort
 * to one run.
 */
using System;
using UnityEngine;

public class BehaviourRobotEscort : MonoBehaviour
{
    private Walker walker;
    private AnimationManager manager;
    private bool gonetotent;
    private bool snackfall;

    public GameObject reporter;
    public GameObject afros;
    public Transform snackride;
    private Vector3 rideUpPosition = new Vector3(0.0f, 200.0f, 0.0f);
    private Vector3 rideDownPosition = new Vector3(0.0f, -200.0f, 0.0f);
    
    void Start()
    {
        walker = GetComponent<Walker>();
        manager = GetComponent<AnimationManager>();
        gonetotent = false;
        snackfall = false;
    }

    void Update()
    {
        if(!Flags.OpeningNight || Flags.PoliceChase)
        {
            Destroy(gameObject);
            return;
        }

        // The ride rises at 50 units per second toward local y 200. Once snackfall is set, it
        // drops at 300 per second toward y -200. Starting from y 0, the climb takes about four
        // seconds and the 400-unit fall about 1.3 seconds.
        snackride.localPosition = snackfall ? Vector3.MoveTowards(snackride.localPosition, rideDownPosition, 300.0f * Time.deltaTime) : Vector3.MoveTowards(snackride.localPosition, rideUpPosition, 50.0f * Time.deltaTime);
        // Within one unit of the top, the fall starts. Nothing here resets snackfall, so the ride
        // keeps falling.
        if (Vector3.Distance(snackride.localPosition, rideUpPosition) < 1.0f) {
            snackfall = true;
            GameObject.Find("Snack Ride").GetComponent<AnimationController>().Play("Fall", null, -1);
        }

        if(!Flags.PoliceChase && Flags.OpeningNight && !gonetotent)
        {
            LeadDropsyToTent();
        }

        // The afro pair reacts once Dropsy is past x -230, and the reporter later, past -130. Both
        // animations are requested again every frame while Dropsy stays beyond those points.
        if (Player.Dropsy.transform.position.x > -130.0f) {
            reporter.GetComponent<AnimationController>().Play("Shocked", null, -1);
        }

        if (Player.Dropsy.transform.position.x > -230.0f) {
            afros.GetComponent<AnimationController>().Play("Turn", null, -1);
        }
    }

    private void LeadDropsyToTent()
    {
        transform.position = new Vector3(-370.0f, -20.0f);
        Player.Dropsy.walker.Stop();
        CameraSystem.Follow(Player.Dropsy.transform);
        var path = new Vector2[]{
            new Vector2(-270.0f, -50.0f),
            new Vector2(-100.0f, -30.0f),
            new Vector2(70.0f, -60.0f),
            new Vector2(430.0f, -30.0f)
        };
        // Dropsy's walker takes the robot's speed before the walk starts and again on every repeat
        // until Dropsy stops, so both walk the same four points together.
        Player.Dropsy.walker.MatchSpeed(walker);
        Director.Enqueue(
            ScriptEvent
            .Do(() =>
            {
                walker.Follow(path);
                Player.Dropsy.walker.Follow(path);
            })
            .ThenRepeat(() =>
            {
                Player.Dropsy.walker.MatchSpeed(walker);
            })
            .Until(Player.Dropsy.walker.IsStopped),
            2,
            ScreenFader.ScriptFadeOut(),
            2,
            ScriptEvent.Do(() =>
            {
                SceneBridge.ChangeToScene("Snack Cake Complex Megacircus");
                Clock.SkipForwardTo(TimeOfDay.Night);
            }),
            ScreenFader.ScriptFadeIn(),
            1
        );
        gonetotent = true;
    }
}
