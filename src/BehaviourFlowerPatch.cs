/*
 * Lets the player take one flower from the patch on click; later clicks get a refusal.
 */
using System;
using UnityEngine;

//func: flower 
	
public class BehaviourFlowerPatch: MonoBehaviour, IHandleEvents
{

	public EventResponse HandleEvent (string type, string action)
	{
		if (type == "Arrive") {
			if (action == "Click") {
				// The flag is set only inside the queued step, after the put-down animation.
				if(!Flags.DropsyHasFlower){
					Director.Enqueue(
						Player.Dropsy.manager.ScriptedPlayCustom("Put Down"),
						ScriptEvent.Do( () =>{
							Inventory.Add("Flower", true);
							SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
							Flags.DropsyHasFlower = true;
						})
					);
				}else{
					Player.Dropsy.EnqueueNo();
				}


			} else return EventResponse.Unhandled;
			return EventResponse.Handled;
		} else return EventResponse.Unhandled;
	}
}
