/*
 * Full-screen map parented under the UI Camera whose open state is whether its GameObject is
 * active. While open, Update drags it with the held action button or scrolls it by stick, cursor
 * near the edges, or touch coasting, then clamps so the camera aperture stays within the collider
 * bounds captured in Awake. Show centres on a named object or the current map point, and
 * EnqueueShowPoint scripts a flash, show and hide through the Director.
 */
using UnityEngine;
using System.Linq;

public class WorldMap : MonoBehaviour, IClickable
{
    static WorldMap inst = null;

    static Bounds camBounds;

    /// <summary>
    /// Suppresses edge scrolling after Show until the cursor's y falls below the upper threshold or
    /// a drag starts.
    /// </summary>
    bool justOpened;

    public bool Disabled
    {
        get;
        set;
    }

    public CursorHovers CursorHoverAnimation
    {
        get { return CursorHovers.Arrow; }
    }

    public bool OverrideCursorAnimation
    {
        get { return true; }
    }

    public bool OnMouseDown
    {
        get { return false; }
    }

    public static bool IsOpen
    {
        // Dereferences inst, so Awake must have run first.
        get { return inst.gameObject.activeInHierarchy; }
    }

    void Awake()
    {
        inst = this;

        transform.parent = GameObject.Find("UI Camera").transform;
        // Captured once; later resizing of the collider is not seen.
        camBounds = GetComponent<BoxCollider2D>().bounds;
        transform.localPosition = Vector3.zero;
    }

    void Start()
    {
        UpdateFogVisibility();
    }

    void Update()
    {
        if (Controls.ActionButton.IsHeld)
            DragMap();
        else ScrollMap();

        ClampToBounds();
    }

    void UpdateFogVisibility()
    {
        // Runs once in Start; each child of "Fog Clouds" needs a FlagEnabler.
        foreach (Transform c in transform.Find("Fog Clouds"))
            c.gameObject.GetComponent<FlagEnabler>().SetEnabled();
    }

    #region Controlling map

    Vector3 velocity;

    void DragMap()
    {
        // The press records where cursor and map were, so during the hold the map follows the
        // cursor's offset from that press.
        if (Controls.ActionButton.WasJustPressed)
        {
            justOpened = false;
            pinCursor = Cursor.worldPosition;
            pinWorld = transform.position;
            prevCursor = Cursor.worldPosition;
        }
        else if (Controls.ActionButton.IsHeld)
        {
            var offset = Cursor.worldPosition - pinCursor;
            transform.position = pinWorld + offset;
            // Keeps the last drag step as velocity so scrolling can coast after release.
            velocity = Cursor.worldPosition - prevCursor;
            prevCursor = Cursor.worldPosition;
        }
    }

    void ScrollMap()
    {
        if (Director.BlockControl)
            return;

        // Per-frame step sizes from rates of 10 and 20 per second.
        var deceleration = Time.deltaTime * 10;
        var fastDeceleration = Time.deltaTime * 20;

        // Velocity is added to the position each frame, so this caps speed at 3 units per frame
        // regardless of frame rate.
        var speedMax = 3;

        var cursor = Cursor.uiPosition;
        // Removes the UI y offset of 5000, matching the Toolbar hover test, so the thresholds
        // below are symmetric about 0.
        cursor.y -= 5000;

        // Edge zones begin 40 in from the aperture's x and 20 from its y, e.g. aperture 160×90
        // gives 120 and 70.
        var threshold = new Vector2(CameraSystem.Aperture.x - 40, CameraSystem.Aperture.y - 20);

        if (justOpened)
        {
            velocity = Vector3.zero;
            if (cursor.y < threshold.y)
                justOpened = false;
        }
        else if (Controls.IsScrolling)
        {
            var mag = Controls.ScrollStick.magnitude;
            // Speed grows with the square of stick magnitude and x is inverted: full right stick
            // (1,0) gives (-3,0).
            velocity = Controls.ScrollStick * mag * speedMax * new Vector2(-1, 1);
        }
        else if (Controls.LastInputWasTouch)
        {
            // Touch input only lets the last drag velocity coast down to zero.
            velocity.x = Util.Step(velocity.x, 0, fastDeceleration);
            velocity.y = Util.Step(velocity.y, 0, fastDeceleration);
        }
        else
        {
            // Past an edge threshold velocity steps toward ±3 at the slower rate; inside the zone
            // it decays at the faster rate. Cursor x 130 against threshold 120 targets -3.
            velocity.x = Util.Step(velocity.x, cursor.x > threshold.x ? -speedMax : cursor.x < -threshold.x ? speedMax : 0, cursor.x <= threshold.x && cursor.x >= -threshold.x ? fastDeceleration : deceleration);
            velocity.y = Util.Step(velocity.y, cursor.y > threshold.y ? -speedMax : cursor.y < -threshold.y ? speedMax : 0, cursor.y <= threshold.y && cursor.y >= -threshold.y ? fastDeceleration : deceleration);
        }

        velocity = new Vector3(Util.Clamp(velocity.x, -speedMax, speedMax), Util.Clamp(velocity.y, -speedMax, speedMax), 0);

        transform.position += velocity;
    }

    /// <summary>
    /// Treats the aperture as a half-extent, e.g. max.x 400 and aperture x 160 limit p.x to 240.
    /// </summary>
    void ClampToBounds()
    {
        var p = transform.localPosition;
        var cam = CameraSystem.Aperture;

        if (p.x + cam.x > camBounds.max.x)
            p.x = camBounds.max.x - cam.x;
        if (p.x - cam.x < camBounds.min.x)
            p.x = camBounds.min.x + cam.x;
        if (p.y + cam.y > camBounds.max.y)
            p.y = camBounds.max.y - cam.y;
        if (p.y - cam.y < camBounds.min.y)
            p.y = camBounds.min.y + cam.y;

        p.z = 0;

        transform.localPosition = p;
    }

    Vector3 pinCursor;
    Vector3 pinWorld;
    Vector3 prevCursor;

    public bool HandleClick(string action)
    {
        return true;
    }
    #endregion

    #region Static map utils

    /// <summary>
    /// Does nothing when already open; otherwise stops the player walking and marks the map as just
    /// opened. When no object with the given name is found it centres on the map point whose node
    /// is current.
    /// </summary>
    public static void Show(string name = "")
    {
        if (inst.gameObject.activeInHierarchy)
            return;

        Player.Current.walker.Stop();
        inst.justOpened = true;
        inst.gameObject.SetActive(true);

        MapPoint[] pins = FindObjectsOfType<MapPoint>();

        var point = GameObject.Find(name);

        if (point == null)
        {
            MapPoint p = pins.FirstOrDefault(m => m.NodeIsCurrent);
            if (p != null)
                point = p.gameObject;
        }

        if (point != null)
            inst.transform.localPosition = -point.transform.localPosition;

        Cursor.Center();
    }

    public static void Hide()
    {
        inst.gameObject.SetActive(false);
    }

    #endregion

    #region Script events

    /// <summary>
    /// Queues three events, flash the Map icon, show the map centred on name, then hide it, with
    /// 3.0, 6.0 and 1.0 passed to Director.Enqueue after them.
    /// </summary>
    public static void EnqueueShowPoint(string name)
    {
        Director.Enqueue(
            ScriptEvent.Do(() => { Toolbar.FlashIcon("Map"); }),
            3.0,
            ScriptEvent.Do(() => { Show(name); }),
            6.0,
            ScriptEvent.Do(() => { Hide(); }),
            1.0);
    }

    #endregion
}
