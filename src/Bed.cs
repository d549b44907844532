using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Bed : MonoBehaviour, IHandleEvents
{
    public static TimeOfDay wakeupAt = TimeOfDay.Dawn;
    public static bool ShouldWakeUp = false;
    /// <summary>
    /// Starting at -24 lets the very first sleep dream even when Clock.TotalHours is 0, because 0 -
    /// (-24) = 24.
    /// </summary>
    private static int lastDreamHour = -24;
    private static bool dreamedLastSleep = false;

    public AudioClip wakeup;
    public bool WakeupFacingLeft;
    public bool CanDreamHere;
    
    private GameObject blanket;
    private Transform wakeupSpot;
    private Transform companionSpot;

    private void Awake()
    {
        wakeupSpot = transform.Find("Wakeup Spot");
        companionSpot = transform.Find("Companion Spot");
        blanket = GameObject.Find("Blanket");
    }

    void Start()
    {
        if (ShouldWakeUp)
        {
            EnqueueWakeUp();
        }
    }

    public EventResponse HandleEvent(string type, string action)
    {
        if (type == "Arrive")
        {
            if (action == "Click" && Flags.DadGoneToWork && !Flags.OpeningNight)
            {
                SleepClockWindow.Show(this);
            }
            else
            {
                Player.FireEvent("No", null);
            }

            return EventResponse.Handled;
        }

        return EventResponse.Unhandled;
    }

    public void Sleep(TimeOfDay until)
    {
        wakeupAt = until;

        // A dream needs at least 24 game hours since the last one, and never follows a sleep that
        // was itself a dream.
        if(Clock.TotalHours - lastDreamHour >= 24 && !dreamedLastSleep && CanDreamHere)
        {
            Dream();
            return;
        }

        dreamedLastSleep = false;
        
        // Store the current scene name
        Strings.SleepScene = SceneManager.GetActiveScene().name;

        // Change the scene
        // Fade the screen when going to another scene
        Director.Enqueue(new object[]
        {
            ScreenFader.ScriptFadeOut(),
            4,
            ScriptEvent.Do(() =>
            {
                // Static so the flag survives the scene reload; Start in the reloaded scene reads
                // it and runs the wake-up.
                ShouldWakeUp = true;
                // Sleeping reloads the current scene rather than changing it.
                SceneBridge.ChangeToScene(SceneManager.GetActiveScene().name);
            }),
            1,
            
        });
    }

    private void Dream()
    {
        dreamedLastSleep = true;
        lastDreamHour = Clock.TotalHours;

        // Dream scenes run from 2 up to 5; after "Dream 5" the counter wraps to 2 and grants the
        // achievement.
        var index = GameState.Numbers.ContainsKey("Dream") ? GameState.Numbers["Dream"] : 2;
        var dreamscene = "Dream " + index;

        // Store the current scene name
        Strings.SleepScene = SceneManager.GetActiveScene().name;

        // Change the scene
        // Fade the screen when going to another scene
        Director.Enqueue(new object[]
        {
            ScreenFader.ScriptFadeOut(),
            4,
            ScriptEvent.Do(() =>
            {
                SceneBridge.ChangeToScene(dreamscene);
            }),
            1,
            ScriptEvent.Do(() =>
            {
                CameraSystem.SnapTo(Player.Dropsy.gameObject);
            }),
            ScreenFader.ScriptFadeIn()
        });

        // The counter advances as soon as the dream is queued, before the scene change runs.
        index++;
        if(index == 6)
        {
            index = 2;
            Achievements.SetDreamweaver();
        }

        GameState.Numbers["Dream"] = index;
    }

    public void EnqueueWakeUp()
    {
        // Cleared first so a later Start does not queue the wake-up a second time.
        ShouldWakeUp = false;

        // Pop back up
        Director.Enqueue(new object[]{
            // First setup the positions and states of the characters
            ScriptEvent.Do(WakeupPrep),

            // Fade in from the black
            ScriptEvent.Do(ScreenFader.FadeIn),

            // Make the player pop up out of bed
            ScriptEvent.Do(() =>
            {
                Player.Dropsy.manager.PlayCustom(blanket == null ? "Stunned" : "Wake Up", () =>
                {
                    // Enable the blanket once we're done
                    if (blanket != null)
                    {
                        blanket.GetComponent<SpriteRenderer>().enabled = true;
                    }
                });
            }).Until(() => Player.Dropsy.manager.NotPlayingCustom()),

            // Wait just a little bit
            1,

            // Flag for no longer tired, and drop the player to the floor
            ScriptEvent.Do(() =>
            {
                Flags.DropsyIsTired = false;
                Flags.DropsyHasWokenUp = true;
                Player.Dropsy.walker.Stop();

                if (!Flags.DropsyHasBirdysMom && !Flags.BirdyHasRejoined && Flags.TrainedMousy)
                {
                    EnqueueBirdyLeaves();
                }
            })
        });

        if (Flags.OpeningNight)
        {
            Director.Enqueue(new object[]
            {
                ScriptEvent.Do(() => Player.Dropsy.walker.TurnTo(Directions.Left)).Until(() => Player.Dropsy.walker.IsStopped()),
                1,
                ScriptEvent.Do(() => Player.Dropsy.walker.TurnTo(Directions.Right)).Until(() => Player.Dropsy.walker.IsStopped()),
                1
            });

            Player.Dropsy.EnqueueShrug();
        }
    }

    /// <summary>
    /// First call when we're waking up
    /// </summary>
    private void WakeupPrep()
    {
        var newPosition = wakeupSpot.position;

        // Special things occur if this is the first time we're waking up
        if (!Flags.FirstTimeWakingUp)
        {
            Flags.FirstTimeWakingUp = true;
            
            // The TV turns on the first time you wake up
            Flags.TVIsOn = true;
            
            // The clock skips to dawn the first time you wake up
            Clock.SkipForwardTo(TimeOfDay.Dawn);

            // The clock is also frozen the first time you wake up
            Clock.PauseTime = true;

            // Make Eughh available again, because of things that happened last time we played
            Eughh.IsAvailable = true;

            // Fallback position for the companions,
            // until we can find the walk-off point in the game's first bigtop scene
            newPosition = new Vector3(600, 0, 0);

            // The fallback point at (600, 0, 0) stays in use if the entry bridge or its
            // WalkOffPoint cannot be found.
            try
            {
                // Set new position to the walk-off point in the game's first bigtop scene, if possible
                var bridges = UnityEngine.Object.FindObjectsOfType<SceneBridge>();
                var start = bridges.FirstOrDefault(b => b.isDefaultEntryPoint);

                if (start != null)
                {
                    newPosition = start.transform.Find("WalkOffPoint").position;
                }
            }
            catch { }

            // Reset Eughh and recall him
            Player.Eughh.Enabled = true;
            Player.Eughh.shouldFollow = true;
        }
        else
        {
            if (Flags.OpeningNight)
            {
                // Snap the clock to noon during opening night, because reasons.
                Clock.SkipForwardTo(TimeOfDay.Day);
            }
            else
            {
                // Otherwise, for any other time, skip the clock to the expected wakeup time
                Clock.SkipForwardTo(wakeupAt);
            }
        }

        // Play the wakeup sound
        if (!Flags.OpeningNight)
        {
            // The scene name is lower-cased, so this comparison ignores case.
            if (SceneManager.GetActiveScene().name.ToLower() != "bigtop living area" || !Flags.DadSickInside)
            {
                MusicPlayer.PlayMusic(wakeup);
            }
        }

        // Setup Dropsy's position and state
        Player.Dropsy.transform.position = wakeupSpot.position;
        Player.Dropsy.walker.SetDirection(WakeupFacingLeft ? Directions.Left : Directions.Right);
        Player.Dropsy.walker.Stop();

        // Pop down the blanket if it has been set up
        if(blanket != null)
        {
            blanket.GetComponent<SpriteRenderer>().enabled = false;
            // The blanket sits hidden at the wake spot until the wake-up animation ends and the
            // finish callback shows it again.
            blanket.transform.position = wakeupSpot.position;
        }

        // Snap camera directly above the player
        CameraSystem.SnapTo(Player.Dropsy.transform.position);

        // Setup companions
        // If Birdy isn't going to leave this morning, we need to update her visible state, no matter what
        if (!Flags.DropsyHasBirdysMom && Flags.TrainedMousy)
        {
            Birdy.IsAvailable = false;
            Player.Birdy.Enabled = false;
            Player.Birdy.gameObject.SetActive(false);
            Player.Birdy.shouldFollow = false;
        }

        // Eughh follows next to Dropsy
        if(Player.Eughh.Enabled)
            Player.Eughh.transform.position = newPosition;

        if (Player.Mousy.Enabled)
        {
            Player.Mousy.transform.position = newPosition;
        }

        if (Player.Birdy.Enabled)
        {
            Player.Birdy.transform.position = newPosition;
        }
    }

    private void EnqueueBirdyLeaves()
    {
        // Make Birdy unavailable and disappears
        Birdy.IsAvailable = false;
        Player.Birdy.Enabled = false;
        Player.Birdy.gameObject.SetActive(false);
        Player.Birdy.shouldFollow = false;
        Flags.BirdyAtMine = true;

        // Eughh takes off to the trailer
        Player.Eughh.shouldFollow = false;

        Director.Enqueue(new object[]
        {
            Player.Eughh.walker.ScriptWalkTo(companionSpot.position,
            companionSpot.position.x > transform.position.x ? Directions.Left : Directions.Right,
            () =>
            {
                Player.Eughh.manager.PlayCustom("Bark");
            }),

            1.0f,

            Dialogue2.ScriptPlay("Find Birdy", GameObject.Find("Eughh")),

            0.5f,

            ScriptEvent.Do(() =>
            {
               Player.Eughh.shouldFollow = true;
               Player.Eughh.manager.StopCustom();
            }),

            0.1f,

            Player.Dropsy.walker.ScriptWalkTo(Player.Dropsy.transform.position.x + 30, Player.Dropsy.transform.position.y, Directions.None)
        });
    }
}
