/*
 * Scene exit for one player type: it walks the current player to a child WalkOffPoint and then
 * changes scene, and in the next room it places players at the bridge leading back. HandleEvent
 * reacts to a configured event and action, a Click, an Arrive, or a forced ChangeToTargetScene
 * request, autosaving first unless ExitHook claims the exit. ChangeToTargetScene stores positions
 * and scene assignments in GameState, fades out and loads the target, passing bridgePoint through
 * the static BridgePointToUse that RoomProperties reads to choose the entry bridge.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Linq;

public class SceneBridge : MonoBehaviour, IHandleEvents
{
  public Players usableBy;
  public Directions entryFacing;
  public Directions exitFacing;
  public bool isDefaultEntryPoint = true;
  public string toScene = "";
  public string bridgePoint = "";
  public string onEvent = "";
  public string withAction = "";
  public static string BridgePointToUse = "";

  Transform walkto;
  Transform walkoff;

  /// <summary>
  /// Update ties the bridge's collider to this, so only the usableBy player type can hit it.
  /// </summary>
  bool UsableByCurrentPlayer
  {
    get
    {
      return Player.Current != null && Player.Current.PlayerType == usableBy;
    }
  }

  public void Awake()
  {
    walkto = transform.Find("WalkToPoint");
    if (walkto != null && walkto.GetComponent<Renderer>() != null)
    {
      walkto.GetComponent<Renderer>().enabled = false;
    }

    walkoff = transform.Find("WalkOffPoint");
    if (walkoff != null && walkoff.GetComponent<Renderer>() != null)
    {
      walkoff.GetComponent<Renderer>().enabled = false;
    }

    // prevent it from accidentally hitting a scene bridge during disorienting num lock moments
    Cursor.Center();
  }

  void Update()
  {
    var collider = gameObject.GetComponent<PolygonCollider2D>();
    if (collider != null)
    {
      collider.enabled = UsableByCurrentPlayer;
    }
  }

  public EventResponse HandleEvent(string type, string action)
  {
    // A forced change skips the player check and any walking.
    if (type == "ChangeToTargetScene")
    {
      Storage.Autosave();
      ChangeToTargetScene();
      return EventResponse.Handled;
    }

    if (!UsableByCurrentPlayer)
      return EventResponse.Unhandled;

    if (!String.IsNullOrEmpty(onEvent))
    {
      // With onEvent set, only the matching event and action start the exit, this path falls
      // through to Unhandled, and Click and Arrive are not taken.
      if (type == onEvent && withAction == action)
      {
        if (ExitHook != null && ExitHook()) return EventResponse.Handled;
        Storage.Autosave();
        Player.Current.walker.WalkTo(walkoff.transform.position, Directions.None, ChangeToTargetScene);
      }
    }
    else if (!Director.BlockControl && type == "Click" && walkoff != null)
    {
      if (ExitHook != null && ExitHook())
        return EventResponse.Handled;

      Storage.Autosave();
      Player.Current.walker.WalkTo(walkoff.transform.position, Directions.None, ChangeToTargetScene);
      return EventResponse.Handled;
    }
    else if (!Director.BlockControl && type == "Arrive")
    {
      if (ExitHook != null && ExitHook())
        return EventResponse.Handled;

      Storage.Autosave();

      // Without a WalkOffPoint, arriving changes scene at once.
      if (walkoff == null)
        ChangeToTargetScene();
      else
        Player.Current.walker.WalkTo(walkoff.transform.position, Directions.None, ChangeToTargetScene);
      return EventResponse.Handled;
    }

    return EventResponse.Unhandled;
  }

  void ChangeToTargetScene()
  {
    // Positions are saved per player type so that PlacePlayersHere can restore players left behind
    // in a room.
    foreach (Player player in new Player[] { Player.Dropsy, Player.Eughh, Player.Mousy, Player.Birdy })
    {
      if (player != null && player.Enabled)
        GameState.Positions[player.PlayerType] = player.transform.position;
    }

    // A Dropsy bridge moves the whole group, so all four scene entries become toScene; any other
    // bridge moves only its own player type.
    if (usableBy == Players.Dropsy)
      GameState.Scenes[Players.Dropsy] = GameState.Scenes[Players.Eughh] = GameState.Scenes[Players.Mousy] = GameState.Scenes[Players.Birdy] = toScene;
    else
      GameState.Scenes[usableBy] = toScene;

    // The scene load and fade-in run from the Director queue after the fade-out script and the 1
    // entry.
    Director.Enqueue(ScreenFader.ScriptFadeOut(),
    1, ScriptEvent.Do(() =>
    {
      ChangeToScene(toScene, bridgePoint);
      ScreenFader.FadeIn();
    }));
  }

  public static void ChangeToScene(string sceneName)
  {
    ChangeToScene(sceneName, "");
  }

  public static void ChangeToScene(string sceneName, string bridgePoint)
  {
    Achievements.CheckAchievements();
    BridgePointToUse = bridgePoint;
    // Player.Current is cleared, so the next room's setup has to choose it again.
    Player.Current = null;
    CloseupWindow.Close();
    FileWindow.Close();
    OptionsWindow.Close();
    SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
  }

  public static bool BlockPlacement = false;

  public Func<bool> ExitHook;

  public void PlacePlayersHere()
  {
    // Players appear at the WalkOffPoint if present, otherwise at the WalkToPoint, then walk to
    // the WalkToPoint facing entryFacing.
    Vector3 position = walkoff != null ? walkoff.position : walkto.position;
    Player.Current = (
      usableBy == Players.Eughh ? Player.Eughh :
      usableBy == Players.Mousy ? Player.Mousy :
      usableBy == Players.Birdy ? Player.Birdy :
      Player.Dropsy
    );

    var players = new Player[] { Player.Dropsy, Player.Eughh, Player.Mousy, Player.Birdy };
    var otherPlayers = new Player[] { Player.Eughh, Player.Mousy, Player.Birdy };



    Player.Current.transform.position = position;
    Player.Current.walker.SetDirection(entryFacing);
    if (walkto != null)
    {
      Player.Current.walker.WalkTo(walkto.transform.position, entryFacing);
    }

    // Dropsy entering brings the group: every scene entry becomes this scene and each available
    // buddy starts at the same spot.
    if (Player.Current == Player.Dropsy)
    {
      GameState.Scenes[Players.Dropsy] = GameState.Scenes[Players.Eughh] = GameState.Scenes[Players.Mousy] = GameState.Scenes[Players.Birdy] = SceneManager.GetActiveScene().name;

      foreach (var p in otherPlayers)
      {
        if (
          (p == Player.Eughh && Eughh.IsAvailable) ||
          (p == Player.Mousy && Mousy.IsAvailable) ||
          (p == Player.Birdy && Birdy.IsAvailable)
        )
        {
          p.transform.position = position;
          if (walkto != null)
            p.walker.WalkTo(walkto.transform.position, entryFacing);
        }
      }
    }
    else
    {
      var sceneName = SceneManager.GetActiveScene().name.ToLower();

      // For any other current player, each other player whose saved scene is this one returns to
      // its saved position; Dropsy always qualifies, while buddies must be available. Everyone
      // else except the current player is disabled, apart from Mousy in junkyard junk piles before
      // OpeningNight.
      foreach (var p in players)
      {
        if (GameState.Scenes[p.PlayerType].ToLower() == sceneName && p != Player.Current)
        {
          if (
            (p == Player.Eughh && Eughh.IsAvailable) ||
            (p == Player.Mousy && Mousy.IsAvailable) ||
            (p == Player.Birdy && Birdy.IsAvailable) ||
            (p != Player.Eughh && p != Player.Mousy && p != Player.Birdy)
          )
          {
            p.transform.position = GameState.Positions[p.PlayerType];
            continue;
          }
        }

        if (p == Player.Mousy && !Flags.OpeningNight)
        {
          if (SceneManager.GetActiveScene().name.ToLower() == "junkyard junk piles")
            continue;
        }

        if (p != Player.Current)
          p.Enabled = false;
      }
    }
  }
}
