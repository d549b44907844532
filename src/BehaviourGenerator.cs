/*
 * Drives the generator. Update copies Flags.GeneratorIsOn into its animation, the lit cabin sprite
 * and its audio loop on every frame. Clicking it while it is on switches it off. On a fresh visit
 * with the generator off, Start queues a cutscene: the startup sound plays three times, the flag
 * turns on, and the fiddling shaman walks off and is removed.
 */
using UnityEngine;

public class BehaviourGenerator : MonoBehaviour, IHandleEvents
{
    private Clickable clickable;
    private AnimationController controller;
    private GameObject shaman;
    private SpriteRenderer cabin;
    private GameObject proximityfx;
    private AudioSource audioSource;

    private void Awake()
    {
        clickable = GetComponent<Clickable>();

        controller = GetComponentInChildren<AnimationController>();

        shaman = GameObject.Find("Fiddling Shaman");

        cabin = GameObject.Find("Lit Cabin").GetComponent<SpriteRenderer>();

        audioSource = GetComponent<AudioSource>();
    }

    private void Start()
    {
        // Entering from "Red Clay Island Cabin", or with the generator already running, skips the
        // cutscene and removes the shaman at once.
        if(Flags.GeneratorIsOn || RoomProperties.PreviousSceneName == "Red Clay Island Cabin")
        {
            Destroy(shaman);
            return;
        }

        // These flags are set as soon as the cutscene is queued, before any of it plays.
        Flags.HasSeenGenerator = true;
        Flags.ShamanIsScared = false;
        CameraSystem.ActiveInCutscene = false;

        Walker shamanWalker = shaman.GetComponent<Walker>();
        AnimationManager shamanAM = shaman.GetComponent<AnimationManager>();

        Director.Enqueue(
            ScriptEvent.Do(() =>
            {
                CameraSystem.SnapTo(shaman.transform.position);
            }),

            SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/misc new sounds/generator-start"),
            1,
            SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/misc new sounds/generator-start"),
            1,
            SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/misc new sounds/generator-start"),
            0.5,
            ScriptEvent.Do(() =>
            {
                // Flipping the flag mid-cutscene is what lights the sprite, the cabin and the
                // audio, through Update on the next frame.
                Flags.GeneratorIsOn = true;
            }),
            0.5,

            shamanWalker.ScriptWalkTo(-182, -48, Directions.None, null),
            ScriptEvent.Do(() =>
            {
                Destroy(shaman);
                CameraSystem.Follow(Player.Dropsy.transform, false);
            })
        );
    }

    private void Update()
    {
        controller.Play(Flags.GeneratorIsOn ? "On" : "Off");
        cabin.enabled = Flags.GeneratorIsOn;
        // Audio also needs Settings.Sound, so turning sound off keeps the loop silent while the
        // generator runs.
        audioSource.enabled = Flags.GeneratorIsOn && Settings.Sound;
    }

    public EventResponse HandleEvent(string type, string action)
    {
        // Switching off is refused once Dropsy has Picture Half 1; that click, a click while off,
        // and any other event are left unhandled.
        if(type == "Arrive" && action == "Click" && Flags.GeneratorIsOn && !Flags.DropsyHasPictureHalf1)
        {
            Flags.GeneratorIsOn = false;
            SoundPlayer.Play("Audio/Sounds/new sounds/misc new sounds/generator-off");

            return EventResponse.Handled;
        }

        return EventResponse.Unhandled;
    }
}
