/*
 * Drives the church preacher. On scene start he moves any tape in the shared tape player onto the
 * church floor as a cassette Dropsy can pick up. At night he is destroyed unless
 * Director.BlockControl is set, and once changed he is moved to fixed spots at dawn and dusk. Each
 * frame Update syncs the sermon audio, notes when Dropsy gets up from the pew, and picks a state:
 * before the shutter opens he preaches on a timer and goes to fix the radio once a tape plays;
 * after it opens he runs the enlightenment cutscene. Flags.PreacherHasChanged decides whether
 * clicks and hugs get a friendly answer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BehaviourPreacher : MonoBehaviour, IHandleEvents {
    private Walker walker;
    private AnimationManager manager;
    TapePlayer tapePlayer;
    /// <summary>
    /// True while Dropsy's custom animation is "Sit Down Church"; Update uses it to catch the frame
    /// he stops sitting.
    /// </summary>
    bool dropsyIsListening;
    /// <summary>
    /// Seconds until the next preach attempt. It keeps counting down below zero while he is
    /// distracted or a line is still playing.
    /// </summary>
    float preachTimer;
    public AudioSource preachAudioSource;
    /// <summary>
    /// Set to true only by FixRadio, and nothing in this class sets it back. While it is true no
    /// sermon starts and Update never turns the sermon audio back on.
    /// </summary>
    public bool IsDistracted { get; private set; }

    /// <summary>
    /// The one dialogue this preacher owns. Talk and TellDropsyToGoAway stop it before starting
    /// theirs, so two of his lines never overlap.
    /// </summary>
    private Dialogue2 currentDialogue;

    void Start() {
        tapePlayer = GameObject.Find("Tape Player").GetComponent<TapePlayer>();
        walker = gameObject.GetComponent<Walker>();
        manager = gameObject.GetComponent<AnimationManager>();
        // This runs before the night check, so the tape still moves to the floor even when the
        // preacher is about to be destroyed. Destroy is deferred to the end of the frame, so the
        // rest of Start also still runs.
        PutCassetteOnFloor();

        walker.TurnTo(Directions.Left);

        // Whether he is kept at night depends only on Director.BlockControl at scene start, which
        // is how the night-time church scene near the end of BecomeEnlightened can still find him.
        if (Clock.CurrentTime == TimeOfDay.Night && !Director.BlockControl) {
            Destroy(gameObject);
        }

        if (Clock.CurrentTime == TimeOfDay.Dawn && Flags.PreacherHasChanged) {
            gameObject.transform.position = new Vector3(232, 12, 0);
            walker.TurnTo(Directions.Right);
        }

        if (Clock.CurrentTime == TimeOfDay.Dusk && Flags.PreacherHasChanged) {
            gameObject.transform.position = new Vector3(366, -3, 0);
            walker.TurnTo(Directions.Right);
        }
    }

    void Update() {
        // Sound off forces the source off every frame. Sound on only re-enables it while he is not
        // distracted, so the disabling done in FixRadio lasts.
        if (!Settings.Sound) {
            preachAudioSource.enabled = false;
        }
        else if (IsDistracted == false) {
            preachAudioSource.enabled = true;
        }

        // The flag is set on the falling edge, when Dropsy stops sitting, not when he sits. For
        // example: sitting on one frame sets dropsyIsListening, and on the next frame with any
        // other animation the flag is set once and the local value is cleared.
        if (Player.Dropsy.manager.customAnimationName == "Sit Down Church") {
            dropsyIsListening = true;
        } else if (dropsyIsListening) {
            dropsyIsListening = false;
            Flags.DropsyHasListenedToSermon = true;
        }

        if (Flags.PreacherHasChanged) {
            // Reapplied every frame, so after the change any TalkingAnimation set by Preach is
            // overwritten with "Talk".
            manager.IdleAnimation = "Idle";
            manager.TalkingAnimation = "Talk";
        } else {
            if (Flags.ChurchShutterOpened) {
                // This branch is checked every frame until BecomeEnlightened sets
                // PreacherHasChanged near the end of its queue. The BlockControl check is the only
                // thing here that keeps it from being queued again on each of those frames.
                if (!Director.BlockControl) {
                    BecomeEnlightened();
                }
            } else {
                preachTimer -= Time.deltaTime;
                // Once the timer runs out, Preach is called every frame, but it only starts a line
                // when the previous one has finished.
                if (preachTimer <= 0 && !IsDistracted) {
                    Preach();
                }

                if (tapePlayer.Playing && !Flags.PreacherHasChanged) {
                    // FixRadio returns at once after the first call, so calling it every frame
                    // while the tape plays has no further effect.
                    FixRadio();
                }
            }
        }
    }

    /// <summary>
    /// First, if the tape player holds a tape, any cassette already on the floor goes to the
    /// inventory and the player's tape becomes the floor cassette. The player is then emptied and
    /// stopped. For example, with "Cassette 1" in the player and "Cassette 2" on the floor,
    /// Cassette 2 is added to the inventory and Cassette 1 lies on the floor. Next, the scene's
    /// "Cassette" object is shown only when a floor cassette is named. It grants that name, and its
    /// sprite is copied from the matching inventory item.
    /// </summary>
    void PutCassetteOnFloor() {
        if (tapePlayer.HasTape) {
            if (!string.IsNullOrEmpty(Strings.ChurchFloorCassette)) {
                Inventory.Add(Strings.ChurchFloorCassette, false, null);
            }

            Strings.ChurchFloorCassette = tapePlayer.Tape;
            tapePlayer.Tape = "";
            tapePlayer.Playing = false;
        }

        GameObject cassette = GameObject.Find("Cassette");

        if (cassette != null) {
            cassette.SetActive(!string.IsNullOrEmpty(Strings.ChurchFloorCassette));
            cassette.GetComponent<GrantInventoryItem>().ItemToGrant = Strings.ChurchFloorCassette;
            if (!string.IsNullOrEmpty(Strings.ChurchFloorCassette)) {
                // This needs a scene object named exactly like the cassette, carrying an
                // InventoryItem component.
                Sprite tapeSprite = GameObject.Find(Strings.ChurchFloorCassette).GetComponent<InventoryItem>().CursorSprite;
                cassette.GetComponent<SpriteRenderer>().sprite = tapeSprite;
            }
        }
    }

    /// <summary>
    /// Only "Arrive" events are answered. Any Arrive action counts as Handled, even one that is
    /// neither Click nor Hug.
    /// </summary>
    public EventResponse HandleEvent(string type, string action) {
        if (type == "Arrive") {
            if (action == "Click" && Flags.PreacherHasChanged) {
                Talk();
            } else if (action == "Click" && !Flags.PreacherHasChanged) {
                TellDropsyToGoAway();
            } else if (action == "Hug") {
                Hug();
            }

            return EventResponse.Handled;
        }

        return EventResponse.Unhandled;
    }

    /// <summary>
    /// TalkingAnimation is switched to "Preach" on every call, even when a line is already playing.
    /// A new random Preach line starts only when none is playing, and the timer is then reset so
    /// the next attempt comes at least two seconds later.
    /// </summary>
    void Preach() {
        manager.TalkingAnimation = "Preach";
        if (currentDialogue == null || !currentDialogue.IsPlaying) {
            currentDialogue = Dialogue2.Find("Preach" + Util.random.Next(1, 4).ToString(), gameObject);
            currentDialogue.Play();
            preachTimer = 2;
        }
    }

    void Talk() {
        if (currentDialogue != null) {
            currentDialogue.Stop();
        }

        currentDialogue = Dialogue2.Find("Dropsy Is Cool", gameObject);
        currentDialogue.Play();
    }

    public void TellDropsyToGoAway() {
        if (currentDialogue != null) {
            currentDialogue.Stop();
        }

        currentDialogue = Dialogue2.Find("No Sandwiches For Clowns", gameObject);
        currentDialogue.Play();
    }

    /// <summary>
    /// Runs once, guarded by IsDistracted. The radio's collider is turned off so it can't be
    /// clicked again. The queue walks Dropsy to (212, 24), waits two seconds, then cuts the sermon
    /// and its audio. The preacher then plays "Confused", walks to (312, 25) and plays "Fix Tape";
    /// the Director waits four more seconds afterwards.
    /// </summary>
    void FixRadio() {
        if (IsDistracted == true) {
            return;
        }

        IsDistracted = true;

        GameObject.Find("Radio").GetComponent<PolygonCollider2D>().enabled = false;

        CloseupWindow.Close();

        Director.Enqueue(
            Player.Dropsy.walker.ScriptWalkTo(212, 24, Directions.Right),
            2,
            ScriptEvent.Do(() => {
                if (currentDialogue != null) {
                    currentDialogue.Stop();
                }

                preachAudioSource.Stop();
                preachAudioSource.enabled = false;

                manager.PlayCustom("Confused", () => {
                    walker.WalkTo(312, 25, Directions.None, () => {
                        manager.PlayCustom("Fix Tape");
                    });
                });
            }),
            4
        );
    }

    /// <summary>
    /// A cutscene that spans two scene loads. The preacher looks out of the window, is surprised
    /// and speaks, and the screen fades. The time jumps to dusk and City Alley loads, showing the
    /// happy preacher. After five seconds it fades again, jumps to night and reloads City Church,
    /// where Dropsy and the preacher hug. SceneBridge.BlockPlacement stays true through both loads
    /// and is cleared only in the last step.
    /// </summary>
    void BecomeEnlightened() {
        Player.Dropsy.walker.WalkTo(330, -20, Directions.UpRight);
        SceneBridge.BlockPlacement = true;

        Director.Enqueue(
            1.5,
            walker.ScriptTurnTo(Directions.Right, () => {
                manager.IdleAnimation = "Look Out Window";
            }),
            2,
            walker.ScriptWalkTo(350, 15, Directions.Right),
            manager.ScriptedPlayCustom("Surprise"),
            Dialogue2.ScriptPlay("Hungry Hungry Hobos", gameObject),
            0.5,
            ScreenFader.ScriptFadeOut(),
            2,
            ScriptEvent.Do(() => {
                // Setting the flag before the load stops Update from queuing this cutscene again.
                // It also makes Start in the reloaded church treat him as changed.
                Flags.PreacherHasChanged = true;
                Clock.SkipForwardTo(TimeOfDay.Dusk);
                SceneManager.LoadScene("City Alley");
            }),
            ScriptEvent.Do(() => {
                // This is a separate step from the LoadScene call, which Unity finishes on a later
                // frame. The objects looked up here belong to City Alley.
                GameObject.Find("Church Preacher Happy").GetComponent<SpriteRenderer>().enabled = true;
                GameObject.Find("Church Preacher Happy").GetComponent<AnimationController>().FaceLeft();
                Player.Dropsy.transform.position = new Vector3(93f, -70f, 0f);
                Player.Dropsy.walker.TurnTo(Directions.DownLeft);
            }),
            0.5,
            ScreenFader.ScriptFadeIn(),

            5,
            ScreenFader.ScriptFadeOut(),
            2,
            ScriptEvent.Do(() => {
                Clock.SkipForwardTo(TimeOfDay.Night);
                SceneManager.LoadScene("City Church");
            }),
            ScriptEvent.Do(() => {
                // The night reload only keeps "Church Preacher" if Director.BlockControl is set
                // when his Start runs, so these lookups depend on that.
                CameraSystem.Follow(GameObject.Find("Church Preacher").transform, false);
                Player.Dropsy.transform.position = new Vector3(182f, 10f, 0f);
                GameObject.Find("Church Preacher").transform.position = new Vector3(220f, 16f, 0f);
                GameObject.Find("Church Preacher").GetComponent<Walker>().TurnTo(Directions.Right);
            }),
            1,
            ScriptEvent.Do(() => {
                // Places Dropsy at the same spot again one second later, just before the fade-in,
                // so he is at (182, 10) when the scene becomes visible.
                Player.Dropsy.transform.position = new Vector3(182f, 10f, 0f);
            }),
            ScreenFader.ScriptFadeIn(),

            3,
            ScriptEvent.Do(() => {
                // The hug also clears BlockPlacement and moves the camera back to Dropsy. Until
                // holds the queue while Dropsy's hug animation plays.
                GameObject.Find("Church Preacher").GetComponent<Walker>().TurnTo(Directions.Left);
                GameObject.Find("Church Preacher").GetComponent<AnimationManager>().FaceLeft();
                Player.Dropsy.manager.PlayCustom("Hug Success Side");
                GameObject.Find("Church Preacher").GetComponent<AnimationManager>().PlayCustom("Hug");
                Flags.HuggedPreacher = true;
                SceneBridge.BlockPlacement = false;
                CameraSystem.Follow(Player.Dropsy.transform, false);
            }).Until(Player.Dropsy.manager.NotPlayingCustom),
            0.5
        );
    }

    void Hug() {
        // Changed: he turns left and, half a second later, both play their hug animations.
        // Unchanged: the hug is refused with the same line as a click.
        if (Flags.PreacherHasChanged == true) {
            Director.Enqueue(
                ScriptEvent.Do(() => {
                    walker.TurnTo(Directions.Left);
                }),
                0.5,
                ScriptEvent.Do(() => {
                    Player.Dropsy.manager.PlayCustom("Hug Success Side");
                    manager.PlayCustom("Hug");
                })
            );
        } else {
            TellDropsyToGoAway();
        }
    }

}
