/*
 * Runs the Mousy companion. It registers itself as Player.mousy and decides at Start whether it
 * appears in the scene. It follows Dropsy while Dropsy is controlled and handles the hug and
 * costume actions through HandleEvent. It also swaps between two animation libraries for the
 * costume, and it cowers in the Junkyard Junk Piles until rescued.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;


public class Mousy : Player, IHandleEvents
{
    private Clickable clickable;

    private static AudioClip[] voices;

    public override Players PlayerType
    {
        get { return Players.Mousy; }
    }

    public static AudioClip RandomVoice
    {
        get
        {
            // The five clips load on first use and stay cached in the static array for all later
            // calls.
            if (voices == null)
            {
                voices = new[]
                {
                    Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/mousytalk-1"),
                    Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/mousytalk-2"),
                    Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/mousytalk-3"),
                    Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/mousytalk-4"),
                    Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/mousytalk-5"),
                };
            }

            return Util.Random(voices);
        }
    }

    public static void Talk()
    {
        SoundPlayer.PlayClip(RandomVoice);
    }

    public static bool IsAvailable
    {
        // Reading requires the flag, no opening night, a registered instance and no per-scene
        // opt-out. Setting writes only the flag, so a read right after setting true can still be
        // false.
        get { return Flags.MousyAvailable && !Flags.OpeningNight && Player.mousy != null && !Player.mousy.UnavailableForThisScene; }
        set { Flags.MousyAvailable = value; }
    }

    public override bool UnavailableForThisScene { get; set; }

    private AnimationStrip[] originalAnimations;
    private AnimationStrip[] costumeAnimations;

    public override void Awake()
    {
        base.Awake();
        Player.mousy = this;

        this.clickable = this.gameObject.GetComponent<Clickable>();

        // Expects at least two AnimationControllers among the children. The first supplies the
        // normal library and the second the costume library; the second is then disabled.
        AnimationController[] controllers = this.gameObject.GetComponentsInChildren<AnimationController>();
        this.originalAnimations = controllers[0].Library;
        this.costumeAnimations = controllers[1].Library;
        controllers[1].enabled = false;

        this.PutInStage();
    }

    const int StopDistance = 40;
    bool DisableClickable
    {
        get
        {
            // Mousy is clickable only while the cursor action is Hug or Mousy Costume, the two
            // actions HandleEvent acts on.
            return Cursor.CursorAction != "Hug" && Cursor.CursorAction != "Mousy Costume";
        }
    }

    public static bool IsWearingCostume
    {
        get
        {
            return Flags.MousyIsWearingCostume;
        }
    }

    public override void Start()
    {
        // In the junk piles scene, before the rescue and outside scripted control, Mousy is shown
        // but marked unavailable, so UpdateFollow never lets it follow. In every other case it
        // appears only when available.
        if (!Flags.MousyRescued && !Director.BlockControl && SceneManager.GetActiveScene().name.ToLower() == "junkyard junk piles") {
            this.Enabled = true;
            IsAvailable = false;
        } else {
            this.Enabled = IsAvailable;
        }
        

        base.Start();
        UpdateAnimationLibraryForCostume();
    }

    public override void Update()
    {
        //fix for Mousy running to infinity
        if (!Flags.MousyRescued && !Director.BlockControl) { 
            if (SceneManager.GetActiveScene().name == "Junkyard Junk Piles") {

                // Plays Scared whenever the walker has stopped and Scared isn't already playing.
                // The early return skips following and the rest of the per-frame logic.
                if (this.walker.IsStopped() && this.manager.customAnimationName != "Scared")
                {
                    this.manager.PlayCustom("Scared");
                }

                this.Enabled = true;
                this.shouldFollow = false;
                return;
            }   
        }

        // fix running forever scared
        if (Flags.MousyRescued) { 
            if (this.manager.customAnimationName == "Scared"){ 
                if (SceneManager.GetActiveScene().name == "Junkyard Junk Piles") { 
                    this.manager.StopCustom();
                }
            }
        }
        base.Update();

        if (Player.Current == Player.Dropsy)
        {
            UpdateFollow();
        }
        if (Player.Current == this)
        {
            shouldFollow = false;
        }

        clickable.Disabled = DisableClickable;
        if (dropsy.manager.customAnimationName == "Hug Mousy")
        {
            // Mousy's sprite is hidden while Dropsy's hug animation is on strips 3 to 14. The hug
            // is recorded once the animation passes strip 14.
            this.controller.GetComponent<Renderer>().enabled = (dropsy.controller.stripIndex < 3) || (dropsy.controller.stripIndex > 14);
            if (dropsy.controller.stripIndex > 14)
            {
                Flags.HuggedMousy = true;
            }
        }
        // A y below -900 means Mousy is still parked offstage, where PutInStage leaves it at
        // -2000. An available, enabled Mousy is then moved to Dropsy and stopped.
        if (Mousy.IsAvailable && this.Enabled && this.transform.position.y < -900) {
            this.transform.position = Player.Dropsy.transform.position;
            this.walker.Stop();
        }
    }

    protected override int FollowDistance
    {
        get
        {
            return 90;
        }
    }

    private void UpdateFollow()
    {
        Vector3 origin = this.transform.position;
        Vector3 target = Player.Dropsy.transform.position + new Vector3(0, 3, 0);
        // Each walk aims FollowDistance - StopDistance = 50 units toward a point 3 above Dropsy.
        // From 200 units away, Mousy heads for a point 150 away, and the walk is reissued each
        // frame until Mousy is within 90.
        Vector3 offset = (target - origin).normalized * (FollowDistance - StopDistance);

        float currentDistance = Vector2.Distance(
            new Vector2(this.transform.position.x, this.transform.position.y),
            new Vector2(target.x, target.y)
        );

        if (!IsAvailable)
        {
            this.shouldFollow = false;
        }

        if (this.shouldFollow && currentDistance > this.FollowDistance)
        {
            this.walker.WalkTo(origin + offset, Directions.None);
        }
    }

    public EventResponse HandleEvent(string type, string action)
    {
        if (type == "Arrive" && action == "Hug")
        {
            // The hug plays only when Dropsy arrived within StopDistance (40) of Mousy; otherwise
            // the event passes on.
            if (Vector2.Distance(new Vector2(Player.dropsy.transform.position.x, Player.dropsy.transform.position.y), new Vector2(Player.mousy.transform.position.x, Player.mousy.transform.position.y)) > StopDistance)
            {
                return EventResponse.Unhandled;
            }

            Director.Enqueue(Player.dropsy.manager.ScriptedPlayCustom("Hug Mousy"));
            return EventResponse.Handled;
        }
        else if (type == "Arrive" && action == "Mousy Costume")
        {
            BecomeCostumed();
            return EventResponse.Handled;
        }

        return EventResponse.Unhandled;
    }

    /// <summary>
    /// Left empty, so the No, Shrug and Scared player events do nothing while Mousy is controlled.
    /// </summary>
    public override void EnqueueShrug()
    {
    }

    public override void EnqueueNo()
    {
    }

    public override void EnqueueScared()
    {
    }

    private void BecomeCostumed()
    {
        // Dropsy walks to Mousy and plays Put Down with ToggleWearingCostume as its callback.
        // Control then switches to Mousy and its toolbar icon flashes.
        Director.Enqueue(
            Player.Dropsy.walker.ScriptWalkTo(Player.Mousy.transform.position, Directions.None),
            Player.Dropsy.manager.ScriptedPlayCustom("Put Down", null, 4, this.ToggleWearingCostume),
            ScriptEvent.Do(() => {
                Toolbar.SwitchControlTo(Player.Mousy);
                Toolbar.FlashIcon("Mousy");
            })
        );
    }

    void ToggleWearingCostume()
    {
        Flags.MousyIsWearingCostume = ! Flags.MousyIsWearingCostume;
        this.UpdateAnimationLibraryForCostume();
    }

    private void UpdateAnimationLibraryForCostume()
    {
        this.controller.SetLibrary(Flags.MousyIsWearingCostume ? this.costumeAnimations : this.originalAnimations);
    }
}
