/*
 * Shows the masher or the dialling wand depending on the cursor action, and on a Mash restarts two
 * to five random digit animations.
 */
using UnityEngine;

public class BehaviourPhoneMasher : MonoBehaviour, IHandleEvents
{
	public AnimationController[] digits;
	public Transform buttonMasher, dialingWand;

	public void Update ()
	{
		buttonMasher.gameObject.SetActive(Cursor.CursorAction != "Dialing Wand");
		dialingWand.gameObject.SetActive(Cursor.CursorAction == "Dialing Wand");
	}
	
	public EventResponse HandleEvent (string type, string action)
	{
		if (type == "Mash")
		{
			int numberOfClicks = Util.random.Next(2, 6);
			for (int i = 0; i < numberOfClicks; i++)
			{
				// Next(12) picks indices 0 to 11, so digits needs at least twelve entries; repeats
				// are possible.
				digits[Util.random.Next(12)].Restart();
			}
            return EventResponse.Handled;
		}
        return EventResponse.Unhandled;
	}
}
