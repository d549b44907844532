/*
 * Shows the crab baby after it falls. StartFalling places it at the kid's x and y, then Update
 * accelerates it toward fallenSpot until it is within 4 units, where it snaps into place and
 * becomes grounded. A grounded baby receiving an "Arrive" with "Click" is added to the inventory
 * and sets UFO_CrabKidPickedUp. On load, Awake restores the grounded state if the wire is cut and
 * the baby was not picked up.
 */
using UnityEngine;

public class BehaviourUFOCrabKidFalling : MonoBehaviour, IHandleEvents {

	public Transform fallenSpot;
	
	private enum State {
		Hidden = 0,
		Falling,
		Grounded
	}
	private State state;
	private AnimationController controller;
	private SpriteRenderer spriteRenderer;
	private float velocity;
	
	public bool HasHitGround {
		get { return state == State.Grounded; }
	}
	
	void Awake() {
		spriteRenderer = transform.GetComponentInChildren<SpriteRenderer>();
		controller = transform.GetComponentInChildren<AnimationController>();
		if (Flags.UFO_WireBirdy_Cut && !Flags.UFO_CrabKidPickedUp) {
			HitGround();
		} else {
			gameObject.SetActive(false);
		}
	}
	
	void Update() {
		if (state == State.Falling) {
			// Speed grows by 16 for each second of falling.
			velocity += Time.deltaTime * 16;
			transform.position = Util.Move2D(transform.position, fallenSpot.position, velocity);
			if (Vector3.Distance(transform.position, fallenSpot.position) <= 4) {
				HitGround();
			}
		}
	}

	public EventResponse HandleEvent(string type, string action) {
		// Only grounded arrivals are handled; actions other than "Click" are consumed without
		// effect.
		if (state != State.Grounded || type != "Arrive") {
			return EventResponse.Unhandled;
		}
		if (action == "Click") {
			PickUp();
		}
		return EventResponse.Handled;
	}
	
	public void StartFalling(Vector3 from) {
		gameObject.SetActive(true);
		transform.position = new Vector3(from.x, from.y, transform.position.z);
		spriteRenderer.enabled = true;
		controller.Play("Falling");
		state = State.Falling;
	}
	
	void HitGround() {
		state = State.Grounded;
		controller.Play("Grounded");
		transform.position = fallenSpot.position;
	}
	
	void PickUp() {
		Inventory.Add("Crab Baby", true, transform);
		gameObject.SetActive(false);
		Flags.UFO_CrabKidPickedUp = true;
	}
}
