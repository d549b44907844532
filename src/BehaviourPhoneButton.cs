/*
 * Passes a phone button's click to the dialling wand with the button's name, its wand position and
 * Press. When the wand calls Press back, the button animation restarts and its sound plays.
 */
using UnityEngine;

public class BehaviourPhoneButton : MonoBehaviour, IHandleEvents
{
	public AudioClip buttonSound;
	public Vector2 wandPosition;

	private BehaviourPhoneMasher phoneMasher;
	private BehaviourDiallingWand diallingWand;
	private AnimationController anim;

	void Start ()
	{
		phoneMasher = gameObject.transform.parent.GetComponent<BehaviourPhoneMasher>();
		diallingWand = gameObject.transform.parent.GetComponentInChildren<BehaviourDiallingWand>();
		anim = gameObject.GetComponent<AnimationController>();
	}

	public EventResponse HandleEvent (string type, string action)
	{
		if (type == "Click")
		{
			diallingWand.ClickButton(gameObject.name, wandPosition, Press);
            return EventResponse.Handled;
	    }
        return EventResponse.Unhandled;
	}

	void Press ()
	{
		anim.Restart();
		SoundPlayer.PlayClip(buttonSound);
	}
}
