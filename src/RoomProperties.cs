/*
 * Sets up each room as its scene loads. Awake registers this component as inst, loads the
 * Interface and World Map scenes additively when no UI Camera exists yet, advances the clock
 * unless the room forbids it or a save is loading, applies the skybox, gives the players this
 * room's navigation maps and records the scene-name history. Start then plays room music, sets the
 * room's map flag and places players at the matching SceneBridge or at the car. Update keeps
 * buddies disabled when they must not follow and drives the Director every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;

public class RoomProperties : MonoBehaviour
{
  public string SkyboxSilhouette = "generic";
  public bool dontAdvanceTime;
  public bool noInventory;
  public bool noMap;
  public bool noSwitchingBuddies;
  public bool noBuddiesFollowing;
  public bool noHug;
  public bool noClock;
  public bool noUsingCar;

  public PolyNav.PolyNav2D DropsyMap;
  public PolyNav.PolyNav2D EughhMap;
  public PolyNav.PolyNav2D MousyMap;
  public PolyNav.PolyNav2D BirdyMap;

  public Collider2D[] BirdyFloors;

  public static string PreviousSceneName { get; set; }
  public static string CurrentSceneName { get; set; }
  public static string DesiredPlayer { get; set; }

  public static RoomProperties inst;

  void Awake()
  {
    inst = this;

    CreateUI();
    Storage.PopulateSaveCache();

    // Loading a save never advances the clock, so only normal travel into a room costs an hour.
    if (!dontAdvanceTime && !GameState.IsLoading)
      Clock.IncrementHour();

    Skybox.SetSilhouette(SkyboxSilhouette);

    AssignCustomMaps();
    CreateWalkDestination();

    // PreviousSceneName must be captured before CurrentSceneName changes; PlaceAtBridge in Start
    // uses it to find the bridge leading back to the scene just left.
    PreviousSceneName = CurrentSceneName;
    CurrentSceneName = SceneManager.GetActiveScene().name;

    // Any value other than Eughh, Birdy or Mousy selects Dropsy, and the value is cleared so it
    // applies to one room entry only.
    if (!string.IsNullOrEmpty(RoomProperties.DesiredPlayer))
    {
      Player.Current =
        RoomProperties.DesiredPlayer == "Eughh" ? Player.Eughh :
        RoomProperties.DesiredPlayer == "Birdy" ? Player.Birdy :
        RoomProperties.DesiredPlayer == "Mousy" ? Player.Mousy :
        Player.Dropsy;

      RoomProperties.DesiredPlayer = "";
    }
  }

  void Start()
  {
    DebugHelper.started = true;

    CameraSystem.ActiveInCutscene = true;

    MusicPlayer.PlayRoomTracks();
    Flags.Set("Map " + SceneManager.GetActiveScene().name, true);
    Achievements.CheckClownographer();
    PlaceAtBridge();
    Resources.UnloadUnusedAssets();
  }

  void Update()
  {
    if (noBuddiesFollowing)
    {
      if (Player.Eughh != null)
        Player.Eughh.Enabled = false;

      if (Player.Mousy != null)
        Player.Mousy.Enabled = false;

      if (Player.Birdy != null)
        Player.Birdy.Enabled = false;
    }

    Director.Update();

    // Calling this every frame swaps the sky sprites as soon as the clock moves to another time of
    // day.
    Skybox.SetSilhouette(SkyboxSilhouette);
    TradeShowDemoTimeout.Update();
  }

  void CreateWalkDestination()
  {
    if (GameObject.Find("Walk Destination") == null)
      Instantiate(Resources.Load("Prefabs/System/Walk Destination") as GameObject);
  }

  void AssignCustomMaps()
  {
    if (DropsyMap != null && Player.Dropsy != null)
      Player.Dropsy.GetComponent<PolyNav.PolyNavAgent>().map = DropsyMap;

    if (EughhMap != null && Player.Eughh != null)
      Player.Eughh.GetComponent<PolyNav.PolyNavAgent>().map = EughhMap;

    if (MousyMap != null && Player.Mousy != null)
      Player.Mousy.GetComponent<PolyNav.PolyNavAgent>().map = MousyMap;

    if (BirdyMap != null && Player.Birdy != null)
    {
      Player.Birdy.GetComponent<PolyNav.PolyNavAgent>().map = BirdyMap;
      // Birdy also receives this room's floor colliders, but only when a Birdy map is set.
      Player.Birdy.floors = BirdyFloors;
    }
  }

  void PlaceAtBridge()
  {
    if (SceneBridge.BlockPlacement || GameState.IsLoading)
    {
      return;
    }

    // The ?? covers the first room, where no previous scene name has been recorded yet.
    var prev = (PreviousSceneName ?? "").ToLower();

    var clownCar = FindObjectOfType<ClownCar>();
    if (SceneBridge.BridgePointToUse == "Car" && clownCar != null)
    {
      PlaceAtCar(clownCar.walkToPoint);
    }
    else
    {
      var bridges = FindObjectsOfType<SceneBridge>();

      // Example: arriving from a scene named Harbor with BridgePointToUse empty picks the first
      // bridge whose toScene lowercases to harbor and whose bridgePoint is empty; with no match
      // the first default entry point is used, and with none the players stay where the scene put
      // them.
      var found = bridges.FirstOrDefault(b => b.toScene.ToLower() == prev && b.bridgePoint == SceneBridge.BridgePointToUse);

      if (found == null)
      {
        found = bridges.FirstOrDefault(b => b.isDefaultEntryPoint);
      }

      if (found != null)
      {
        found.PlacePlayersHere();
      }
    }

    // This follows Player.Current, which PlacePlayersHere may just have changed.
    CameraSystem.Follow(Player.Current.transform, true);
  }

  void PlaceAtCar(Vector3 carpoint)
  {
    Player.Dropsy.transform.position = carpoint;
    Player.Dropsy.walker.SetDirection(Directions.Down);
    Player.Dropsy.walker.Stop();

    // Dropsy is placed unconditionally while each buddy moves only when available, and the camera
    // follows Dropsy whoever is current.
    if (Eughh.IsAvailable)
    {
      Player.Eughh.transform.position = carpoint;
      Player.Eughh.walker.Stop();
    }

    if (Mousy.IsAvailable)
    {
      Player.Mousy.walker.Stop();
      Player.Mousy.transform.position = carpoint;
    }

    if (Birdy.IsAvailable)
    {
      Player.Birdy.transform.position = carpoint;
      Player.Birdy.walker.Stop();
    }

    CameraSystem.Follow(Player.Dropsy.transform, true);
  }

  static void CreateUI()
  {
    if (GameObject.Find("UI Camera") != null) return;

    var gameCamera = GameObject.Find("Game Camera");
    if (gameCamera != null) Destroy(gameCamera);

    var textureCamera = GameObject.Find("Texture Camera");
    if (textureCamera != null) Destroy(textureCamera);

    Application.targetFrameRate = 60;

    // this pauses the game/camera while it is additively loading (which seems to lag the garbage animation too)
    Time.timeScale = 0;
    SceneManager.LoadScene("Interface", LoadSceneMode.Additive);
    SceneManager.LoadScene("World Map", LoadSceneMode.Additive);
    // The additive loads are only queued by LoadScene here, so the time scale can be restored
    // straight away.
    Time.timeScale = 1;
  }
}
