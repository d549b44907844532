/*
 * Lets Dropsy take the cabin picture half once the shaman is scared; otherwise the shaman sends
 * him away. After the picture is collected, its flag removes the picture on every later load.
 */
using System;
using UnityEngine;

public class BehaviourCabinPicture : MonoBehaviour, IHandleEvents {
	private void Start() {
		if (Flags.DropsyHasPictureHalf1) {
			Destroy(gameObject);
		}
	}

	public EventResponse HandleEvent(string type, string action) {
		switch (type) {
			// Reacts to the Click event type itself rather than to Arrive.
			case "Click":
				if (Flags.ShamanIsScared) {
					CollectPicture();
				} else {
					GetTold();
				}
				return EventResponse.Handled;
		}
		return EventResponse.Unhandled;
	}

	void CollectPicture() {
		CloseupWindow.Close();

		Inventory.Add("Picture Half 1", true, transform);

		Flags.DropsyHasPictureHalf1 = true;
		Destroy(gameObject);
		SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
	}

	void GetTold() {
		CloseupWindow.Close();

		GameObject.Find("Red Clay Shaman").GetComponent<BehaviourRCVShaman>().TellDropsyToGoAway();
	}
}
