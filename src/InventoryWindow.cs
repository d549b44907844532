/*
 * Shows owned items in pages of a 6 by 4 grid inside a static window that is shown and hidden by
 * moving it, not by deactivating it. Open resets to the first page, adds any held tome pages and
 * lays out items, then queues the player turning and reaching before the window slides in.
 * HandleEvent maps the Close, Next and Prev events to those actions. Awake caches the child
 * transforms in static fields that every static method relies on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InventoryWindow : MonoBehaviour, IHandleEvents
{
    public static bool IsOpen;
    private static int page;

    private static Transform window;
    private static Transform container;
    private static Transform suspenders;
    private static GameObject prevButton;
    private static GameObject nextButton;

    private void Awake()
    {
        window = transform;
        container = window.Find("Item Container");
        suspenders = window.Find("Suspenders Overlay");
        prevButton = window.Find("Prev Page Button").gameObject;
        nextButton = window.Find("Next Page Button").gameObject;
    }

    public EventResponse HandleEvent(string type, string action)
    {
        if (type == "Close")
        {
            Close();
        }
        else if (type == "Next")
        {
            Next();
        }
        else if (type == "Prev")
        {
            Prev();
        }
        else
            return EventResponse.Unhandled;
        return EventResponse.Handled;
    }

    private void Next()
    {
        // The last page index comes from integer division: 30 items give 29/24 = 1, so pages 0 and
        // 1, and with no items −1/24 truncates to 0. Next wraps past it to page 0, and Prev wraps
        // below 0 back to it.
        var maxPage = (Inventory.Contents.Count - 1) / 24;
        page++;
        if (page > maxPage)
            page = 0;
        Arrange();
    }

    private void Prev()
    {
        var maxPage = (Inventory.Contents.Count - 1) / 24;
        page--;
        if (page < 0)
            page = maxPage;
        Arrange();
    }

    private static void Arrange()
    {
        // Every child is first parked far off-screen, so items not on this page, or no longer
        // owned, stay hidden.
        foreach (Transform item in container)
        {
            item.localPosition = new Vector3(-1000, -1000, -100);
        }
        // Cassette items go after all others, and each group keeps its order; the count matches
        // Contents, so the page maths above still applies.
        var list = Inventory.Contents.Where(n => !n.Contains("Cassette")).ToList();
        list.AddRange(Inventory.Contents.Where(n => n.Contains("Cassette")));

        prevButton.SetActive(list.Count > 24);
        nextButton.SetActive(list.Count > 24);

        var xn = 0;
        var yn = 0;

        for (var i = page * 24; i < list.Count; i++)
        {
            var name = list[i];
            if (!string.IsNullOrEmpty(name) && Inventory.Has(name))
            {
                var item = container.Find(name);
                if (item == null)
                {
                    return;
                }
                // Columns sit at x = −80 to 80 and rows at y = 56 down to −40, 32 units apart, and
                // the loop stops after the 24th placed item.
                item.localPosition = new Vector3(-80 + xn * 32, 56 - yn * 32, -1);
                xn++;
                if (xn >= 6)
                {
                    xn = 0;
                    yn++;
                    if (yn >= 4)
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Pages are added with animated set to false, which skips the collect animation, though the
    /// achievement checks in Add still run.
    /// </summary>
    private static void AddMissingPages()
    {
        // Add missing tome pages
        if (Flags.DropsyHasTomePage1 && !Flags.TomePage1Placed && !Inventory.Contents.Contains("Tome Page 1"))
            Inventory.Add("Tome Page 1", false);
        if (Flags.DropsyHasTomePage2 && !Flags.TomePage2Placed && !Inventory.Contents.Contains("Tome Page 2"))
            Inventory.Add("Tome Page 2", false);
        if (Flags.DropsyHasTomePage3 && !Flags.TomePage3Placed && !Inventory.Contents.Contains("Tome Page 3"))
            Inventory.Add("Tome Page 3", false);
        if (Flags.DropsyHasTomePage4 && !Flags.TomePage4Placed && !Inventory.Contents.Contains("Tome Page 4"))
            Inventory.Add("Tome Page 4", false);
        if (Flags.DropsyHasTomePage5 && !Flags.TomePage5Placed && !Inventory.Contents.Contains("Tome Page 5"))
            Inventory.Add("Tome Page 5", false);
        if (Flags.DropsyHasTomePage6 && !Flags.TomePage6Placed && !Inventory.Contents.Contains("Tome Page 6"))
            Inventory.Add("Tome Page 6", false);
    }

    public static void Close()
    {
        IsOpen = false;
        // Moving the window 640 units left hides it, and its z is kept.
        window.localPosition = new Vector3(-640, 0, window.localPosition.z);
    }

    public static void Open()
    {
        page = 0;
        AddMissingPages();
        Arrange();
        Player.Dropsy.walker.Stop();
        // Layout happens before this queue runs. The window only becomes visible, and IsOpen true,
        // in the last step, after the turn and, unless the bird mask is worn, the reach animation.
        Director.Enqueue(
            Player.Dropsy.walker.ScriptTurnTo(Directions.Down),
            Player.Dropsy.IsWearingBirdMask ? null : (ScriptEvent)Player.Dropsy.manager.ScriptedPlayCustom("ReachInPants"),
            ScriptEvent.Do(() =>
            {
                FileWindow.Close();
                OptionsWindow.Close();
                SleepClockWindow.Close();
                IsOpen = true;
                suspenders.GetComponent<AnimationController>().Restart();
                window.localPosition = new Vector3(0, 0, window.localPosition.z);
            }),
            0.01f
        );
    }

    public static GameObject FindItemNamed(string name)
    {
        return container.Find(name).gameObject;
    }
}
