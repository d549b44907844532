/*
 * Shows the junkyard tram lift and computer from Flags.TramAtJunkyard, and lets the player send
 * the tram away or rescue the trapped dog. Each Update refreshes the button, computer animation,
 * loading and waste sprites, then RunLift moves the lift toward the end that matches the flag.
 * SendTram only clears the flag and closes the closeup. The lift then sinks on its own, and
 * Dropsy's turn step is held until the lift drops below -64.
 */
using UnityEngine;

public class BehaviourJunkTramLift : MonoBehaviour,IHandleEvents {
	private GameObject lift;
	private SpriteRenderer waste;
	private GameObject trapDog;
	private AnimationController computerAnimator;
	private GameObject sendButton;
	private SpriteRenderer loading;

	void Awake ()
	{
		lift = GameObject.Find ("Tram Lift");
		waste = GameObject.Find ("Waste").GetComponent<SpriteRenderer> ();
		trapDog = GameObject.Find ("Eughh Lost");
		computerAnimator = GameObject.Find ("Tram Computer").GetComponentInChildren<AnimationController> ();
		sendButton = GameObject.Find ("Button");
		loading = GameObject.Find ("Loading").GetComponent<SpriteRenderer> ();

		if (!Flags.TramAtJunkyard) {
			// When the tram is away, the lift starts at its lower clamp of -70 instead of
			// travelling down on load.
			lift.transform.position = new Vector3 (156, -70, lift.transform.position.z);
		}
	}

	void Start()
	{
		// The dog shows only when it got lost and the tram is here.
		trapDog.SetActive(Flags.EughhGotLost&&Flags.TramAtJunkyard);
	}

	void Update ()
	{
		sendButton.SetActive (Flags.TramAtJunkyard);
		computerAnimator.Play (Flags.TramAtJunkyard ? "Tram At Junkyard" : "Tram At Mine");
		loading.enabled = !Flags.TramAtJunkyard;
		waste.enabled = !Flags.TramIsEmpty;
		RunLift ();
	}

	public EventResponse HandleEvent(string type, string action)
	{
		switch (type) 
		{
		case "Send Tram":
			SendTram();
			break;

		case "Rescue Dog":
			RescueDog();
			break;

		default:
			return EventResponse.Unhandled;
		}

		return EventResponse.Handled;
	}

	private void RescueDog()
	{
		// Eughh is parked off at x 9000 before being enabled, so it appears only when moved onto
		// Dropsy after the hug animation.
		Player.Eughh.transform.position = new Vector3 (9000,0,0);
		Director.Enqueue (
			ScriptEvent.Do (delegate {
				Player.Eughh.Enabled = true;
				Eughh.IsAvailable = true;
				Player.Eughh.transform.position = new Vector3(9000,0,0);
			}),
			Player.Dropsy.manager.ScriptedPlayCustom ("Hug Eughh",null,3,delegate {
				trapDog.SetActive(false);
			}),
			ScriptEvent.Do (delegate {
				Player.Eughh.transform.position = Player.Dropsy.transform.position;
				Player.Eughh.shouldFollow = true;
				Flags.EughhRescued = true;
				Player.Dropsy.walker.TurnTo(Directions.Left);
			}),
			Player.Eughh.walker.ScriptWalkTo(32,0,Directions.Right),
			ScriptEvent.Do(delegate{Dialogue2.Play ("Love Dropsy",Player.Eughh.gameObject);}),
			3
		);
	}

	private void RunLift()
	{
		// Rises 24 units per second while the tram is here and sinks otherwise, clamped to -70..6.
		// The full travel of 76 takes about 3.2 seconds.
		float newY = lift.transform.position.y;
		if (Flags.TramAtJunkyard) {
			newY += Time.deltaTime * 24f;
		} else {
			newY -= Time.deltaTime * 24f;
		}

		if (newY > 6f) newY = 6f;
		if (newY < -70f) newY = -70f;

		lift.transform.position = new Vector3(156,newY,lift.transform.position.z);
	}

	private void SendTram ()
	{
		Flags.TramAtJunkyard = false;
		CloseupWindow.Close ();
		Director.Enqueue (
			Player.Dropsy.walker.ScriptTurnTo (Directions.Right).Until (delegate {
				return lift.transform.position.y < -64;
			}));
	}
}
