/*
 * Plays a set of Phrase components one after another as one dialogue. Play starts at the first
 * phrase, and each frame Update checks whether the current phrase has stopped; if it has, Update
 * moves on to the next phrase. Before each phrase starts, every other Dialogue2 on the same object
 * is stopped. After the last phrase, IsPlaying is cleared, a "Dialogue Finished" event carrying
 * this dialogue's name is fired, and the finished callback runs. HandleEvent queues playback with
 * the Director, and the static helpers look dialogues up by name.
 */
using UnityEngine;
using System;

public class Dialogue2 : MonoBehaviour, IHandleEvents
{
  public string name = "";
  public bool BlocksControl = false;
  public string onEvent = "";
  public string withAction = "";
  public Phrase[] phrases;
  private int currentPhrase;
  private float scaleStep;
  private float activeTimer;

  private Action finished;

  public bool IsPlaying { get; private set; }

  void Update()
  {
    // A stopped phrase moves the index on. For example, with three phrases, when phrase 2 stops,
    // currentPhrase becomes 3, which equals Length, so PlayCurrentPhrase takes the finished
    // branch.
    if (IsPlaying && !phrases[currentPhrase].IsPlaying)
    {
      currentPhrase++;
      PlayCurrentPhrase();
    }
  }

  public EventResponse HandleEvent(string type, string action)
  {
    // "Any" matches every event type, and an empty withAction matches every action.
    if (onEvent == "Any" || onEvent == type)
    {
      if (string.IsNullOrEmpty(withAction) || withAction == action)
      {
        // This could stop an ongoing dialogue in script land!!!
        Director.Enqueue(ScriptEvent.Do(Play).Until(() => !IsPlaying));
        return EventResponse.Handled;
      }
    }
    return EventResponse.Unhandled;
  }

  public void Play()
  {
    currentPhrase = 0;
    PlayCurrentPhrase();
  }

  public void Stop()
  {
    IsPlaying = false;
    phrases[currentPhrase].Stop();
    currentPhrase = 0;
  }

  public bool IsFinished()
  {
    return !IsPlaying;
  }

  void PlayCurrentPhrase()
  {
    StopOtherDialogues();

    if (currentPhrase < phrases.Length)
    {
      IsPlaying = true;
      phrases[currentPhrase].Play();
    }
    else
    {
      IsPlaying = false;
      Clickable.FireEventOn(gameObject, "Dialogue Finished", name);
      if (finished != null) finished();
      // The index is reset so that a later Stop or Play starts from a valid phrase.
      currentPhrase = 0;
    }
  }

  public ScriptEvent ScriptPlay() {
    return new ScriptEvent(){
      StartAction = () => Play(),
      EndCondition = () => !IsPlaying
    };
  }

  void StopOtherDialogues()
  {
    foreach (Dialogue2 d in this.gameObject.GetComponents<Dialogue2>())
    {
      if (d != this)
      {
        d.Stop();
      }
    }
  }

  /// <summary>
  /// The search checks this object's dialogues first. If none matches, a child Phrase with that
  /// name is wrapped in a new one-phrase Dialogue2 added to searchObject, so a later call with the
  /// same name finds that component.
  /// </summary>
  public static Dialogue2 Find(string dialogueName, GameObject searchObject) {
    foreach (Dialogue2 dialogue in searchObject.GetComponents<Dialogue2>()){
      if (dialogue.name == dialogueName) return dialogue;
    }
    foreach (Phrase phrase in searchObject.GetComponentsInChildren<Phrase>()){
      if (phrase.name == dialogueName) {
        Dialogue2 newd = searchObject.AddComponent<Dialogue2>();
        newd.name = dialogueName;
        newd.phrases = new Phrase[]{phrase};
        return newd;
      }
    }
    return null;
  }

  public static void Play(string name, GameObject search) {
    Dialogue2 d = Find(name, search);
    if (d != null) d.Play();
  }
  public static ScriptEvent ScriptPlay(string dialogueName, GameObject searchObject) {
    Dialogue2 d = Find(dialogueName, searchObject);
    // The result is null when neither a dialogue nor a phrase matches.
    if (d == null) return null;
    else return d.ScriptPlay();
  }
}
