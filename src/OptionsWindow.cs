/*
 * Drives the in-game options panel: each frame it moves the panel on or off screen from IsOpen,
 * republishes the current Settings as Flags, and, unless the Director blocks control, turns menu,
 * inventory, escape and cancel presses into window changes. The static toggles close the other
 * windows before opening their own. UI events arrive through HandleEvent, which flips and saves
 * settings, hands over to the file window, or routes quit and restart through a confirmation popup
 * whose Confirm step either quits or rebuilds the game from the Splash scene.
 */
using UnityEngine;

public class OptionsWindow : MonoBehaviour, IHandleEvents
{
    /// <summary>
    /// Assigned in Update rather than Awake, so a static Show or Close before the first Update only
    /// changes IsOpen and the next Update applies the position.
    /// </summary>
    static OptionsWindow inst = null;
    /// <summary>
    /// Single source of open state: Update re-derives the panel position from it every frame, and
    /// SwitchOptionsWindow reads and writes this same flag.
    /// </summary>
    public static bool IsOpen;

    public GameObject confirmWindow;
    public GameObject quitIcon, restartIcon;
    /// <summary>
    /// Set by ShowConfirm and read by Confirm to decide between restarting and quitting.
    /// </summary>
    bool confirmingRestart = false;

    void Awake()
    {
        confirmWindow.SetActive(false);

    }

    void Start()
    {
        transform.Find("Hovers").gameObject.SetActive(false);
    }

    void Update()
    {
        inst = this;

        // y is 0 on screen and -1000 off screen; z stays 100.
        transform.localPosition = new Vector3(0, IsOpen ? 0 : -1000, 100);

        // Republished every frame, so a setting changed anywhere shows on the toggles by the next
        // frame.
        Flags.Set("Sound", Settings.Sound);
        Flags.Set("Music", Settings.Music);
        Flags.Set("Clownshoes", Settings.Clownshoes);
        Flags.Set("Hovers", Settings.ShowHovers);
        Flags.Set("Smallscreen", Settings.ScreenSize == Settings.ScreenSizes.Small);
        Flags.Set("Medscreen", Settings.ScreenSize == Settings.ScreenSizes.Medium);
        Flags.Set("Fullscreen", Settings.ScreenSize == Settings.ScreenSizes.Full);

        if (!Director.BlockControl)
            OpenCloseWindows();
    }

    /// <summary>
    /// When the inventory is open this only closes it; otherwise it closes the sleep clock, map,
    /// file and options windows first and then opens the inventory.
    /// </summary>
    public static void ToggleInventory()
    {
        if (InventoryWindow.IsOpen)
        {
            InventoryWindow.Close();
            return;
        }

        SleepClockWindow.Close();
        WorldMap.Hide();
        FileWindow.Close();
        OptionsWindow.Close();
        InventoryWindow.Open();
    }

    public static void ToggleMap()
    {
        if (WorldMap.IsOpen)
        {
            WorldMap.Hide();
            return;
        }

        InventoryWindow.Close();
        SleepClockWindow.Close();
        FileWindow.Close();
        OptionsWindow.Close();

        WorldMap.Show();
    }

    public static void ToggleOptions()
    {
        if (IsOpen)
        {
            Close();
            return;
        }

        InventoryWindow.Close();
        SleepClockWindow.Close();
        // Closes the map here because Show itself leaves the map alone.
        CloseupWindow.Close();
        WorldMap.Hide();
        FileWindow.Close();

        Show();
    }

    /// <summary>
    /// Only the first matching press acts in a frame, in the order options, inventory, escape,
    /// cancel. Options and inventory presses are skipped while the map is open, and inventory only
    /// works while Dropsy is the current player.
    /// </summary>
    static void OpenCloseWindows()
    {
        if (Controls.OptionsMenuButton.WasJustPressed && !WorldMap.IsOpen)
        {
            ToggleOptions();
        }
        else if (Controls.InventoryButton.WasJustPressed && !WorldMap.IsOpen && Player.Current == Player.Dropsy)
        {
            ToggleInventory();
        }
        else if (Controls.EscapeButton.WasJustPressed)
        {
            InventoryWindow.Close();
            SleepClockWindow.Close();
            CloseupWindow.Close();
            WorldMap.Hide();
            FileWindow.Close();

            // Escape closes every other window and then flips the panel: shown when it was closed,
            // closed when it was open.
            if (Controls.EscapeButton.WasJustPressed && !IsOpen)
                Show();
            else Close();
        }
        else if (Controls.CancelButton.WasJustPressed)
        {
            InventoryWindow.Close();
            SleepClockWindow.Close();
            CloseupWindow.Close();
            WorldMap.Hide();

            // Cancel steps back from the file window to this panel; from anywhere else it closes
            // this panel.
            if (FileWindow.IsOpen)
            {
                FileWindow.Close();
                Show();
            }
            else Close();
        }
    }

    /// <summary>
    /// Dispatches on exact type strings and ignores action; every path returns Handled, including
    /// types it does not recognise.
    /// </summary>
    public EventResponse HandleEvent(string type, string action)
    {
        if (type == "File")
        {
            FileWindow.Open();
            Close();
        }
        else if (type == "Quit Game")
        {
            ShowConfirm(false);
        }
        else if (type == "Restart Game")
        {
            ShowConfirm(true);
        }
        else if (type == "Confirm")
        {
            Confirm();
        }
        else if (type == "Cancel")
        {
            confirmWindow.SetActive(false);
        }
        else if (type == "Show Achievements")
        {
            // Unity's Social API opens the platform achievements overlay.
            Social.ShowAchievementsUI();
        }


        else
        {
            // Only a branch that changed a setting falls through to SaveSettings; unknown types
            // return before saving.
            if (type == "Toggle Sound")
                Settings.Sound = !Settings.Sound;
            else if (type == "Toggle Music")
                Settings.Music = !Settings.Music;
            else if (type == "Toggle Clownshoes")
                Settings.Clownshoes = !Settings.Clownshoes;
            else if (type == "Toggle Hovers")
                Settings.ShowHovers = !Settings.ShowHovers;

            else if (type == "Smallscreen")
                Settings.SetScreen(Settings.ScreenSizes.Small);
            else if (type == "Medscreen")
                Settings.SetScreen(Settings.ScreenSizes.Medium);
            else if (type == "Fullscreen")
                Settings.SetScreen(Settings.ScreenSizes.Full);

            else return EventResponse.Handled;
            Storage.SaveSettings();
        }

        return EventResponse.Handled;
    }

    /// <summary>
    /// Closes the file, inventory, sleep clock and closeup windows but not the map.
    /// </summary>
    public static void Show()
    {
        FileWindow.Close();
        InventoryWindow.Close();
        SleepClockWindow.Close();
        CloseupWindow.Close();

        IsOpen = true;
        if (inst != null)
            inst.transform.localPosition = new Vector3(0, 0, 100);
    }

    public static void Close()
    {
        IsOpen = false;
        if (inst != null)
            inst.transform.localPosition = new Vector3(0, -1000, 100);
    }

    /// <summary>
    /// Closes the panel when the cursor hovers neither the panel nor any of its descendants; inst
    /// must already be set.
    /// </summary>
    public static void CloseCheck()
    {
        if (IsOpen && Cursor.Hover != inst.transform && !inst.transform.IsAncestorOf(Cursor.Hover))
            Close();
    }

    /// <summary>
    /// Swaps the popup icon so the same confirmation window serves restart or quit.
    /// </summary>
    void ShowConfirm(bool forRestart)
    {
        confirmingRestart = forRestart;
        restartIcon.SetActive(forRestart);
        quitIcon.SetActive(!forRestart);
        confirmWindow.SetActive(true);
    }

    void Confirm()
    {
        if (confirmingRestart)
            RestartGame();
        else Application.Quit();
    }

    /// <summary>
    /// Clears game state and inventory, destroys the named root objects, closes both options panels
    /// and the file window, resets music fade and the screen fader, then loads Splash.
    /// Director.Cancel runs after LoadScene because Unity finishes the scene load at the end of the
    /// frame.
    /// </summary>
    public static void RestartGame()
    {
        GameState.Clear();
        Inventory.Clear();

        Destroy(GameObject.Find("UI Camera"));
        Destroy(GameObject.Find("Game Camera"));
        Destroy(GameObject.Find("Composite Camera"));
        Destroy(GameObject.Find("Music"));
        Destroy(GameObject.Find("Stage"));
        Destroy(GameObject.Find("Audio"));


        FileWindow.Close();
        Close();
        SwitchOptionsWindow.Close();

        MusicPlayer.FadeOut = false;
        ScreenFader.Reset();

        UnityEngine.SceneManagement.SceneManager.LoadScene("Splash");
        Director.Cancel();
    }
}
