/*
 * Drives the mine foreman across several scenes, with all progress kept in global Flags. Until the
 * first mine crank is used, a click asks Dropsy to reopen the mine. Handing over the broken crank
 * swaps it for Mine Crank 1. Once that crank is used, clicks yield the second picture half and
 * mark the shaman on the world map. Returning Picture Half 1 takes both halves and starts the boat
 * trip. When he reaches the Red Clay Island cabin, Start plays the reunion with the shaman once
 * and afterwards keeps him parked beside the shaman. Hugs are refused until the brothers are
 * reunited.
 */
using UnityEngine;

public class BehaviourRCVForeman : MonoBehaviour, IHandleEvents {
    private Walker walker;
    private AnimationManager manager;
    /// <summary>
    /// Looked up only in Hug, and only in City North.
    /// </summary>
    Transform foremanhugpoint;
    public Sprite PictureSprite;
    public Sprite GiveBrokenCrank;

    void Awake() {
        walker = gameObject.GetComponent<Walker>();
        manager = gameObject.GetComponent<AnimationManager>();
    }

    void Start() {
        walker.TurnTo(Directions.Left);

        // ForemanBoatTrip is set just before the boat scene; arriving at the cabin with it set
        // plays the reunion once, since ReuniteBrothers clears it at once. Later visits find
        // BrothersReunited set instead.
        if (RoomProperties.CurrentSceneName == "Red Clay Island Cabin" && (Flags.ForemanBoatTrip == true || Flags.BrothersReunited)) { 
            // On later visits he is made unclickable, placed on the shaman's WalkToPoint facing
            // left, and the reunion is skipped.
            if (Flags.BrothersReunited) {
                GetComponent<Clickable>().enabled = false;
                transform.position = GameObject.Find("Red Clay Shaman").transform.Find("WalkToPoint").transform.position;
                walker.SetDirection(Directions.Left);
                return;
            }
            ReuniteBrothers();
        }
    }

    public EventResponse HandleEvent(string type, string action) {
        if (type == "Arrive") {
            // The broken crank must match exactly. The picture and tome checks use Contains, so
            // any item name that includes "Picture Half 1" or "Tome Page" matches.
            if (action == "Mine Crank Broken") {
                GiveCrank();
            } else if (action == "Click") {
                Click();
            } else if (action == "Hug") {
                Hug();
            } else if (action.Contains("Picture Half 1")) {
                ReceivePicture();
            } else if (action.Contains("Tome Page")) {
                TalkAboutTome();
            } else return EventResponse.Unhandled;
            
            return EventResponse.Handled;
        }

        return EventResponse.Unhandled;
    }    

    /// <summary>
    /// Once the first crank is used and the brothers are not yet reunited, every click runs
    /// GivePicture. Before the crank is used, a click asks to reopen the mine, and this holds even
    /// if the brothers are already reunited.
    /// </summary>
    void Click() {
        if (Flags.MineUsedCrank1 && !Flags.BrothersReunited) {
            GivePicture();
        } else if (Flags.MineUsedCrank1 && Flags.BrothersReunited) {
            Dialogue2.Find("Talk To My Brother", gameObject).Play();
        }
        else {
            Dialogue2.Find("Reopen The Mine", gameObject).Play();
        }
    }
    void Hug() {
        if (Flags.BrothersReunited) {
            // In City North, Dropsy first walks to the "Foreman Hug Point" before the hugs.
            // Elsewhere the foreman just faces left and both hug on the spot.
            if (RoomProperties.CurrentSceneName == "City North") {
                foremanhugpoint = GameObject.Find("Foreman Hug Point").transform;
                Director.Enqueue(
                    ScriptEvent.Do(() => {
                        walker.TurnTo(Directions.Right);
                        Player.Dropsy.walker.WalkTo(foremanhugpoint.position.x, foremanhugpoint.position.y, Directions.Left, () => {
                            Player.Dropsy.manager.PlayCustom("Hug Success Side");
                            manager.PlayCustom("Hug");
                        });
                    })
                );
            } else {
                manager.FaceLeft();
                Player.Dropsy.manager.PlayCustom("Hug Success Side");
                manager.PlayCustom("Hug");
            }
        } else {
            Dialogue2.Find("No Thank You", gameObject).Play();
            Player.FireEvent("Shrug");
        }
    }

    /// <summary>
    /// The give and the dialogue play every time. The walk and the crank swap are queued only when
    /// DropsyHasCrank1 is false at the moment of the call. The flag is set at (322, -84), before he
    /// walks back to (248, -84), where the broken crank is replaced by Mine Crank 1.
    /// </summary>
    void GiveCrank() {
        Director.Enqueue(
            ScriptEvent.Do(Player.Dropsy.GiveItem, "Mine Crank Broken").Until(Player.Dropsy.manager.NotPlayingCustom),
            0.5f,
            Dialogue2.ScriptPlay("Give Crank 1", gameObject)
        );

        if (!Flags.DropsyHasCrank1) {
            Director.Enqueue(
                walker.ScriptWalkTo(322f, -84f),
                0.5,
                ScriptEvent.Do(() => {
                    Flags.DropsyHasCrank1 = true;
                }),
                walker.ScriptWalkTo(248f, -84f),
                0.5,
                ScriptEvent.Do(() => {
                    Inventory.Add("Mine Crank 1", true, null);
                    Inventory.Remove("Mine Crank Broken");

                    SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
                })
            );
        }
    }

    /// <summary>
    /// Always takes "Tome Page 1", whichever tome page action matched.
    /// </summary>
    void TalkAboutTome() {
        Director.Enqueue(
            Player.Dropsy.ScriptGiveItem("Tome Page 1"),
            Dialogue2.ScriptPlay("Go To RCV", gameObject)
        );
    }
    
    /// <summary>
    /// The crying step waits until his "Cry" animation ends. The walk and the handing over of
    /// Picture Half 2 happen only while DropsyHasPictureHalf2 is false. The dialogue and the map
    /// marker come back on every call.
    /// </summary>
    void GivePicture() {
        Director.Enqueue(
            Dialogue2.ScriptPlay("I Don't Have Crank 2", gameObject),
            ScriptEvent.Do(() => {
                Dialogue2.Find("Sad", gameObject).Play();
                manager.PlayCustom("Cry");
            }).Until(() => manager.NotPlayingCustom()),
            1
        );

        if (!Flags.DropsyHasPictureHalf2) {
            Director.Enqueue(
                walker.ScriptWalkTo(298f, -84f),
                0.5,
                ScriptEvent.Do(() => { Flags.DropsyHasPictureHalf2 = true; }),
                walker.ScriptWalkTo(248f, -84f),
                0.5,
                ScriptEvent.Do(() => {
                    Inventory.Add("Picture Half 2", true, null);

                    SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
                }),
                1,
                Dialogue2.ScriptPlay("Go To RCV", gameObject),
                1
            );
        }

        WorldMap.EnqueueShowPoint("Shaman Marker");
    }
    /// <summary>
    /// The exit point is read, and both picture halves are removed, right away, before any queued
    /// step runs. Then the foreman walks off, Dropsy follows half a second later, and after 4.8
    /// seconds the screen fades and the boat trip scene loads.
    /// </summary>
    void ReceivePicture() {
        Vector3 exit = GameObject.Find("Exit to City Main").transform.Find("WalkOffPoint").transform.position;
        Inventory.Remove("Picture Half 1");
        Inventory.Remove("Picture Half 2");
        Director.Enqueue(
            ScriptEvent.Do(Player.Dropsy.GiveItem, "Picture Half 1").Until(Player.Dropsy.manager.NotPlayingCustom),
            0.5f,
            Dialogue2.ScriptPlay("Take Me To My Brother", gameObject),
            1f,
            ScriptEvent.Do(() => {
                walker.WalkTo(exit);
            }),
            0.5f,
            ScriptEvent.Do(() => {
                Player.Dropsy.walker.WalkTo(exit);
            }),
            4.8f,
            ScreenFader.ScriptFadeOut(),
            3f,
            ScriptEvent.Do(() => {
                Flags.GeneratorIsOn = true;
                Flags.ShamanIsScared = false;
                // This is the flag Start checks on arrival at the cabin to decide whether to play
                // ReuniteBrothers.
                Flags.ForemanBoatTrip = true;
                SceneBridge.ChangeToScene("Red Clay Boat Trip");
            }),
            ScreenFader.ScriptFadeIn(),
            3f
        );
    }

    /// <summary>
    /// ForemanBoatTrip is cleared first so the reunion plays only once. The crank branch is chosen
    /// when this method runs, not when the queue reaches it. With Crank 1 in hand, the shaman walks
    /// over and gives Mine Crank 2. Without it, Dropsy walks to the shaman instead. Either way the
    /// scene ends with Dropsy hugging the shaman. BrothersReunited is set only in the last step.
    /// </summary>
    void ReuniteBrothers() {
        Flags.ForemanBoatTrip = false;
        GetComponent<Clickable>().enabled = false;
        GameObject shaman = GameObject.Find("Red Clay Shaman");
        AnimationManager shamanManager = shaman.GetComponent<AnimationManager>();
        Walker shamanWalker = shaman.GetComponent<Walker>();

        Dialogue2 shamanSpotsYouAsYoureWalkingInDialogue = Dialogue2.Find("Is It Really You Too?", shaman);
        Dialogue2 shamanReunionDialogue = Dialogue2.Find("I Love You Too Bro", shaman);
        Dialogue2 giveCrankDialogue = Dialogue2.Find("Here's Crank 2", shaman);
        Dialogue2 foremanSpotsYouAsYoureWalkingInDialogue = Dialogue2.Find("Is It Really You?", gameObject);
        Dialogue2 reunionDialogue = Dialogue2.Find("I Love You Bro", gameObject);
        Dialogue2 foremanThanksYouDialogue = Dialogue2.Find("Thank You", gameObject);
        Dialogue2 foremanMissingCrankDialogue = Dialogue2.Find("Dropsy Needs Crank 2", gameObject);

        Player.Dropsy.walker.WalkTo(-125, -76, Directions.UpRight);
        Director.Enqueue(
            walker.ScriptWalkTo(GameObject.Find("Red Clay Shaman").transform.Find("WalkToPoint").transform.position, Directions.Left),
            foremanSpotsYouAsYoureWalkingInDialogue.ScriptPlay(),
            shamanSpotsYouAsYoureWalkingInDialogue.ScriptPlay(),
            ScriptEvent.Do(() => {
                // The foreman's sprite is hidden while the shaman plays "Hug Brother" and shown
                // again in that animation's completion callback.
                manager.controller.spriteRenderer.enabled = false;
                shamanManager.PlayCustom("Hug Brother", () => {
                    manager.controller.spriteRenderer.enabled = true;
                });
            }).Until(shamanManager.NotPlayingCustom),
            reunionDialogue.ScriptPlay(),
            shamanReunionDialogue.ScriptPlay(),
            walker.ScriptWalkTo(new Vector3(-88, -76, 0), Directions.None),
            foremanThanksYouDialogue.ScriptPlay(),
            ScriptEvent.Do(() => {
                Player.Dropsy.manager.PlayCustom("Hug Success Side");
                manager.PlayCustom("Hug");
                Flags.HuggedForeman = true;
            }).Until(Player.Dropsy.manager.NotPlayingCustom),
            2.6f,
            walker.ScriptTurnTo(Directions.Right)
        );

        if (Flags.DropsyHasCrank1) {
            Director.Enqueue(
                foremanMissingCrankDialogue.ScriptPlay(),
                shamanWalker.ScriptWalkTo(new Vector3(32, -60, 0), Directions.None),
                0.2f,
                shamanWalker.ScriptTurnTo(Directions.Left),
                giveCrankDialogue.ScriptPlay(),
                Player.Dropsy.walker.ScriptWalkTo(0, -64, Directions.Right),
                0.5f,
                ScriptEvent.Do(() => {
                    Inventory.Add("Mine Crank 2", true, null);

                    SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
                    Flags.DropsyHasCrank2 = true;
                }),
                1f
            );
        }

        if (!Flags.DropsyHasCrank1) {
            Director.Enqueue(
                Player.Dropsy.walker.ScriptWalkTo(GameObject.Find("Red Clay Shaman").transform.Find("WalkToPoint").transform.position, Directions.Left),
                0.5f
            );
        }

        Director.Enqueue(
            ScriptEvent.Do(() => {
                Player.Dropsy.manager.PlayCustom("Hug Success Side");
                shamanManager.PlayCustom("Hug");
            }),
            ScriptEvent.Do(() => {
                Flags.BrothersReunited = true;
                Flags.HuggedRCVBros = true;
                Flags.HuggedShaman = true;
            })
        );
    }
}
