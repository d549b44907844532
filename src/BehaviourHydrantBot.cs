/*
 * Runs a hydrant robot that answers arrive events and, in one scene, leaves once Dropsy walks past
 * it. HandleEvent maps Click to dialogue and Hug to Dropsy hugging it at a marker point. Eughh
 * sends Eughh to pee at another marker, which sets a per-scene flag and plays the robot's angry
 * and short-out animations.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BehaviourHydrantBot : MonoBehaviour, IHandleEvents
{
    private void Start()
    {
        this.manager = base.GetComponentInChildren<AnimationManager>();
        this.walker = base.GetComponentInChildren<Walker>();
        // In "snack cake complex main" the marker objects are not looked up, so peepoint and
        // hugpoint stay null there.
        if (SceneManager.GetActiveScene().name.ToLower() != "snack cake complex main")
        {
            this.peepoint = GameObject.Find("HydrantBotPeePoint").transform;
            this.hugpoint = GameObject.Find("HydrantBotHugPoint").transform;
        }
        // The robot is removed unless the current scene is "skyscraper reception", there is no
        // previous scene, or the previous scene is "road farm east".
        if (RoomProperties.CurrentSceneName.ToLower() != "skyscraper reception" && RoomProperties.PreviousSceneName != null && RoomProperties.PreviousSceneName.ToLower() != "road farm east")
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }

    private void Update()
    {
        // The IsStopped check keeps WalkTo from being issued again while the robot is already
        // walking to its exit at (-72, 0), where it destroys itself.
        if (SceneManager.GetActiveScene().name.ToLower() == "snack cake complex main" && Player.Dropsy.transform.position.x > -192f && this.walker.IsStopped())
        {
            this.walker.WalkTo(-72f, 0f, Directions.None, delegate
            {
                UnityEngine.Object.Destroy(base.gameObject);
            });
        }
    }

    public EventResponse HandleEvent(string type, string action)
    {
        // Only arrive events are handled; any other type, or an unknown action, is reported as
        // Unhandled.
        if (!(type == "Arrive"))
        {
            return EventResponse.Unhandled;
        }
        if (action == "Click")
        {
            this.Talk();
        }
        else if (action == "Hug")
        {
            this.Hug();
        }
        else
        {
            if (!(action == "Eughh"))
            {
                return EventResponse.Unhandled;
            }
            this.Pee();
        }
        return EventResponse.Handled;
    }

    private void Talk()
    {
        Director.Enqueue(new object[]
        {
            Dialogue2.ScriptPlay("New Miracle Cake", base.gameObject)
        });
    }

    private void Hug()
    {
        Director.Enqueue(new object[]
        {
            Player.Dropsy.walker.ScriptWalkTo(this.hugpoint.position.x, this.hugpoint.position.y, Directions.Left, delegate
            {
                Player.Dropsy.manager.PlayCustom("Hug Success Low");
                Flags.HuggedHydrantBot = true;
            })
        });
    }

    private void Pee()
    {
        Director.Enqueue(new object[]
        {
            Player.Eughh.walker.ScriptWalkTo(this.peepoint.position.x, this.peepoint.position.y, Directions.Left, delegate
            {
                Player.Eughh.manager.PlayCustom("Pee");
                // The flag name includes the scene, e.g. "Marked Hydrant Skyscraper Reception", so
                // each hydrant scene is tracked separately.
                Flags.Set("Marked Hydrant " + RoomProperties.CurrentSceneName, true);
            }),
            3.0,
            this.manager.ScriptedPlayCustom("Angry Down", null, -1, null),
            this.manager.ScriptedPlayCustom("Short Out", null, -1, null)
        });
    }

    private AnimationManager manager;

    private Walker walker;

    private Transform peepoint;

    private Transform hugpoint;
}
