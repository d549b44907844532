/*
 * Hides this object's sprite at wake unless IsDesktopOnly is set.
 */
using UnityEngine;

public class MobileToggle : MonoBehaviour {

	public bool IsDesktopOnly;

	void Awake () {
		if(!IsDesktopOnly) GetComponent<SpriteRenderer>().enabled = false;
	}
}
