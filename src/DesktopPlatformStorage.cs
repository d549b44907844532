/*
 * Stores save slots, screenshots and settings as files in a "Save" folder under Unity's persistent
 * data path, serving as the desktop side of the platform storage interface. A game save is written
 * as "<name>.sav" together with a "<name>.png" screenshot, and both go through
 * StorageSerialization. Loading and cache population read the files back and hand the results to
 * Storage, which applies them. Slot 0 holds the autosave ("auto") and slots 1–5 hold "game1" to
 * "game5"; this numbering indexes Storage's six-entry caches. Within this class only
 * AutosaveExists calls EnsureSaveFolderExists, and the write helpers do not create the folder
 * themselves.
 */
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DesktopPlatformStorage : IPlatformStorage
{
    public bool AutosaveExists
    {
        get
        {
            EnsureSaveFolderExists();
            return FileExists("auto.sav");
        }
    }

    /// <summary>
    /// Maps a save name to its cache slot. Any name other than game1–game5, including "auto", falls
    /// to slot 0, which is the autosave slot.
    /// </summary>
    private int CacheIndexFromName(string name)
    {
        switch (name)
        {
            case "game1": return 1;
            case "game2": return 2;
            case "game3": return 3;
            case "game4": return 4;
            case "game5": return 5;
            default:      return 0;
        }
    }

    public void PopulateSaveCache()
    {
        // Six slots: i == 0 reads the autosave files and i = 1..5 read game1..game5, which is the
        // same numbering CacheIndexFromName uses.
        for (int i = 0; i < 6; i++)
        {
            string saveFileName   = (i == 0) ? "auto.sav"       : $"game{i}.sav";
            string screenFileName = (i == 0) ? "auto.png"       : $"game{i}.png";

            // A slot is cached only when both its save and its screenshot exist and parse.
            // Otherwise its cache entry is left as it was, which is null if nothing has set it
            // yet.
            if (!FileExists(saveFileName) || !FileExists(screenFileName))
            {
                continue;
            }

            byte[] saveBytes   = ReadBinary(saveFileName);
            byte[] screenBytes = ReadBinary(screenFileName);

            if (saveBytes == null || screenBytes == null)
            {
                continue;
            }

            Atom   saveAtom   = StorageSerialization.AtomFromBytes(saveBytes);
            Sprite screenshot = StorageSerialization.SpriteFromBytes(screenBytes);

            if (saveAtom == null || screenshot == null)
            {
                continue;
            }

            Storage.SaveCache[i]       = saveAtom;
            Storage.ScreenshotCache[i] = screenshot;
        }
    }

    public void SaveGame(string name)
    {
        Atom atom = Storage.WriteGameStateToAtom();

        byte[] saveBytes   = StorageSerialization.BytesFromAtom(atom);
        // The screenshot is captured before either file is written, so it shows the scene as it
        // was at the moment of saving.
        byte[] screenBytes = StorageSerialization.BytesFromScreenshot();

        WriteBinary($"{name}.sav", saveBytes);
        WriteBinary($"{name}.png", screenBytes);

        // Update caches to reflect the new save
        int cacheIndex = CacheIndexFromName(name);
        // Updating the caches here lets the save menu show the new slot without reading the disk
        // again. The sprite is rebuilt from the same PNG bytes that were just written, so it
        // matches the file.
        Storage.SaveCache[cacheIndex]       = atom;
        Storage.ScreenshotCache[cacheIndex] = StorageSerialization.SpriteFromBytes(screenBytes);
    }

    public void LoadGame(string name)
    {
        string filename = $"{name}.sav";

        // A missing or unreadable save returns silently and leaves the game state unchanged.
        if (!FileExists(filename))
        {
            return;
        }

        byte[] bytes = ReadBinary(filename);
        if (bytes == null)
        {
            return;
        }

        Atom atom = StorageSerialization.AtomFromBytes(bytes);
        Storage.LoadGameStateFromAtom(atom);
    }

    public void SaveSettings()
    {
        byte[] bytes = StorageSerialization.BytesFromAtom(Storage.WriteSettingsToAtom());
        WriteBinary("settings.cfg", bytes);
    }
    
    public void LoadSettings()
    {
        // Start with default settings in case this is our first time
        Settings.SetDefaults();
        
        string filename = "settings.cfg";
        
        // With no settings file, the values set by SetDefaults above stay in effect.
        if (!FileExists(filename))
        {
            return;
        }
        
        byte[] bytes = ReadBinary(filename);
        
        if (bytes == null)
        {
            return;
        }
        
        Atom atom = StorageSerialization.AtomFromBytes(bytes);
        Storage.LoadSettingsFromAtom(atom);
    }

    /// <summary>
    /// For example, if persistentDataPath is P, then "auto.sav" resolves to P/Save/auto.sav. Names
    /// are appended as given, so callers pass bare file names.
    /// </summary>
    private static string FileRoot => Application.persistentDataPath + "/Save/";
    
    public static void EnsureSaveFolderExists ()
    {
        string folderPath = FileRoot;
        if(!Directory.Exists(folderPath))
            Directory.CreateDirectory(folderPath);
    }

    public static bool FileExists (string name)
    {
        return File.Exists(FileRoot + name);
    }

    public static byte[] ReadBinary (string filename)
    {
        // Returns null instead of throwing when the file is absent; the callers in this class
        // check for that.
        if(!FileExists(filename)) return null;

        return File.ReadAllBytes(FileRoot + filename);
    }

    public static void WriteBinary (string filename, byte[] bytes)
    {
        File.WriteAllBytes(FileRoot + filename, bytes);
    }

    public static string ReadText (string filename)
    {
        if(!FileExists(filename)) return null;
        return File.ReadAllText(FileRoot + filename, Encoding.UTF8);
    }

    public static void WriteText (string filename, string text)
    {
        File.WriteAllText(FileRoot + filename, text, Encoding.UTF8);
    }
}
