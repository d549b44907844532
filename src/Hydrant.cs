/*
 * Answers events for a hydrant. An "Eughh" action stops Dropsy's walker for any event type. When
 * Eughh arrives, a sniff-pee sound and the Pee animation are queued, and then a per-scene "Marked
 * Hydrant" flag is set. In the "Farm Main" scene, arriving with "Hug" walks Dropsy to
 * GnomeHugPoint and plays a hug that sets HuggedGnome.
 */
using UnityEngine;

/// <summary>
/// Easter hydrant.  Same as Mousy's, except Dropsy is the one to trigger the events.
/// </summary>
public class Hydrant : MonoBehaviour, IHandleEvents
{
  public EventResponse HandleEvent(string type, string action)
  {
    // This runs before the type check, so it applies to every event type.
    if (action == "Eughh" && Player.Dropsy != null)
    {
      Player.Dropsy.walker.Stop();
    }

    if (type == "Arrive" && action == "Eughh")
    {
			if (Player.Dropsy != null)
			{
				Player.Dropsy.walker.Stop();
			}
			Director.Enqueue(
				SoundPlayer.ScriptPlay("Audio/Sounds/new sounds/companion sounds/eughh-sniff-pee")
				, Player.Eughh.manager.ScriptedPlayCustom("Pee")
          , ScriptEvent.Do(() =>
          {
            // The flag name includes the scene name, for example "Marked Hydrant Farm Main", so
            // each scene's hydrant is tracked separately.
            Flags.Set("Marked Hydrant " + RoomProperties.CurrentSceneName, true);
          })
        );

      return EventResponse.Handled;
    }
    else if (RoomProperties.CurrentSceneName == "Farm Main" && type == "Arrive" && action == "Hug")
    {
      HugGnome();
      return EventResponse.Handled;
    }
    return EventResponse.Unhandled;
  }

  void HugGnome()
	{
		Transform endpoint = GameObject.Find("GnomeHugPoint").transform;
		Director.Enqueue(
			 Player.Dropsy.walker.ScriptWalkTo(endpoint.position.x, endpoint.position.y, Directions.Left)
			, Player.Dropsy.manager.ScriptedPlayCustom("Hug Success Low", delegate
			{
				// The flag is set inside the callback handed to ScriptedPlayCustom.
				Flags.HuggedGnome = true;
			})
		);
	}
}
