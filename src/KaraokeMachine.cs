/*
 * Tracks whether a mic and a coin are inserted through two flags. Each frame it plays the
 * animation state for that combination and restarts the machine's AudioSource whenever it stops.
 * Clicking with the mic, or with any item whose name contains "Coin", removes that item from the
 * inventory and queues a sound plus the flag change. A following queued step starts the duet if
 * the other part is already in. DropsySing queues the whole duet with the Director, with numeric
 * entries between steps: track changes, walks, animations and camera moves. It ends with a
 * thank-you dialogue, a hug and the girl singing alone.
 */
using System;
using UnityEngine;

/// <summary>
/// Karaoke machine that starts a duet once both a mic and a coin are inserted.
/// </summary>
public class KaraokeMachine : MonoBehaviour, IHandleEvents
{
  public AudioClip songWithoutSinging;
  public AudioClip songJustGirlSinging;
  public AudioClip songGirlWithDropsySinging;
  public AudioClip songGirlWithForkSinging;

  AudioSource audioSource;
  AnimationController controller;
  Walker walker;
  AnimationManager manager;
  GameObject MicArea;
  GameObject CoinArea;

  void Start()
  {
    MicArea = transform.Find("Mic Input").gameObject;
    CoinArea = transform.Find("Coin Input").gameObject;
    controller = transform.GetComponent<AnimationController>();
    manager = gameObject.GetComponent<AnimationManager>();
    // GetComponentInParent looks on this object first and then up through its parents.
    audioSource = gameObject.GetComponentInParent<AudioSource>();
    // Once the duet has been performed, later scene loads start with the version that includes the
    // fork singer.
    audioSource.clip = Flags.PerformedDuet ? songGirlWithForkSinging : songJustGirlSinging;
  }

  void Update()
  {
    // The four branches cover every mic and coin combination, so exactly one state is requested
    // each frame.
    if (Flags.KaraokeMicIn && Flags.KaraokeCoinIn)
    {
      controller.Play("Complete");
    }
    else if (Flags.KaraokeMicIn && !Flags.KaraokeCoinIn)
    {
      controller.Play("Has Mic No Coin");
    }
    else if (!Flags.KaraokeMicIn && Flags.KaraokeCoinIn)
    {
      controller.Play("No Mic Has Coin");
    }
    else if (!Flags.KaraokeMicIn && !Flags.KaraokeCoinIn)
    {
      controller.Play("No Mic No Coin");
    }

    // The audio follows the sound setting every frame. The check below starts the clip again
    // whenever it is not playing, which also covers reaching its end.
    audioSource.enabled = Settings.Sound;
    if (!audioSource.isPlaying) audioSource.Play();
  }

  public void StopSinging()
  {
  }

  public EventResponse HandleEvent(string type, string action)
  {
    if (type == "Click" && action == "Mic with Three Prong Cord")
    {
      InsertMic();
    }
    else if (type == "Click" && action.Contains("Coin"))
    {
      InsertCoin(action);
    }
    else
    {
      return EventResponse.Unhandled;
    }
  
    // Update runs at once, but the flags only change when the queued step executes, so this pass
    // still shows the earlier state.
    Update();
    return EventResponse.Handled;
  }

  void InsertMic()
  {
    Inventory.Remove("Mic with Three Prong Cord");

    Director.Enqueue(
        ScriptEvent.Do(()=> 
        {
          SoundPlayer.Play("Audio/Sounds/UISounds/incidental-discovery");
          Flags.KaraokeMicIn = true;
        })
      , 1
      , ScriptEvent.Do(()=>{if (Flags.KaraokeCoinIn) DropsySing();})
    );
  }

  void InsertCoin(string coinName)
  {
    Inventory.Remove(coinName);

    Director.Enqueue(
        ScriptEvent.Do(()=>{
          SoundPlayer.Play("Audio/Sounds/UISounds/incidental-discovery");
          Flags.KaraokeCoinIn = true;
        })
      , 1
      , ScriptEvent.Do(()=>{ if (Flags.KaraokeMicIn) DropsySing();})
    );
  }

  void DropsySing()
  {
    walker = gameObject.GetComponent<Walker>();
    GameObject forkparker = GameObject.Find("Fork Parker");
    GameObject karaokegirl = GameObject.Find("Karaoke Girl");

    Director.Enqueue(
          ScriptEvent.Do(()=>
          {
            CloseupWindow.Close();
            SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
            // The backing track without vocals plays while Dropsy walks into place.
            audioSource.clip = songWithoutSinging;
            audioSource.Play();
          })
        , 1
        , Player.Dropsy.walker.ScriptWalkTo(0, -23, Directions.DownLeft)
        , ScriptEvent.Do(()=>
        {
          karaokegirl.GetComponent<AnimationManager>().PlayCustom("Surprised");
        })
        , 3
        , ScriptEvent.Do(()=>
        {
          Player.Dropsy.manager.PlayCustom("Sing");
          // This switches to the track with both Dropsy and the girl singing.
          audioSource.clip = songGirlWithDropsySinging;
          audioSource.Play();
        })
        , ScriptEvent.Do(()=>
        {
          Player.Dropsy.manager.PlayCustom("Sing");
          karaokegirl.GetComponent<AnimationManager>().PlayCustom("Sing Happy");
        })
        , 6.5
        , ScriptEvent.Do(()=>
        {
          // The camera pans to Fork Parker for his spin, and a later step pans it back to the
          // current player.
          CameraSystem.Follow(forkparker.transform, instantSnap: false);
          karaokegirl.GetComponent<AnimationManager>().PlayCustom("Sing Happy");
        })
        , 0.1
        , ScriptEvent.Do(()=>
        {
          forkparker.GetComponent<AnimationManager>().PlayCustom("Spin");
        })
        , 4
        , ScriptEvent.Do(()=> 
        {
          Player.Dropsy.manager.PlayCustom("Sing");
          CameraSystem.Follow(Player.Current.transform, instantSnap: false);
        })
        , 3
        , ScriptEvent.Do(()=>
        {
          karaokegirl.GetComponent<AnimationManager>().PlayCustom("Sing Happy");
          // Fork Parker's idle and talk animations are changed for after the duet.
          forkparker.GetComponent<AnimationManager>().IdleAnimation = "Idle Cutscene";
          forkparker.GetComponent<AnimationManager>().TalkingAnimation = "Talk Cutscene";
          // Setting this flag makes Start choose the fork-singer track on later loads.
          Flags.PerformedDuet = true;
        })
        , 6
        , new Action(()=>
        {
          audioSource.clip = songWithoutSinging;
          audioSource.Play();
        })
        , Dialogue2.ScriptPlay("Thanks For Duet", karaokegirl)
        , Player.Dropsy.walker.ScriptWalkTo(-26, -25, Directions.Left)
        , ScriptEvent.Do(()=>
        {
          Player.Dropsy.manager.PlayCustom("Hug Success Side");
          karaokegirl.GetComponent<AnimationManager>().PlayCustom("Hugged");
          Flags.HuggedKaraokeGirl = true;
        })
        , 3
        , new Action(()=>
        {
          // The scene ends back on the girl-only track with her happy singing animation.
          audioSource.clip = songJustGirlSinging;
          audioSource.Play();
          karaokegirl.GetComponent<AnimationManager>().PlayCustom("Sing Happy");
        })
    );
  }
}
