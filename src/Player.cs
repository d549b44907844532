/*
 * Base class for the playable characters. Static properties find or create one instance per
 * character, and Current tracks which one is controlled and points the camera at it. Each instance
 * caches its walker and animation components in Awake, tracks how long it has stood still, and can
 * be parked offstage. FireEvent maps event names from scene handlers onto the controlled character
 * or Dropsy.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public abstract class Player : MonoBehaviour
{
    /// <summary>
    /// Filled by the lazy creation below or by a character's own Awake, as Mousy does.
    /// </summary>
    protected static Dropsy dropsy;
    protected static Eughh eughh;
    protected static Birdy birdy;
    protected static Mousy mousy;
    static Player controlled;

    bool _enabled;
    /// <summary>
    /// Seconds spent stopped outside scripted control; Clickable's hint waits for at least 2.
    /// </summary>
    public float standTime;

    public static Dropsy Dropsy
    {
        get {
            if (dropsy == null)
            {
                dropsy = Create<Dropsy>();
            }
            return dropsy;
        }
    }

    public static Eughh Eughh
    {
        get {
            if (eughh == null)
            {
                eughh = Create<Eughh>();
            }
            return eughh;
        }
    }

    public static Birdy Birdy
    {
        get {
            if (birdy == null)
            {
                birdy = Create<Birdy>();
            }
            return birdy;
        }
    }

    public static Mousy Mousy
    {
        get {
            if (mousy == null)
            {
                mousy = Create<Mousy>();
            }
            return mousy;
        }
    }

    public virtual Players PlayerType
    {
        get { return Players.Dropsy; }
    }

    static T Create <T>() where T : MonoBehaviour
    {
        // The type name is both the scene object looked up and, when no such object exists, the
        // prefab loaded from Prefabs/Characters.
        string name = typeof(T).ToString();
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            go = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Characters/" + name) as GameObject);
            go.name = name;
        }
        return go.GetComponent<T>();
    }

    public static Player Current
    {
        get {
            // With nothing controlled, Dropsy becomes current. Assigning null leaves the camera as
            // it was, and the next read returns Dropsy again.
            if (controlled == null)
            {
                controlled = Dropsy;
            }
            return controlled;
        }
        set {
            controlled = value;

            if (controlled != null)
            {
                CameraSystem.Follow(controlled.transform);
            }
        }
    }

    public Walker walker { get; protected set; }
    public AnimationManager manager { get; protected set; }
    public AnimationController controller { get; protected set; }
    public SpriteRenderer spriteRenderer { get; protected set; }

    public bool Enabled
    {
        get { return this._enabled; }
        set
        {
            this._enabled = value;
            if (!value)
            {
                // Disabling moves the character far offstage before deactivating it; enabling does
                // not restore a position.
                this.transform.position = new Vector3(0, -9000, 0);
            }
            this.gameObject.SetActive(value);
        }
    }

    public virtual bool UnavailableForThisScene { get; set; }

    public bool shouldFollow = true;

    protected virtual int FollowDistance
    {
        get { return 0; }
    }

    public virtual void Awake()
    {
        this.walker = this.gameObject.GetComponent<Walker>();
        this.manager = this.gameObject.GetComponent<AnimationManager>();
        this.spriteRenderer = this.gameObject.GetComponentInChildren<SpriteRenderer>();
        this.controller = this.GetComponentInChildren<AnimationController>();
    }

    public virtual void Start()
    {
    }

    public void PutInStage()
    {
        // A character without a parent is put under the scene's Stage object when one exists.
        if (this.gameObject.transform.parent == null)
        {
            GameObject stage = GameObject.Find("Stage");
            if (stage != null)
            {
                this.gameObject.transform.parent = stage.transform;
            }
        }

        // While a save loads, a character whose saved scene is the active one returns to its saved
        // position; otherwise it waits at -2000.
        if (GameState.IsLoading)
        {
            if (GameState.Scenes[this.PlayerType] == SceneManager.GetActiveScene().name)
            {
                base.transform.position = GameState.Positions[this.PlayerType];
                return;
            }
        }

        // put the player in an inconspicuous place until the event puts them elsewhere
        base.transform.position = new Vector3(0, -2000, 0);
	}
    
    public virtual void Update()
    {
        // check if it's the cabin and the generator is off
        if (RoomProperties.CurrentSceneName == "Red Clay Island Cabin" && !Flags.GeneratorIsOn)
        {
            // if the generator is off, disable tinting
            this.transform.Find("Sprite").GetComponent<DayNightTint>().enabled = false;
            // set the color to darker grey-green
            this.controller.spriteRenderer.color = CabinTintColor;
        }

        // standTime grows only outside scripted control and resets on any frame the walker isn't
        // stopped.
        if (!Director.BlockControl) {
			standTime += Time.deltaTime;
        }

		if (this.walker.State != Walker.States.Stopped)
		{
			standTime = 0;
		}
    }

    static Color CabinTintColor = new Color(80f / 255, 128f / 255, 32f / 255);

    private void Follow()
    {
        if (controlled == this)
        {
            return;
        }

        float currentDistance = Vector2.Distance(
            new Vector2(controlled.transform.position.x, controlled.transform.position.y),
            new Vector2(this.transform.position.x, this.transform.position.y));

        // A stopped follower more than FollowDistance away walks to the controlled character, and
        // a walking one stops within a fifth of that distance. With 90, it starts beyond 90 and
        // stops under 18.
        if (this.walker.enabled && this.walker.State == Walker.States.Stopped && currentDistance > this.FollowDistance)
        {
            this.walker.WalkTo(controlled.transform.position.x, controlled.transform.position.y);
        }

        if (this.walker.enabled && this.walker.State == Walker.States.Walking && currentDistance < this.FollowDistance / 5f)
        {
            this.walker.Stop();
        }
    }

    public static void FireEvent(string name, object data = null)
    {
        // Unrecognised names do nothing. The first three go to whichever character is controlled,
        // and the rest act on Dropsy.
        if (name == "No")
        {
            Current.EnqueueNo();
        }
        else if (name == "Shrug")
        {
            Current.EnqueueShrug();
        }
        else if (name == "Scared")
        {
            Current.EnqueueScared();
        }
        else if (name == "Dropsy Animation")
        {
            // Queues the animation named by data and waits until it has finished.
            Director.Enqueue(
                ScriptEvent.Do(dropsy.manager.PlayCustom, data as string).Until(dropsy.manager.NotPlayingCustom)
            );
        }
        else if (name == "Dropsy Sound Amused")
        {
            Dropsy.SoundAmused();
        }
        else if (name == "Dropsy Sound Crying")
        {
            Dropsy.SoundCrying();
        }
        else if (name == "Dropsy Sound Delighted")
        {
            Dropsy.SoundDelighted();
        }
        else if (name == "Dropsy Sound Hug")
        {
            Dropsy.SoundHug();
        }
        else if (name == "Dropsy Sound Jolly")
        {
            Dropsy.SoundJolly();
        }
        else if (name == "Dropsy Sound Sad")
        {
            Dropsy.SoundSad();
        }
        else if (name == "Dropsy Sound Scared")
        {
            Dropsy.SoundScared();
        }
    }

    public virtual void EnqueueNo()
    {
    }

    public virtual void EnqueueShrug()
    {
    }

    public virtual void EnqueueScared()
    {
    }

    private bool IsRunningAway
    {
        get {
            // Either the Snipped animation or a raised speed limit means an escape is already
            // under way.
            return this.manager.customAnimationName == "Snipped" || this.walker.MaxSpeedOverridden;
        }
    }

    public void GetSnippedAndRunAwayScared(Vector3 escapePosition)
    {
        // Repeat calls during an escape are ignored, so the escape isn't restarted.
        if (this.IsRunningAway)
        {
            return;
        }

        // Control switches to this character only outside scripted sequences.
        if (!Director.BlockControl)
        {
            Toolbar.SwitchControlTo(this);
        }
        this.walker.Stop();

        // The escape starts in the animation's completion callback, at a max speed of 200.
        this.manager.PlayCustom("Snipped",
            () => {
                this.walker.SetMaxSpeed(200);
                this.walker.WalkTo(escapePosition, Directions.None);
            }
        );

        // The queued wait restores normal speed once the animation is over and the walker has
        // stopped.
        Director.Enqueue(
            ScriptEvent.WaitFor(() => { return this.manager.NotPlayingCustom() && this.walker.IsStopped(); })
                .ThenDo(() => { this.walker.RestoreMaxSpeed(); })
        );

    }
}
