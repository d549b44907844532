/*
 * Shows one object at a time in a close-up panel in front of the game, closing the file, options,
 * inventory and sleep clock windows first; Close deactivates the object, and Cursor calls
 * CloseCheck on each click so the panel shuts when the pointer is on the world rather than on the
 * shown object.
 */
using UnityEngine;

public class CloseupWindow : MonoBehaviour {

	private static CloseupWindow inst;
	private static Transform showing;

	public static bool IsOpen = false;

	private void Update() {
		// inst is set only here, so Show needs one Update to have run first.
		inst = this;
		transform.localPosition = new Vector3(0, IsOpen ? 0 : -1000, 100);
	}

	public static void Show(Transform target) {
		FileWindow.Close();
		OptionsWindow.Close();
		InventoryWindow.Close();
		SleepClockWindow.Close();
		IsOpen = true;
		inst.transform.localPosition = new Vector3(0, 0, 100);
		// The previous object is moved off to y -800 rather than deactivated.
		if (showing != null) showing.position = new Vector3(0, -800, 100);
		showing = target;
		showing.gameObject.SetActive(true);
		showing.position = inst.transform.position + new Vector3(0, -6, -10);
		showing.SetLayerRecursively("UI");
	}

	public static void Close() {
		if (showing != null) showing.gameObject.SetActive(false);
		showing = null;
		IsOpen = false;
		if (inst != null) inst.transform.localPosition = new Vector3(0, -1000, 100);
	}

	public static void CloseCheck() {
		// Hover equals WorldHover only when no UI collider is under the pointer.
		if (IsOpen && !showing.IsAncestorOf(Cursor.Hover) && Cursor.Hover == Cursor.WorldHover) Close();
	}

	public static bool IsShowing(Transform transform) {
		return showing == transform;
	}

	public static bool IsShowingDescendant(Transform transform) {
		return showing != null && (showing == transform || showing.IsAncestorOf(transform));
	}
}
