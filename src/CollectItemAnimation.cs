/*
 * Plays the item pickup flourish. AddItem sets timer to 1, and each Update then advances it by 5
 * per second. Over that run the item's large sprite grows at screen centre, the toolbar is held
 * open, and the sprite shrinks as it glides to the inventory button, which then flashes.
 */
using UnityEngine;

public class CollectItemAnimation : MonoBehaviour {

	private static CollectItemAnimation inst;

	public Sprite small, big;

	Transform targetIcon;
	private float timer;
	private SpriteRenderer spriteRenderer;

	private void Start() {
		targetIcon = GameObject.Find("BtnInventory").transform;
		spriteRenderer = GetComponent<SpriteRenderer>();

		inst = this;
	}

	private void Update() {
		// At timer 0 the effect waits off-screen.
		if (timer < 1) {
			transform.localPosition = new Vector3(0, -2000, 0);
		}

		if (timer >= 1) {
			float fps24continuousMultiplier = Time.deltaTime;
			float zoomMultiplier = fps24continuousMultiplier * 4;
			float scaleMultiplier = fps24continuousMultiplier * 8;
			// This is true only on the first frame after AddItem, because AddItem sets exactly 1.
			if (timer == 1) {
				spriteRenderer.sprite = big;
				transform.localPosition = new Vector3(0, 0, 0);
				transform.eulerAngles = new Vector3(0, 0, 0);
				transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			}

			if (timer > 4) {
				Toolbar.ForceOpen = true;
			}

			if (timer < 5) {
				transform.localScale = new Vector3(Mathf.Lerp(transform.localScale.x, 1, scaleMultiplier), Mathf.Lerp(transform.localScale.y, 1, scaleMultiplier), Mathf.Lerp(transform.localScale.z, 1, scaleMultiplier));
			}

			if (timer > 5) {
				transform.position = Vector3.Lerp(transform.position, new Vector3(targetIcon.position.x, targetIcon.position.y, transform.position.z), zoomMultiplier);
				// The sprite shrinks linearly from timer 5 to 11; for example, timer 8 gives 1 -
				// 3/6 = 0.5. The floor keeps the scale non-zero.
				float scale = 1 - (timer - 5) / 6;
				if (scale <= 0) scale = 0.0001f;
				transform.localScale = new Vector3(scale, scale, scale);
			}

			// At 5 per second the run from 1 to 11 takes about two seconds. Resetting to 0 hides
			// the effect again.
			if (timer > 11) {
				Toolbar.ForceOpen = false;
				Toolbar.FlashInventoryIconForItemCollection();
				timer = 0;
			}
			timer += 1 * 5 * Time.deltaTime;
		}
	}

	public static void AddItem (string transformName, Transform origin) {
		if (GameObject.Find("Item Container") == null) return;
		InventoryItem inventoryItem = GameObject.Find("Item Container").transform.Find(transformName).GetComponent<InventoryItem>();

		// Start must have run first. The sprites are replaced only when the named child carries an
		// InventoryItem.
		if (inst == null) return;
		inst.timer = 1;
		if (inventoryItem != null) {
			inst.big = inventoryItem.LargeSprite;
			inst.small = inventoryItem.CursorSprite;
		}
	}
}
