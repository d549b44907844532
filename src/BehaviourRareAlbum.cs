/*
 * Handles the album near the shaman. When Birdy is used on it and the shaman is scared, the album
 * falls to the ground. Otherwise the shaman hands it over after the reunion, or sends Dropsy away
 * before it. Every Arrive action is reported handled, though only Birdy does anything.
 */
using System;
using UnityEngine;

public class BehaviourRareAlbum : MonoBehaviour, IHandleEvents
{
    private AnimationController controller;
    private BehaviourRCVShaman shaman;

    private void Awake()
    {
        controller = gameObject.GetComponentInChildren<AnimationController>();
        // The shaman must be in the scene as "Red Clay Shaman" when Awake runs. If he is later
        // destroyed for being scared, Birdy only reaches CollectAlbum, which does not use this
        // reference.
        shaman = GameObject.Find("Red Clay Shaman").GetComponent<BehaviourRCVShaman>();

        //The flags below could be checked in Start, but by doing it in awake, we can
        //prevent an annoying one-frame glitch

        if(Flags.GeneratorIsOn)
            Flags.AlbumIsOnGround = false;
    }

    public EventResponse HandleEvent(string type, string action)
    {
        if(type == "Arrive")
        {
            if(action == "Birdy")
            {
                if(Flags.ShamanIsScared)
                    CollectAlbum();
                else
                    GetTold();
            }

            return EventResponse.Handled;
        }

        return EventResponse.Unhandled;
    }

    private void CollectAlbum()
    {
        Director.Enqueue(
            ScriptEvent.Do(() =>
            {
                controller.Play("Fall");
            }).Until(controller.HasFinished),

            ScriptEvent.Do(() =>
            {
                // The ground flag is set in the step queued after the fall animation, which is
                // chained with controller.HasFinished through Until.
                Flags.AlbumIsOnGround = true;
            })
        );
    }

    private void GetTold()
    {
        // The album goes to the inventory only after the reunion; without it, the shaman's
        // TellDropsyToGoAway scene runs instead.
        if(Flags.BrothersReunited)
        {
            Director.Enqueue(
                shaman.GetComponent<Walker>().ScriptTurnTo(Directions.Left),
                Player.Dropsy.walker.ScriptWalkTo(-115, -60, Directions.Right, null),
                Dialogue2.ScriptPlay("Give Record Away", gameObject),
                ScriptEvent.Do(() =>
                {
                    Inventory.Add("Rare Album");

                    SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");

                    Flags.DropsyHasRareAlbum = true;
                })
            );
        }
        else
            shaman.TellDropsyToGoAway();
    }
}
