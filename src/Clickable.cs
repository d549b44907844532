/*
 * Makes an object clickable: clicks, and a SceneStart event fired at Start, go to the object's
 * IHandleEvents components. An optional "Mobile Hover" child holds a hint animation. UpdateHovers
 * runs every frame and hides that child's sprite whenever UseHover is false; otherwise it shows
 * the hint in timed bursts while the controlled character stands still and no window is open.
 */
using UnityEngine;

public class Clickable : MonoBehaviour, IClickable
{
    public CursorHovers cursorHoverAnimation;
    public bool overrideCursorAnimation;
    public bool firesOnMouseDown;
    public Vector2 hoverDistance = new Vector2(40, 120);

    public bool OnMouseDown
    {
        get { return this.firesOnMouseDown; }
    }
    public bool Disabled { get; set; }

    public CursorHovers CursorHoverAnimation
    {
        get { return this.cursorHoverAnimation; }
    }

    public bool OverrideCursorAnimation
    {
        get { return this.overrideCursorAnimation; }
    }
    
    public Transform mobileHover;
    float scaletrack = 0;
    float showtime = 0;

    void Awake()
    {
        this.mobileHover = this.transform.Find("Mobile Hover");
    }
    
    void Start()
	{
        FireEventOn(this.gameObject, "SceneStart");

        // A random start between -1 and -3 seconds staggers when each object's hint first appears.
        this.showtime = (float)-(1 + (Util.random.NextDouble() * 2));

        if (this.mobileHover != null) {
            // Objects with a SceneBridge play their cursorHoverAnimation by name; all others play
            // Sparkle.
            this.mobileHover.GetComponent<AnimationController>().Play(this.GetComponent<SceneBridge>() == null ? "Sparkle" : this.cursorHoverAnimation.ToString());
        }
	}

    void Update()
    {
        this.UpdateHovers();
    }

    bool UseHover
    {
        get {
            return false;
        }
    }

    void UpdateHovers()
    {
        if (!this.UseHover) {
            if (this.mobileHover != null) {
                this.mobileHover.GetComponent<SpriteRenderer>().enabled = false;
            }
            return;
        }

        Vector2 distance = new Vector2(Mathf.Abs(Player.Current.transform.position.x - this.mobileHover.transform.position.x), Mathf.Abs(Player.Current.transform.position.y - this.mobileHover.transform.position.y));

        bool show = 
            !this.Disabled &&
            !InventoryWindow.IsOpen &&
            !OptionsWindow.IsOpen &&
            !FileWindow.IsOpen &&
            !CloseupWindow.IsOpen &&
            Player.Current.standTime >= 2 &&
            Settings.ShowHovers &&
            !Director.BlockControl;

        if (show)
        {
            // showtime only counts while every condition holds. The hint stays hidden while
            // showtime is negative and restarts at a new random negative value once past 1.
            // Starting at -2, that is 2 seconds hidden, then about 1 second shown.
            this.showtime += Time.deltaTime;
        }
        if (this.showtime > 1)
        {
            this.showtime = (float)-(1 + (Util.random.NextDouble() * 2));
        }

        if (this.showtime < 0)
        {
            show = false;
        }

        // Time.deltaTime * 4 is the amount Util.Step uses to move scaletrack toward 1 when shown
        // or 0 when hidden, and the child's scale follows it.
        this.scaletrack = Util.Step(this.scaletrack, show ? 1 : 0, Time.deltaTime * 4);
        this.mobileHover.localScale = Vector3.one * this.scaletrack;
        if (show) {
            this.mobileHover.GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    void LateUpdate()
    {
        // Without an AnimationManager, the object's rotation is reset to zero after every frame's
        // updates.
        if (this.gameObject.GetComponent<AnimationManager>() == null)
            base.transform.eulerAngles = Vector3.zero;
    }

    public bool HandleClick(string action)
    {
        FireEventOn(this.gameObject, "Click", action);

        return false;
    }

    public static EventResponse FireEventOn(GameObject gameObject, string type, string action = "")
    {
        EventResponse result = EventResponse.Unhandled;
        foreach (IHandleEvents handler in gameObject.GetComponents(typeof(IHandleEvents)))
        {
            EventResponse response = handler.HandleEvent(type, action);
            if (response == EventResponse.Blocked || response == EventResponse.Completed)
            {
                return response;
            }
            if (response == EventResponse.Handled)
            {
                result = EventResponse.Handled;
            }
        }

        return result;
    }


}
