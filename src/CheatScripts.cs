/*
 * Small MonoBehaviour components that tie scene objects to global flags, inventory, sound,
 * animation, closeups and player movement. The event-driven ones implement IHandleEvents:
 * HandleEvent receives an event type and an action, and most of them check onEvent ("Any" matches
 * every type) and withAction (empty matches every action) before acting. The EventResponse they
 * return reports whether the event was Handled, Completed or Blocked, or should continue down the
 * chain as Unhandled. FlagHider and GameFlagEnableLink poll Flags.Get and re-apply visibility
 * every frame. GameFlagPlayAnimation fires once when its flag condition first holds, and
 * TimeOfDayFilter reads Clock only at Start.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
public class FlagHider : MonoBehaviour {
	public SpriteRenderer target;
	public string[] FlagsMustBeOn;
	public string[] FlagsMustBeOff;
	void Awake() {
		UpdateEnabled();
	}
	void Update() {
		UpdateEnabled();
	}
	/// <summary>
	/// Runs from Awake and from every Update, so the sprite follows flag changes at once. An empty
	/// FlagsMustBeOn makes All true and an empty FlagsMustBeOff makes Any false, so empty lists
	/// leave the sprite shown. When no renderer is assigned, the first SpriteRenderer on this
	/// object or its children is found and kept.
	/// </summary>
	void UpdateEnabled() {
		if (target == null) { target = gameObject.GetComponentInChildren<SpriteRenderer>(); }
		if (target == null) { return; }
		target.enabled = FlagsMustBeOn.All(f => Flags.Get(f)) && !FlagsMustBeOff.Any(f => Flags.Get(f));
	}
}

public class ForwardEventToTarget : MonoBehaviour, IHandleEvents {
	public GameObject target;
	public string onEvent;
	public string withAction;
	
	/// <summary>
	/// Re-fires the matching event, with the same type and action, on target through
	/// Clickable.FireEventOn. It reports Handled whatever the target returns, and with no target
	/// the event stays Unhandled.
	/// </summary>
	public EventResponse HandleEvent(string type, string action) {
		if (target != null) {
			if (onEvent=="Any" || onEvent == type) {
				if (string.IsNullOrEmpty(withAction) || withAction == action) {
					Clickable.FireEventOn(target, type, action);
					return EventResponse.Handled;
				}
			}
		}
		return EventResponse.Unhandled;
	}
}

//Put onto any object. Object can be enabled if flag is on. Use to allow whole collection
//of objects to be disabled instead of editing each on one-by-one
//This assumes that target has one single LayeredImage on it, if that image
//isn't defined
public class GameFlagEnableLink : MonoBehaviour {
	public GameObject target;
	public SpriteRenderer renderer;
	public string flagName;
	public bool enabledIfFlagIsOff;
	public bool shouldDisable = true; //default, normal behavior assuming no renderer referenced
	public bool shouldHide = true;
	
	/// <summary>
	/// Defaults target to this object and renderer to the first SpriteRenderer on this object or
	/// its children, then applies the flag state once before the first frame.
	/// </summary>
	void Awake() {
		if (target == null) { target = gameObject; }
		if (renderer == null) { renderer = gameObject.GetComponentInChildren<SpriteRenderer>(); }
		SetEnabled();
	}

	void Start() {
	}

	void Update() {
		SetEnabled();
	}

	void SetEnabled() {
		bool flag = Flags.Get(flagName);
		if (target != null) {
			// enabledIfFlagIsOff inverts the flag: with it set, a flag that is on gives isEnabled
			// false.
			bool isEnabled = enabledIfFlagIsOff ? !flag : flag;
            // Its own object is only hidden: disabled, it would run no Update to enable it again.
            if (target != gameObject && shouldDisable) {
                target.SetActive(isEnabled);
            }
            if (shouldHide) {
                //slow, but simple
                //only think there is supposed to be a renderer, otherwise you'd want it disabled
                if (target.GetComponent<Renderer>() != null) { target.GetComponent<Renderer>().enabled = isEnabled; }
                // The assigned or found SpriteRenderer is switched as well, and it can be the same
                // renderer as target's when target is this object.
                if (renderer != null) {
                    renderer.enabled = isEnabled;
                }
            }
		}
	}
}

public class GameFlagBlocker : MonoBehaviour, IHandleEvents {
	public string gameCondition;
	public bool blockIfConditionNotMet;
	public string[] blockedEvents;
	public string[] blockedActions;
	public string[] allowedEvents;
	public string[] allowedActions;

	/// <summary>
	/// Allowed exceptions are checked first. When either allowed list has entries, an event whose
	/// type and action both match passes as Unhandled before any blocking. An empty allowed list
	/// matches everything on its side, and an "Any" entry matches any value.
	/// </summary>
	public EventResponse HandleEvent(string type, string action) {
		bool conditionMet = Flags.Get(gameCondition);
		//Have allowed exceptions
		//If the event passed is the allowed one, send through
		if ((allowedActions.Length + allowedEvents.Length)>0)
		{
			//This is the event we're going to allow to pass
			if ((allowedEvents.Length == 0 || allowedEvents.Any(e => e == type || e == "Any"))
				&& (allowedActions.Length == 0 || allowedActions.Any(a => a == action || a == "Any")))
			{
				return EventResponse.Unhandled;
			}
		}

		//Blocked events is not dependent on flags
		if (blockedEvents.Length == 0 || (blockedEvents.Any(e => e == type) && (blockedActions.Length == 0 || blockedActions.Any(a => a == action)))) {
			//Return unhandled do allow event to continue down the normal chain, blocked to stop
			if (blockIfConditionNotMet == conditionMet) {
				return EventResponse.Unhandled;
			} else {
				return EventResponse.Blocked;
			}
		}

		//Event isn't for us, just let it continue down chain
		return EventResponse.Unhandled;
	}
}

public class GameFlagPlayAnimation : MonoBehaviour {
	public GameObject target;
	public string animationName;
	public string flagName;
	public bool playIfFlagIsOff;
	/// <summary>
	/// Latches after the first trigger, so the animation plays at most once per component even if
	/// the flag later flips back and forth.
	/// </summary>
	bool started;
	void Update() {
		bool flag = Flags.Get(flagName);
		bool isStarting = playIfFlagIsOff ? !flag : flag;
		if (target != null && !started && isStarting) {
			started = true;
			var manager = target.GetComponent<AnimationManager>();
			var controller = target.GetComponent<AnimationController>();
			// AnimationManager is preferred over AnimationController. Because started is already
			// set, a target with neither plays nothing and is never retried.
			if (manager != null) { manager.PlayCustom(animationName); } else if (controller != null) { controller.Play(animationName); }
		}
	}
}

public class GrantInventoryItem : MonoBehaviour, IHandleEvents {
	public string ItemToGrant;
	public string onEvent;
	public string withAction;

	/// <summary>
	/// Adds ItemToGrant through Inventory.Add, passing PopFromLocation, and reports Handled.
	/// </summary>
	public EventResponse HandleEvent(string type, string action) {
		if (onEvent == "Any" || onEvent == type) {
			if (string.IsNullOrEmpty(withAction) || withAction == action) {
				if (ItemToGrant == Strings.ChurchFloorCassette) {
					Strings.ChurchFloorCassette = ""; //null out so this isn't used on further visits
				}
				Inventory.Add (ItemToGrant, true, PopFromLocation);
				return EventResponse.Handled;
			}
		}
		return EventResponse.Unhandled;
	}
	public Transform PopFromLocation; //May use, may be null
}

//listen for an event, then try to play named animation on attached animator or controller
public class PlayAnimationOnTarget : MonoBehaviour, IHandleEvents {
	public string animationName = "";
	/// <summary>
	/// Fallback used when no AnimationController target is assigned; it is looked up on this object
	/// in Awake.
	/// </summary>
	AnimationManager manager;
	public AnimationController target;
	public string onEvent;
	public string withAction;

    void Awake() {
		manager = gameObject.GetComponent<AnimationManager>();
    }
	
	/// <summary>
	/// Plays on target if it is set, otherwise on the local AnimationManager, and reports Handled
	/// even when neither exists.
	/// </summary>
	public EventResponse HandleEvent(string type, string action) {
		if (onEvent=="Any" || onEvent == type) {
			if (string.IsNullOrEmpty(withAction) || withAction == action) {
				if (target != null) {
					target.Play(animationName, Finished);
				}
				else if (manager != null) {
                    manager.PlayCustom(animationName, Finished);
				}
				return EventResponse.Handled;
			}
		}
		return EventResponse.Unhandled;
	}
	
	/// <summary>
	/// Completion callback: fires "Animation Finished" on this object with the animation name as
	/// the action, so other handlers here can chain on it through onEvent and withAction.
	/// </summary>
	void Finished() {
		Clickable.FireEventOn(gameObject, "Animation Finished", animationName);
	}
}

public class PlaySound : MonoBehaviour, IHandleEvents {
	public AudioClip[] clips;
	public float volume = 1.0f;
	public bool random = true;
	public bool repeat = true;
	public string onEvent;
	public string withAction;
	
	public EventResponse HandleEvent(string type, string action) {
		if (onEvent=="Any" || onEvent == type) {
			if (string.IsNullOrEmpty(withAction) || withAction == action) {
				PlayClip();
				return EventResponse.Handled;
			}
		}
		return EventResponse.Unhandled;
	}
	
	/// <summary>
	/// Position of the next clip in sequential mode; after a random pick it is also advanced, where
	/// it only affects the repeat wrap.
	/// </summary>
	int index;
	/// <summary>
	/// Example with three clips and random off: successive calls play 0, 1, 2. With repeat the
	/// index wraps and playback continues 0, 1, 2, and so on. Without repeat the index stays at 3
	/// and later calls play nothing.
	/// </summary>
	void PlayClip() {
		if (clips == null || clips.Length==0) return;
		if (random) {
			index = Util.random.Next(0, clips.Length);
		} else if (index >= clips.Length) {
			return;
		}
		if (index >= 0 && index < clips.Length) {
			SoundPlayer.PlayClip(clips[index]);
		}
		index++;
		if (repeat && index >= clips.Length) {
			index = 0;
		}
	}
}

public class RemoveInventoryItem : MonoBehaviour, IHandleEvents {
	public string itemName;
	public string onEvent;
	public string withAction;

    /// <summary>
    /// Removes itemName through Inventory.Remove on every matching event; nothing here checks
    /// whether the item is held.
    /// </summary>
    public EventResponse HandleEvent(string type, string action) {
		if (onEvent=="Any" || onEvent == type) {
			if (string.IsNullOrEmpty(withAction) || withAction == action) {
				Inventory.Remove (itemName);
				return EventResponse.Handled;
			}
		}
		return EventResponse.Unhandled;
	}
}

public class SetGameFlag : MonoBehaviour, IHandleEvents {
    public string flagName;
    public bool on;
	public string onEvent;
	public string withAction;

    /// <summary>
    /// Writes on to flagName for every matching event, so repeated events simply rewrite the same
    /// value.
    /// </summary>
    public EventResponse HandleEvent(string type, string action) {
		if (onEvent=="Any" || onEvent == type) {
			if (string.IsNullOrEmpty(withAction) || withAction == action) {
				Flags.Set (flagName, on);
				return EventResponse.Handled;
			}
		}
		return EventResponse.Unhandled;
	}
}

public class ShowCloseup : MonoBehaviour, IHandleEvents {
	public Transform show;
	public string onEvent;
	public string withAction;
	/// <summary>
	/// If no transform is assigned, looks for a direct child named Closeup. When none exists,
	/// matching events are still reported Handled but nothing opens.
	/// </summary>
	public void Start() {
		show = show ?? transform.Find("Closeup");
	}

	public EventResponse HandleEvent(string type, string action) {
		if (onEvent=="Any" || onEvent == type) {
			if (string.IsNullOrEmpty(withAction) || action == withAction) {
				if (show != null) {
					CloseupWindow.Show(show);
				}
				return EventResponse.Handled;
			}
		}
		return EventResponse.Unhandled;
	}
}

//Script watches dawn/dusk/day/night changes.  Hides the object if it appears during the wrong time of day
public class TimeOfDayFilter  : MonoBehaviour {
	public bool hereDuringDawn = true;
	public bool hereDuringDay = true;
	public bool hereDuringDusk = true;
	public bool hereDuringNight = true;
	public GameObject toDisable;
	public SpriteRenderer toHide;
	/// <summary>
	/// Evaluated once at Start, so a change of Clock.CurrentTime while the object exists has no
	/// effect. With neither field assigned, the object disables itself; an assigned toHide alone
	/// only turns that sprite off.
	/// </summary>
	void Start() {
		if (toDisable == null && toHide==null) {
			toDisable = gameObject;
		}
		TimeOfDay current = Clock.CurrentTime;
		if (((current==TimeOfDay.Dawn && !hereDuringDawn)
			|| (current==TimeOfDay.Day && !hereDuringDay)
			|| (current==TimeOfDay.Dusk && !hereDuringDusk)
			|| (current==TimeOfDay.Night && !hereDuringNight))) {
			if (toDisable != null) {
				toDisable.SetActive(false);
			}
			if (toHide != null) {
				toHide.enabled = false;
			}
		}
	}
}

public class UseLookPoint : MonoBehaviour, IHandleEvents {
	public Transform target;
	public void Start() {
        if (target == null) {
			target = transform.Find("LookPoint");
		}
    }
	/// <summary>
	/// Turns the player toward target on Click or Arrive but always returns Unhandled, so other
	/// handlers on the object still run.
	/// </summary>
	public EventResponse HandleEvent(string type, string action) {
		if (type=="Click" || type=="Arrive") {
			Player.Current.walker.LookAt(target.transform.position);
		}
		return EventResponse.Unhandled;
	}
}

public class UseWalkToPoint : MonoBehaviour, IHandleEvents {
	public Transform target;
	public Directions arrivalFacing = Directions.None;
	/// <summary>
	/// Shared by all instances: the UseWalkToPoint whose click last started a walk.
	/// </summary>
	public static UseWalkToPoint lastUsed;
	public void Awake() {
		if (target == null){
			target = transform.Find("WalkToPoint");
		}
		if (target != null && target.GetComponent<Renderer>() != null) {
			target.GetComponent<Renderer>().enabled = false;
		}
	}
	public EventResponse HandleEvent(string type, string action) {
		if (type=="Click" && target != null) {
			//don't let player walk to whatever thing if it's already watching it, but if something is still being
			//scripted then go ahead and trigger
			if (lastUsed != this || GetComponent<SceneBridge>() == null) {
				// On arrival the same action is fired again as an Arrive event on this object.
				// Blocked makes the player say No. Unhandled with an action that is an inventory
				// item picks "..?" or "..." at random as a dialogue line, plays it if found and
				// then shrugs. Any other unhandled action shrugs at once.
				Player.Current.walker.WalkTo(target.transform.position, arrivalFacing, () => {
					EventResponse result = Clickable.FireEventOn(gameObject, "Arrive", action);
					if (result == EventResponse.Blocked) { Player.FireEvent("No", null); }
					if (result == EventResponse.Unhandled) {
						if (Inventory.Contents.Contains(action)) {
							Dialogue2 line = Dialogue2.Find(Util.Random(new[] { true, false }) ? "..?" : "...", gameObject);
							if (line != null) {
								Director.Enqueue(
									line.ScriptPlay(),
									ScriptEvent.Do(
										() => Player.FireEvent("Shrug", null)
									)
								);
							} else {
								Player.FireEvent("Shrug", null); //if there's not text just immediately shrug
							}
						} else {
							Player.FireEvent("Shrug", null);
						}
					}
				});
				// Recorded as soon as the walk starts, before the arrival callback runs.
				lastUsed = this;
				return EventResponse.Completed;
			}
		}
		return EventResponse.Unhandled;
	}
}

public class WalkToDestination : MonoBehaviour, IHandleEvents {
	public Walker walker;
	public Vector2 destination;
	public Directions arrivalFacing = Directions.None;
	public string onEvent;
	public string withAction;
	public void Awake() {
		if (walker == null) {
			walker = gameObject.GetComponent<Walker>();
		}
	}
	/// <summary>
	/// Walks the walker to the fixed destination and, on arrival, fires Arrive with the original
	/// action on the walker's object. Handled is returned immediately, even when there is no
	/// walker.
	/// </summary>
	public EventResponse HandleEvent(string type, string action) {
		if (onEvent=="Any" || onEvent == type) {
			if (string.IsNullOrEmpty(withAction) || withAction == action) {
				if (walker != null) {
					walker.WalkTo(destination.x, destination.y, arrivalFacing, () => {
						Clickable.FireEventOn(walker.gameObject, "Arrive", action);
					});
				}
				return EventResponse.Handled;
			}
		}
		return EventResponse.Unhandled;
	}
}
