/*
 * Handles clicks and hugs on the snack-complex receptionist. Talk walks a ladder of progress flags
 * (invitation, ID card, gate, job) and queues the matching line. The first time an invited Dropsy
 * lacks a card, Talk issues one. Hug succeeds only once Dropsy is invited and the gate is open;
 * otherwise it queues the line that says what is missing.
 */
using System;
using UnityEngine;

public class BehaviourReceptionist : MonoBehaviour, IHandleEvents
{
    private AnimationManager manager;
    private Walker walker;
    private Transform hugpoint;

    void Start()
    {
        // GetComponentInChildren checks this object itself and then its children, so both
        // components may sit on a child.
        manager = GetComponentInChildren<AnimationManager>();
        walker = GetComponentInChildren<Walker>();

        hugpoint = GameObject.Find("ReceptionistHugPoint").transform;
    }

    public EventResponse HandleEvent(string type, string action)
    {
        if (type == "Arrive")
        {
            if (action == "Click")
            {
                Talk();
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

    private void Talk()
    {
        // Each test is reached only when the earlier ones passed. For example, invited, holding
        // the card, gate open and job not taken gives Go To Ant.
        if (!Flags.AntInvitedDropsy)
        {
            manager.TalkingAnimation = "Talk Angry";
            Director.Enqueue(Dialogue2.ScriptPlay("No Dropsy", gameObject));
        }
        else
        {
            if (!Flags.DropsyHasIDCard)
            {
                GiveCircusIDCard();
            }
            else
            {
                if (!Flags.SnackReceptionGateOpen)
                {
                    Director.Enqueue(Dialogue2.ScriptPlay("Use Gate", gameObject));
                }
                else
                {
                    if (!Flags.DropsyHasTakenJob)
                    {
                        Director.Enqueue(Dialogue2.ScriptPlay("Go To Ant", gameObject));
                    }
                    else
                    {
                        Director.Enqueue(Dialogue2.ScriptPlay("Dropsy Is Good", gameObject));
                    }
                }
            }
        }
    }

    private void GiveCircusIDCard()
    {
        // The flag is set before queueing, so clicking again while the photo sequence plays
        // reaches the gate branch instead of issuing a second card.
        Flags.DropsyHasIDCard = true;

        // The receptionist alternates custom poses with short pauses. The Camera pose plays the
        // shutter sound from its callback, and the card is added to the inventory only after the
        // Give pose.
        Director.Enqueue(
            Dialogue2.ScriptPlay("Heard News", gameObject),
            0.5f,
            Dialogue2.ScriptPlay("Take Picture", gameObject),
            0.5f,
            manager.ScriptedPlayCustom("Crouch"),
            0.2f,
            SoundPlayer.ScriptPlay("Audio/Sounds/Characters/People Speech/woman-7"),
            manager.ScriptedPlayCustom("Camera", null, 10, () =>
            {
                SoundPlayer.Play("Audio/Sounds/new sounds/skyscraper sounds/camera");
            }),
            0.2f,
            manager.ScriptedPlayCustom("Crouch"),
            0.2f,
            manager.ScriptedPlayCustom("Type"),
            0.2f,
            manager.ScriptedPlayCustom("Crouch"),
            0.2f,
            manager.ScriptedPlayCustom("Give"),
            0.2f,
            ScriptEvent.Do(() =>
            {
                Inventory.Add("ID Card");
                SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
            }),
            1f,
            Dialogue2.ScriptPlay("Use Gate", gameObject)
        );
    }

    private void Hug()
    {
        // The hug walk ends with the receptionist facing left for the hug and HuggedReceptionist
        // set. After the 2.5 pause, the queue turns her back to face right.
        if (Flags.AntInvitedDropsy && Flags.SnackReceptionGateOpen)
        {
            Director.Enqueue(
                Player.Dropsy.walker.ScriptWalkTo(
                    hugpoint.position.x, hugpoint.position.y,
                    Directions.Right, () =>
                    {
                        Player.Dropsy.manager.PlayCustom("Hug Success Side");
                        manager.FaceLeft();
                        manager.PlayCustom("Hug");
                        Flags.HuggedReceptionist = true;
                    }),
                2.5,
                ScriptEvent.Do(() => manager.FaceRight()
            ));
        }
        else if (Flags.AntInvitedDropsy && !Flags.SnackReceptionGateOpen)
        {
            Director.Enqueue(Dialogue2.ScriptPlay("Use Gate", gameObject));
        }
        else
        {
            // Without an invitation, the refusal line is queued, and Dropsy's own refusal is
            // queued as well.
            Director.Enqueue(Dialogue2.ScriptPlay("No Dropsy", gameObject));
            Player.Dropsy.EnqueueNo();
        }
    }
}
