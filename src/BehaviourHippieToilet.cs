/*
 * Controls a toilet whose look and use depend on Flags.ToiletPaperMounted. The toilet sprite is
 * updated every frame from that flag. A click queues a faded sound scene when paper is mounted;
 * otherwise Dropsy turns down and refuses.
 */
using UnityEngine;

public class BehaviourHippieToilet : MonoBehaviour, IHandleEvents {
    /// <summary>
    /// This static flag is shared by every instance and is never reset in this class. It is read
    /// through the achievement check.
    /// </summary>
    public static bool Used;
    private AnimationController controller;
    private Walker walker;
    
    private void Start()
    {
        controller = transform.GetComponentInChildren<AnimationController>();
    }
    
    private void Update()
    {
        // Because this runs every frame, the toilet shows "Complete" in the same frame the flag is
        // set elsewhere, with no event needed.
        controller.Play(Flags.ToiletPaperMounted ? "Complete" : "No TP");
    }
    
    public EventResponse HandleEvent(string type, string action)
    {
        if (type == "Arrive" && action == "Click")
        {
            if (Flags.ToiletPaperMounted)
            {
                Director.Enqueue
                (
                    ScreenFader.ScriptFadeOut(),
                    2.5,
                    ScriptEvent.Do(Dropsy.SoundFart),
                    3,
                    ScriptEvent.Do(() =>
                    {
                        Dropsy.SoundDelighted(); 
                        Player.Dropsy.walker.SetDirection(Directions.DownRight);
                    }),
                    2,
                    ScreenFader.ScriptFadeIn()
                );
                // Used and the achievement check happen when the click is handled, before any of
                // the queued faded sequence has played.
                Used = true;
                Achievements.CheckARegularClown();
            }
            else
            {
                Director.Enqueue
                (
                    ScriptEvent.Do(() => { Player.Dropsy.walker.TurnTo(Directions.Down); }),
                    ScriptEvent.Do(() => { Player.Dropsy.EnqueueNo(); })
                );
            }
            return EventResponse.Handled;
        }
        return EventResponse.Unhandled;
    }
}
