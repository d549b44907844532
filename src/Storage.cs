/*
 * Front end for persistence. Its static methods forward settings and game saves to the desktop
 * platform implementation, and they convert between the game's state and Atom trees. Saving
 * gathers flags, strings, numbers, inventory, clock, current player, scene and each character's
 * scene and position into named Atom children. Loading reads the same names back, switches scenes
 * and queues a director step that restores camera and control. Save slots are cached in two
 * six-entry lists that are filled once, on demand.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Storage
{
    /// <summary>
    /// Every call in this class goes to this single DesktopPlatformStorage instance.
    /// </summary>
    private static IPlatformStorage platform = new DesktopPlatformStorage();

    public static bool AutosaveExists => platform.AutosaveExists;
    
    // Settings
    
    public static void SaveSettings ()
    {
        platform.SaveSettings();
    }

    public static void LoadSettings ()
    {
        platform.LoadSettings();
    }
    
    // Saving/Loading
    
    public static void SaveGame(string filename)
    {
        platform.SaveGame(filename);
    }

    public static void LoadGame(string filename)
    {
        platform.LoadGame(filename);
    }

    public static void Autosave()
    {
        // Autosaving stops once FinalTrainingComplete is set; ContinueGame still loads the last
        // autosave.
        if(!Flags.FinalTrainingComplete) {
            platform.SaveGame("auto");
        }
    }

    public static void ContinueGame ()
    {
        platform.LoadGame("auto");
    }

    // so we lazily populate this when the save/load menu is actually opened
    // instead of at game start

    private static bool hasPopulatedSaveCache = false;
    /// <summary>
    /// Index 0 is the autosave and indexes 1–5 are game1–game5. The code here only assigns entries
    /// by index, so both lists keep six entries.
    /// </summary>
    public static List<Atom> SaveCache = new List<Atom>() {
        null, null, null, null, null, null
    };
    public static List<Sprite> ScreenshotCache = new List<Sprite>() {
        null, null, null, null, null, null
    };

    /// <summary>
    /// The disk is read only on the first call. After that, the caches change only through SaveGame
    /// updating single entries.
    /// </summary>
    public static void PopulateSaveCache()
    {
        if (hasPopulatedSaveCache)
        {
            return;
        }

        platform.PopulateSaveCache();
        hasPopulatedSaveCache = true;
    }

    /// <summary>
    /// These child names must match the ones LoadSettingsFromAtom reads. The screen size is stored
    /// as the enum's name.
    /// </summary>
    public static Atom WriteSettingsToAtom ()
    {
        return new Atom(new List<Atom> {
            new Atom("Music", Settings.Music),
            new Atom("Sound", Settings.Sound),
            new Atom("Clownshoes", Settings.Clownshoes),
            new Atom("Hovers", Settings.ShowHovers),
            new Atom("Screensize", Settings.ScreenSize.ToString())
        });
    }

    public static void LoadSettingsFromAtom (Atom atom)
    {
        Settings.Music = (bool)atom["Music"];
        Settings.Sound = (bool)atom["Sound"];
        Settings.Clownshoes = (bool)atom["Clownshoes"];
        // Hovers is optional: when it is missing, the current value is kept, which is true after
        // SetDefaults.
        Settings.ShowHovers = atom["Hovers"] is Atom flag ? (bool)flag : Settings.ShowHovers;

        // backwards compat
        var sizeString = atom["Screensize"] ?? atom["Fullscreen"];
        // Only "Small" and "Medium" are recognised; any other string maps to Full. SetScreen then
        // applies the size, and it saves the settings if the size changed.
        Settings.SetScreen((string)sizeString == "Small" ? Settings.ScreenSizes.Small : ((string)sizeString == "Medium" ? Settings.ScreenSizes.Medium : Settings.ScreenSizes.Full));
    }

    public static void LoadGameStateFromAtom (Atom atom)
    {
        // IsLoading stays true until the queued director step below runs.
        GameState.IsLoading = true;

        // The loaded dictionaries replace GameState's instances rather than merging into them, so
        // keys that are absent from the save disappear.
        GameState.Flags = (Dictionary<string, bool>)atom["Flags"];
        GameState.Strings = (Dictionary<string, string>)atom["Strings"];
        GameState.Numbers = (Dictionary<string, int>)atom["Numbers"];

        Inventory.Contents = (List<string>)atom["Inventory"];
        Clock.TotalHours = (int)atom["Time"];

        string sceneName = (string)atom["CurrentScene"];
        string bridgeName = (string)atom["BridgePointToUse"];

        GameState.Scenes[Players.Dropsy] = (string)atom["DropsyScene"];
        GameState.Scenes[Players.Eughh] = (string)atom["EughhScene"];
        GameState.Scenes[Players.Mousy] = (string)atom["MousyScene"];
        GameState.Scenes[Players.Birdy] = (string)atom["BirdyScene"];

        GameState.Positions[Players.Dropsy] = Util.Vector3FromString((string)atom["DropsyPosition"]);
        GameState.Positions[Players.Eughh] = Util.Vector3FromString((string)atom["EughhPosition"]);
        GameState.Positions[Players.Mousy] = Util.Vector3FromString((string)atom["MousyPosition"]);
        GameState.Positions[Players.Birdy] = Util.Vector3FromString((string)atom["BirdyPosition"]);
 
        // its nice to be flexible with what we save, so we can restore ints on a flag if necessary
        Dropsy.ClownSteps = atom["ClownSteps"] is Atom steps ? (int)steps : 0;

        // Placement stays blocked from this scene change until the queued step clears it.
        SceneBridge.BlockPlacement = true;
        SceneBridge.ChangeToScene(sceneName, bridgeName);

        RoomProperties.DesiredPlayer = (string)atom["Current Player"];

        // The second event follows an empty one. It points the camera at Player.Current again,
        // unblocks placement and ends the loading state.
        Director.Enqueue(ScriptEvent.Do((Action)null), ScriptEvent.Do(() => {
            CameraSystem.Follow(Player.Current.transform, true);
            SceneBridge.BlockPlacement = false;
            GameState.IsLoading = false;
        }));
    }

    public static Atom WriteGameStateToAtom ()
    {
        try
        {
            // Only enabled characters have their scene and position refreshed from the live scene.
            // Disabled characters keep the values stored by the last load or save.
            if(Player.Dropsy.Enabled) {
                GameState.Scenes[Players.Dropsy] = SceneManager.GetActiveScene().name;
                GameState.Positions[Players.Dropsy] = Player.Dropsy.transform.position;
            }
            if(Player.Eughh.Enabled) {
                GameState.Scenes[Players.Eughh] = SceneManager.GetActiveScene().name;
                GameState.Positions[Players.Eughh] = Player.Eughh.transform.position;
            }
            if(Player.Mousy.Enabled) {
                GameState.Scenes[Players.Mousy] = SceneManager.GetActiveScene().name;
                GameState.Positions[Players.Mousy] = Player.Mousy.transform.position;
            }
            if(Player.Birdy.Enabled) {
                GameState.Scenes[Players.Birdy] = SceneManager.GetActiveScene().name;
                GameState.Positions[Players.Birdy] = Player.Birdy.transform.position;
            }
            
            // These child names must match the keys LoadGameStateFromAtom reads; ClownSteps is
            // optional on load and defaults to 0.
            return new Atom(new List<Atom> {
                new Atom("Date", DateTime.Now.ToString()),

                new Atom("Flags", GameState.Flags),
                new Atom("Strings", GameState.Strings),
                new Atom("Numbers", GameState.Numbers),
                new Atom("Inventory", Inventory.Contents),
                new Atom("Time", Clock.TotalHours),
                new Atom("Current Player", Player.Current.name),
                new Atom("PreviousSceneName", RoomProperties.PreviousSceneName),
                new Atom("CurrentScene", SceneManager.GetActiveScene().name),
                new Atom("BridgePointToUse", SceneBridge.BridgePointToUse),

                new Atom("DropsyScene", GameState.Scenes[Players.Dropsy]),
                new Atom("EughhScene", GameState.Scenes[Players.Eughh]),
                new Atom("MousyScene", GameState.Scenes[Players.Mousy]),
                new Atom("BirdyScene", GameState.Scenes[Players.Birdy]),
                
                new Atom("DropsyPosition", Util.StringFromVector3(GameState.Positions[Players.Dropsy])),
                new Atom("EughhPosition", Util.StringFromVector3(GameState.Positions[Players.Eughh])),
                new Atom("MousyPosition", Util.StringFromVector3(GameState.Positions[Players.Mousy])),
                new Atom("BirdyPosition", Util.StringFromVector3(GameState.Positions[Players.Birdy])),
                new Atom("ClownSteps", Dropsy.ClownSteps),
            });
        }
        catch (Exception e)
        {
            // On any exception, logs the scene, source and message, and then returns null in place
            // of the atom.
            Debug.Log("-Exception while saving on " + SceneManager.GetActiveScene().name);
            Debug.Log(e.Source);
            Debug.Log(e.Message);

            return null;
        }
    }
}
