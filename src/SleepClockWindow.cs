/*
 * Lets the player choose a time of day to sleep until: Show records the bed that opened it, closes
 * the other windows and moves the panel on screen, and a "Sleep" event whose action is Dawn, Day,
 * Dusk or Night calls that bed's Sleep before closing. Other event types are reported Unhandled.
 */
using UnityEngine;

public class SleepClockWindow : MonoBehaviour, IHandleEvents
{
    static SleepClockWindow inst = null;
    public static bool IsOpen;

    Bed bed;

    void Awake()
    {
        inst = this;
    }

    public EventResponse HandleEvent(string type, string action)
    {
        if (type == "Sleep")
        {
            // Any other action skips Sleep but still closes the panel and reports Handled.
            if (action == "Dawn")
                bed.Sleep(TimeOfDay.Dawn);
            else if (action == "Day")
                bed.Sleep(TimeOfDay.Day);
            else if (action == "Dusk")
                bed.Sleep(TimeOfDay.Dusk);
            else if (action == "Night")
                bed.Sleep(TimeOfDay.Night);

            Close();

            return EventResponse.Handled;
        }

        return EventResponse.Unhandled;
    }

    public static void Show(Bed bed)
    {
        // inst is dereferenced here, so Awake must have run before Show.
        inst.bed = bed;

        FileWindow.Close();
        InventoryWindow.Close();
        OptionsWindow.Close();
        CloseupWindow.Close();

        IsOpen = true;
        if (inst != null)
            inst.transform.localPosition = new Vector3(0, 0, 0);
    }

    public static void Close()
    {
        IsOpen = false;
        if (inst != null)
            inst.transform.localPosition = new Vector3(0, -1000, 0);
    }

    public static void CloseCheck()
    {
        if (IsOpen && Cursor.Hover != inst.transform && !inst.transform.IsAncestorOf(Cursor.Hover))
            Close();
    }
}
