/*
 * Toolbar whose buttons switch characters, toggle hug mode and open the inventory, map and
 * options. Each frame it derives every button's disabled state from room properties and companion
 * availability, highlights the active character, hug mode and inventory, handles gamepad
 * shortcuts, and eases its height toward hidden, open or closed. openTime is a countdown that
 * holds it open after a flash or gamepad action, and Flashing lets it show even while the Director
 * blocks control.
 */
using UnityEngine;

public class Toolbar : MonoBehaviour, IClickable, IHandleEvents
{
    /// <summary>
    /// Set in Start; the static flash methods dereference it.
    /// </summary>
    public static Toolbar inst;

    Button btnDropsy, btnEughh, btnBirdy, btnMousy;
    Button btnHug, btnInventory, btnMap, btnOptions;
    GameObject clock, closeMap;

    /// <summary>
    /// Target heights that UpdatePosition eases toward.
    /// </summary>
    const float OPEN_Y = 90, CLOSED_Y = 104, HIDDEN_Y = 120;
    /// <summary>
    /// openTime is seconds left of forced opening; UpdatePosition counts it down.
    /// </summary>
    public static float yTarget, openTime;

    float timeSinceHover, timeSinceOpenButtonHeld;

    public float HoverFuckoffTime = .3f, ButtonFuckoffTime = 1f;

    GameObject interfaceRender;

    public static bool triggerHotspot = false;
    public static bool ForceOpen = false, ForceHide = false;

    static public float MoveSpeed = 20;

    /// <summary>
    /// Consumes every click without acting; button actions arrive through HandleEvent.
    /// </summary>
    public bool HandleClick(string action)
    {
        return true;
    }

    public bool Disabled
    {
        get { return true; }
    }

    static bool Flashing = false;

    public CursorHovers CursorHoverAnimation
    {
        get { return CursorHovers.Arrow; }
    }

    public bool OverrideCursorAnimation
    {
        get { return false; }
    }

    public bool OnMouseDown
    {
        get { return false; }
    }

    static bool IsHovered
    {
        // UI space is offset 5000 in y, so a UI y above 5076 counts as hovering, e.g. 5080.
        get { return !Controls.CursorIsOutsideGameWindow && Cursor.uiPosition.y > 5000 + 76; }
    }

    public static bool ShouldBeOpen
    {
        // Touch mode keeps the toolbar open all the time.
        get { return IsHovered || ForceOpen || openTime > 0 || Cursor.TouchMode; }
    }

    public static bool ShouldBeHidden
    {
        get
        { 
            // Blocked control hides it unless a flash or ForceOpen is active; any open inventory,
            // options or map window, ForceHide, or the credits scene also hides it.
            return (Director.BlockControl && !Flashing && !ForceOpen)
                || InventoryWindow.IsOpen
                || OptionsWindow.IsOpen
                || WorldMap.IsOpen
                || ForceHide
                || (!Flags.DropsyHasWokenUp && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.ToLower() == "credits")
                || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.ToLower() == "credits";
        }
    }

    void Start()
    {
        inst = this;


        var T = gameObject.transform;

        // Each child must exist under this exact name; a missing one makes GetComponent throw
        // NullReferenceException.
        btnDropsy = T.Find("BtnDropsy").GetComponent<Button>();
        btnEughh = T.Find("BtnEughh").GetComponent<Button>();
        btnBirdy = T.Find("BtnBirdy").GetComponent<Button>();
        btnMousy = T.Find("BtnMousy").GetComponent<Button>();
        btnHug = T.Find("BtnHug").GetComponent<Button>();
        btnInventory = T.Find("BtnInventory").GetComponent<Button>();
        btnMap = T.Find("BtnMap").GetComponent<Button>();
        btnOptions = T.Find("BtnSettings").GetComponent<Button>();

        clock = GameObject.Find("Clock");
        closeMap = GameObject.Find("Close Map");

        WorldMap.Hide();

        // Starts at the closed height.
        gameObject.transform.localPosition = new Vector3(T.localPosition.x, CLOSED_Y, T.localPosition.z);
    }

    void Update()
    {
        btnInventory.Disabled = RoomProperties.inst.noInventory || Player.Current != Player.Dropsy;
        btnMap.Disabled = RoomProperties.inst.noMap;
        btnHug.Disabled = RoomProperties.inst.noHug || Player.Current != Player.Dropsy;

        // Reads the companion buttons' states from the previous frame, since those are updated on
        // the lines below.
        btnDropsy.Disabled = RoomProperties.inst.noSwitchingBuddies || !Player.Dropsy.Enabled || (btnBirdy.Disabled && btnEughh.Disabled && btnMousy.Disabled);
        btnEughh.Disabled = RoomProperties.inst.noSwitchingBuddies || !Eughh.IsAvailable || Player.Eughh == null || !Player.Eughh.Enabled;
        btnMousy.Disabled = RoomProperties.inst.noSwitchingBuddies || !Mousy.IsAvailable || Player.Mousy == null || !Player.Mousy.Enabled;
        btnBirdy.Disabled = RoomProperties.inst.noSwitchingBuddies || !Birdy.IsAvailable || Player.Birdy == null || !Player.Birdy.Enabled;

        // Looked up each frame until found; the debug flag then hides all UI rendering.
        if (interfaceRender == null)
            interfaceRender = GameObject.Find("InterfaceRender");
        if (interfaceRender != null)
            interfaceRender.GetComponent<MeshRenderer>().enabled = !Controls.DebugHideAllUI;

        // Runs after the disabled states are refreshed, so shortcuts respect this frame's room
        // rules.
        HandleGamepadButtons();

        clock.SetActive(!RoomProperties.inst.noClock);

        btnHug.Highlit = Cursor.CursorAction == "Hug";
        btnDropsy.Highlit = Player.Current == Player.Dropsy;
        btnEughh.Highlit = Player.Current == Player.Eughh;
        btnBirdy.Highlit = Player.Current == Player.Birdy;
        btnMousy.Highlit = Player.Current == Player.Mousy;
        btnInventory.Highlit = InventoryWindow.IsOpen;

        UpdatePosition();
        closeMap.SetActive(WorldMap.IsOpen && !Director.BlockControl);
    }

    void UpdatePosition()
    {
        var T = gameObject.transform;

        // Flashing is cleared once the countdown runs out, e.g. openTime 1 lasts about 60 frames
        // at 60 fps.
        if (openTime > 0)
            openTime -= Time.deltaTime;
        else Flashing = false;

        // Hidden takes priority over open, and open over closed.
        float newY = ShouldBeHidden ? HIDDEN_Y : ShouldBeOpen ? OPEN_Y : CLOSED_Y;

        int X = (int)CameraSystem.Aperture.x;
        // Only these aperture widths shift the bar; any other width gets 0, e.g. 135 gives -16.
        int cameraXAnchor = X == 160 ? 0
                          : X == 144 ? 0
                          : X == 135 ? -16
                          : X == 120 ? -26
                          : X == 112 ? -21 : 0;
        // Moves a fraction MoveSpeed*dt of the remaining gap each frame: 20 at 60 fps covers about
        // a third; Lerp clamps the fraction at 1 on long frames.
        T.localPosition = new Vector3(cameraXAnchor, Mathf.Lerp(T.localPosition.y, newY, MoveSpeed * Time.deltaTime), T.localPosition.z);
    }

    public static void FlashInventoryIconForItemCollection()
    {
        Toolbar.openTime = 1f;
        Flashing = true;
        Toolbar.inst.btnInventory.Flash(1f);
    }

    public static void FlashIcon(string name)
    {
        // Holds the toolbar open 0.2 s longer than the 3 s flash; name must match a child "Btn" +
        // name, e.g. "Map" finds BtnMap.
        Toolbar.openTime = 3.2f;
        Flashing = true;
        Toolbar.inst.transform.Find("Btn" + name).GetComponent<Button>().Flash(3f);
    }

    public EventResponse HandleEvent(string type, string action)
    {
        // Dispatches on action and ignores type.
        if (action == "Dropsy")
            SwitchControlTo(Player.Dropsy);
        else if (action == "Eughh")
            SwitchControlTo(Player.Eughh);
        else if (action == "Mousy")
            SwitchControlTo(Player.Mousy);
        else if (action == "Birdy")
            SwitchControlTo(Player.Birdy);
        else if (action == "Hug")
            Cursor.CursorAction = Cursor.CursorAction == "Hug" ? "Click" : "Hug";
        else if (action == "Inventory")
            InventoryWindow.Open();
        else if (action == "Map")
        {
            CloseWindows();
            WorldMap.Show();
        }
        else if (action == "Settings")
            OptionsWindow.Show();
        else if (action == "Close Map")
            WorldMap.Hide();
        else
            return EventResponse.Unhandled;
        // Hug keeps its freshly toggled cursor action; every other handled action clears it.
        if (action != "Hug")
            Cursor.ClearAction();
        return EventResponse.Handled;
    }

    /// <summary>
    /// Closes five windows but not the map.
    /// </summary>
    static void CloseWindows()
    {
        CloseupWindow.Close();
        FileWindow.Close();
        OptionsWindow.Close();
        SleepClockWindow.Close();
        InventoryWindow.Close();
    }

    public void HandleGamepadButtons()
    {
        if (Director.BlockControl)
            return;

        if (!btnMap.Disabled && Controls.MapButton.WasJustPressed)
        {
            OptionsWindow.ToggleMap();
        }

        // Turning hug on by gamepad also holds the toolbar open for a second so the highlight can
        // be seen.
        if (!btnHug.Disabled && Controls.HugButton.WasJustPressed && Player.Current == Player.Dropsy)
        {
            if (Cursor.CursorAction == "Hug")
            {
                Cursor.ClearAction();
            }
            else
            {
                Cursor.CursorAction = "Hug";
                openTime = 1f;
            }
        }

        // With all four character buttons disabled, cycling is skipped.
        if (btnDropsy.Disabled && btnEughh.Disabled && btnMousy.Disabled && btnBirdy.Disabled)
            return;

        if (Controls.CycleCompanionLeftButton.WasJustPressed)
        {
            PrevCharacter();
            openTime = 1f;
        }
        else if (Controls.CycleCompanionRightButton.WasJustPressed)
        {
            NextCharacter();
            openTime = 1f;
        }
    }

    /// <summary>
    /// Order Dropsy 0, Eughh 1, Mousy 2, Birdy 3 matches the arrays and PlayerIndexIsDisabled; an
    /// unmatched player maps to 0.
    /// </summary>
    int IndexFromPlayer(Player p)
    {
        if (p == Player.Dropsy)
            return 0;
        else if (p == Player.Eughh)
            return 1;
        else if (p == Player.Mousy)
            return 2;
        else if (p == Player.Birdy)
            return 3;

        return 0;
    }

    bool PlayerIndexIsDisabled(int i)
    {
        switch (i)
        {
            case 0: return btnDropsy.Disabled;
            case 1: return btnEughh.Disabled;
            case 2: return btnMousy.Disabled;
            case 3: return btnBirdy.Disabled;
        }

        return false;
    }

    /// <summary>
    /// Steps backward with wraparound from 0 to 3, skipping disabled slots; if every other slot is
    /// disabled the loop stops back at the start and reselects the current player. From Mousy (2)
    /// with Eughh disabled it skips 1 and lands on Dropsy (0).
    /// </summary>
    void PrevCharacter()
    {
        var arrPlayers = new Player[] { Player.Dropsy, Player.Eughh, Player.Mousy, Player.Birdy };
        int start = IndexFromPlayer(Player.Current);
        int temp = start;
        do
        {
            temp--;
            if (temp < 0)
                temp = 3;
        }
        while (temp != start && PlayerIndexIsDisabled(temp));

        SwitchControlTo(arrPlayers[temp]);
    }

    /// <summary>
    /// Same walk forward, wrapping from 3 to 0.
    /// </summary>
    void NextCharacter()
    {
        var arrPlayers = new Player[] { Player.Dropsy, Player.Eughh, Player.Mousy, Player.Birdy };
        int start = IndexFromPlayer(Player.Current);
        int temp = start;
        do
        {
            temp++;
            if (temp >= 4)
                temp = 0;
        }
        while (temp != start && PlayerIndexIsDisabled(temp));

        SwitchControlTo(arrPlayers[temp]);
    }

    /// <summary>
    /// Also closes the windows and clears any cursor action.
    /// </summary>
    public static void SwitchControlTo(Player player)
    {
        Player.Current = player;
        CloseWindows();
        Cursor.ClearAction();
    }
}
