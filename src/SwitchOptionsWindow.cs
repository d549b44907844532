/*
 * A reduced options panel that stores its open state in OptionsWindow.IsOpen. Each frame it hides
 * the quit icon and republishes four settings as Flags. It handles the file, restart, confirm and
 * cancel events plus four setting toggles, saving settings after a toggle, and offers no screen
 * size options or quit. Unlike OptionsWindow its Update does not position the panel, so it moves
 * only through Show and Close.
 */
using UnityEngine;

public class SwitchOptionsWindow : MonoBehaviour, IHandleEvents
{
    static SwitchOptionsWindow inst = null;

    public GameObject confirmWindow;
    public GameObject quitIcon, restartIcon;
    bool confirmingRestart = false;

    void Awake()
    {
        confirmWindow.SetActive(false);
    }

    void Update()
    {
        // Assigned in Update, so static Show and Close before the first frame only change the
        // shared flag.
        inst = this;
        quitIcon.SetActive(false);
        Flags.Set("Sound", Settings.Sound);
        Flags.Set("Music", Settings.Music);
        Flags.Set("Clownshoes", Settings.Clownshoes);
        Flags.Set("Hovers", Settings.ShowHovers);
    }

    public EventResponse HandleEvent(string type, string action)
    {
        if (type == "File")
        {
            FileWindow.Open();
            Close();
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
        else
        {
            if (type == "Toggle Sound")
                Settings.Sound = !Settings.Sound;
            else if (type == "Toggle Music")
                Settings.Music = !Settings.Music;
            else if (type == "Toggle Clownshoes")
                Settings.Clownshoes = !Settings.Clownshoes;
            else if (type == "Toggle Hovers")
                Settings.ShowHovers = !Settings.ShowHovers;
            else return EventResponse.Handled;
            Storage.SaveSettings();
        }

        return EventResponse.Handled;
    }

    public static void Show()
    {
        FileWindow.Close();
        InventoryWindow.Close();
        SleepClockWindow.Close();
        CloseupWindow.Close();

        // The flag is shared, so an OptionsWindow in the same scene would also move on screen in
        // its next Update.
        OptionsWindow.IsOpen = true;
        if (inst != null)
            inst.transform.localPosition = new Vector3(0, 0, 100);
    }

    public static void Close()
    {
        OptionsWindow.IsOpen = false;
        if (inst != null)
            inst.transform.localPosition = new Vector3(0, -1000, 100);
    }

    public static void CloseCheck()
    {
        if (OptionsWindow.IsOpen && Cursor.Hover != inst.transform && !inst.transform.IsAncestorOf(Cursor.Hover))
            Close();
    }

    void ShowConfirm(bool forRestart)
    {
        confirmingRestart = forRestart;
        restartIcon.SetActive(forRestart);
        quitIcon.SetActive(false);
        confirmWindow.SetActive(true);
    }

    void Confirm()
    {
        // Only a restart is acted on; ShowConfirm is only called with true here.
        if (confirmingRestart)
            OptionsWindow.RestartGame();
    }
}
