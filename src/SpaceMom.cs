/*
 * Ends the game through Space Mom. Clicking her plays a dialogue line. A hug disables the cursor,
 * plays both hug animations and sets HuggedSpaceMom, then switches to the Credits scene after a
 * long pause and a fade.
 */
using System;
using UnityEngine;

public class SpaceMom : MonoBehaviour, IHandleEvents
{
    private AnimationManager manager;

    public void Awake()
    {
        manager = GetComponentInChildren<AnimationManager>();
    }

    public EventResponse HandleEvent(string type, string action)
    {
        if (type == "Arrive" && action == "Click")
        {
            Dialogue2.Play("Love Dropsy", gameObject);
            return EventResponse.Handled;
        }
        else if (type == "Arrive" && action == "Hug")
        {
            // Cleared before the queued fade-out runs, so that fade sees FadesToWhite as false.
            ScreenFader.FadesToWhite = false;

            Cursor.Disable = true;
            Director.Enqueue(
                ScriptEvent.Do(() =>
                {
                    Player.Dropsy.manager.PlayCustom("Hug SpaceMom");
                    manager.PlayCustom("Hug");
                    // The flag is written while Hugger.Quiet is on, and Quiet is switched off
                    // again straight after.
                    Hugger.Quiet = true;
                    Flags.HuggedSpaceMom = true;
                    Hugger.Quiet = false;
                }),
                10,
                ScreenFader.ScriptFadeOut(),
                5,
                ScriptEvent.Do(() =>
                {
                    SceneBridge.ChangeToScene("Credits");
                }),
                ScreenFader.ScriptFadeIn()
            );

            return EventResponse.Handled;
        }

        return EventResponse.Unhandled;
    }
}
