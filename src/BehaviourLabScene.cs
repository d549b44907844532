/*
 * Keeps the lab's props and music in step with the flags. Start restores the door, incubator and
 * tube, snaps both disco balls to the end of the matching animation and seeds wasMartini. Update
 * mirrors the martini flag into the two switch visuals. When the flag changes, Update replays the
 * ball animation, swaps the music and briefly points the camera at the robot guard.
 */
using System;
using UnityEngine;

public class BehaviourLabScene : MonoBehaviour
{
    private GameObject martiniSwitch;
    private GameObject guardSwitch;
    private AudioClip martiniMusic;

    void Start()
    {
        martiniMusic = Resources.Load<AudioClip>("Audio/Music/WAV/Martini Mode");

        // The scene needs objects named Switch Martinis and Switch Guard, each with a child named
        // Visuals; only that child is toggled later.
        martiniSwitch = GameObject.Find("Switch Martinis").transform.Find("Visuals").gameObject;
        guardSwitch = GameObject.Find("Switch Guard").transform.Find("Visuals").gameObject;

        // Computer door
        GameObject door = GameObject.Find("Computer Door");
        if (Flags.LabDoorUnlocked)
        {
            door.GetComponent<AnimationController>().Play("Blasted");
        }

        // Incubator
        GameObject incubator = GameObject.Find("Computer Incubator");
        GameObject tube = GameObject.Find("Tube");
        if (Flags.TubeAscended)
        {
            incubator.GetComponent<AnimationController>().Play("Blasted");
            tube.GetComponent<AnimationController>().Play("Ascend");
        }

        // Disco balls
        AnimationController ball1 = GameObject.Find("Disco Ball 1").GetComponent<AnimationController>();
        AnimationController ball2 = GameObject.Find("Disco Ball 2").GetComponent<AnimationController>();
        if (Flags.LabRobotsMartiniMode)
        {
            ball1.Play("Descend");
            ball2.Play("Descend");
            MusicPlayer.PlayMusic(martiniMusic);
        }
        else
        {
            ball1.Play("Ascend");
            ball2.Play("Ascend");
            MusicPlayer.PlayRoomTracks();
        }
        // Jumping to the last frame shows the balls already up or down on load, instead of
        // animating them into place.
        ball1.SkipToLastFrame();
        ball2.SkipToLastFrame();
        wasMartini = Flags.LabRobotsMartiniMode;
    }

    /// <summary>
    /// Seeded from the flag in Start, so only a change after load plays the descent, the music and
    /// the camera visit to the guard.
    /// </summary>
    private bool wasMartini;
    /// <summary>
    /// Skips the switch toggle on the first Update. From the second frame on, exactly one of the
    /// two switch visuals is active.
    /// </summary>
    private bool once = false;

    void Update()
    {
        bool isMartini = Flags.LabRobotsMartiniMode;

        if (once)
        {
            martiniSwitch.SetActive(isMartini);
            guardSwitch.SetActive(!isMartini);
        }

        once = true;

        // This block runs only on a frame where the flag differs from the last value seen, so the
        // transition, the music swap and the camera visit happen once per change.
        if (isMartini != wasMartini)
        {
            AnimationController ball1 = GameObject.Find("Disco Ball 1").GetComponent<AnimationController>();
            AnimationController ball2 = GameObject.Find("Disco Ball 2").GetComponent<AnimationController>();

            if (isMartini)
            {
                ball1.Play("Descend");
                ball2.Play("Descend");
                MusicPlayer.PlayMusic(martiniMusic);
            }
            else
            {
                ball1.Play("Ascend");
                ball2.Play("Ascend");
                MusicPlayer.PlayRoomTracks();
            }

            wasMartini = isMartini;

            GameObject robot = GameObject.Find("Robot Guard");
            AnimationManager manager = robot.GetComponent<AnimationManager>();

            // The camera stays on the robot until the wait's condition holds. NotPlayingCustom is
            // passed as a method group, so the wait evaluates it rather than a fixed value.
            CameraSystem.Follow(robot.transform);
            Director.Enqueue(
                ScriptEvent
                .WaitFor(manager.NotPlayingCustom)
                .ThenDo(() =>
                {
                    CameraSystem.Follow(Player.Current.transform);
                })
            );
        }
    }
}
