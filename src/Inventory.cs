/*
 * Keeps owned items in a static name-to-flag map shared by the whole game. Remove and Has leave
 * names in the map with a false flag, and Contents reports only the names flagged true.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Inventory
{
    private static Dictionary<string, bool> contents = new Dictionary<string, bool>();
    public static List<string> Contents
    {
        get { return contents.Keys.Where(k => contents[k]).ToList(); }
        set
        {
            // Assigning Contents replaces the whole map, dropping names that were flagged false.
            contents.Clear();
            foreach (var item in value)
            {
                contents[item] = true;
            }
        }
    }

    private static List<string> grants = new List<string>();

    public static bool Has(string name)
    {
        // An unknown name is stored as false, which adds a key but leaves Contents unchanged.
        if (!contents.ContainsKey(name)) contents[name] = false;
        return contents[name];
    }

    public static void Add(string itemName, bool animated = true, Transform origin = null)
    {
        contents[itemName] = true;
        if (animated)
        {
            CollectItemAnimation.AddItem(itemName, origin);
        }

        // These achievement checks run after every Add, animated or not.
        Achievements.CheckTapeworm();
        Achievements.CheckTightPants();
    }
    public static void Remove(string name)
    {
        contents[name] = false;
    }

    public static void Clear()
    {
        contents.Clear();
    }

    public static void DebugGrant(string name)
    {
    }

    public static void DebugKeep(string name)
    {
    }

    public static void DebugRemove(string name)
    {
    }
}
