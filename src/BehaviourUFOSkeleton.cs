/*
 * A hug on the skeleton plays Dropsy's low hug and sets HuggedUFOSkeleton when it completes; other
 * actions stay unhandled.
 */
using System;
using UnityEngine;

public class BehaviourUFOSkeleton : MonoBehaviour, IHandleEvents {
	public EventResponse HandleEvent(string type, string action) {
		switch (type) {
			case "Arrive":
				switch (action) {
					case "Hug":

						Director.Enqueue(
							Player.Dropsy.manager.ScriptedPlayCustom("Hug Success Low", () => {
								Flags.HuggedUFOSkeleton = true;
							})
						);
						return EventResponse.Handled;
				}
				break;
		}
		return EventResponse.Unhandled;
	}
}
