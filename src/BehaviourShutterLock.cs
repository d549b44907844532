/*
 * Controls the church shutter lock. Using the Shutter Key on it removes the key, sets
 * Flags.ChurchShutterOpened, disables its collider and plays the unlock and shutter-opening
 * animations. When the flag is already set at scene start, the opened state is restored without
 * the transition, and the shutter's "Open" animation is skipped at night.
 */
using UnityEngine;

public class BehaviourShutterLock : MonoBehaviour, IHandleEvents {
    AnimationController shutterController;
    AnimationController lockController;
    PolygonCollider2D collider;

    void Start() {
        lockController = GetComponent<AnimationController>();
        shutterController = GameObject.Find("Shutter").GetComponent<AnimationController>();
        collider = GetComponent<PolygonCollider2D>();

        if (Flags.ChurchShutterOpened) {
            lockController.Play("Unlocked");
            if (Clock.CurrentTime != TimeOfDay.Night) {
                shutterController.Play("Open");
            }
            collider.enabled = false;
        }
    }

    void OpenShutter() {
        Inventory.Remove("Shutter Key");
        // BehaviourPreacher.Update starts the enlightenment cutscene once this flag is set and
        // control is not blocked.
        Flags.ChurchShutterOpened = true;
        collider.enabled = false;
        lockController.Play("Unlocked");
        shutterController.Play("Opening");
    }

    public EventResponse HandleEvent(string type, string action) {
        if (type == "Arrive" && action == "Shutter Key") {
            OpenShutter();
        } else return EventResponse.Unhandled;
        
        return EventResponse.Handled;
    }
}
