/// <summary>
/// Where saves and settings are kept. Storage does all its file work through one of these;
/// DesktopPlatformStorage is the only one.
/// </summary>
public interface IPlatformStorage
{
    bool AutosaveExists { get; }

    /// <summary>
    /// Fills Storage.SaveCache and Storage.ScreenshotCache from the stored slots.
    /// </summary>
    void PopulateSaveCache();

    void SaveGame(string name);

    void LoadGame(string name);

    void SaveSettings();

    void LoadSettings();
}
