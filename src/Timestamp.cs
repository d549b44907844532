/*
 * Draws a month, day, hour and minute stamp from ten child sprite renderers created at wake. Slots
 * 0–1 hold the month, 3–4 the day, 5–6 the hour and 8–9 the minute, with fixed separator sprites
 * in slots 2 and 7. The digit sheet is loaded once and shared by all instances. The stamp stays
 * hidden until SetDate is called.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Timestamp : MonoBehaviour {
    SpriteRenderer[] numbers = new SpriteRenderer[10];
	private static Sprite[] sprites;

    private void Awake()
    {
        LoadSprites();
        var itemPos = Vector3.zero;
		for(int i = 0; i < 10; i++) {
			var item = new GameObject(i.ToString(), typeof(SpriteRenderer)){
				layer = gameObject.layer,
				transform = {
					parent = transform,
					localPosition = itemPos
				}
			}.GetComponent<SpriteRenderer>();
            numbers[i] = item;
            // A digit's sprite index equals its value 0–9. Slot 2 uses sprite 11 and slot 7 uses
            // sprite 10.
            item.sprite = sprites[i == 2 ? 11 : i == 7 ? 10 : 0];

			// Digits advance 5 units and separators 4, with an 8-unit gap after the day. This puts
			// the slots at x = 0, 5, 10, 14, 19, 27, 32, 37, 41 and 46.
			itemPos.x += i == 4 ? 8 : i == 2 || i == 7 ? 4 : 5;
		}

		Clear();
    }

	public void Clear () {
		foreach(var n in numbers)
			n.enabled = false;
	}
	
	public void SetDate (DateTime value) {
		// Enables all ten renderers, separators included.
		foreach(var n in numbers)
			n.enabled = true;
		
		// Example: 9 March at 14:05 gives the digits 0 3, 0 9, 1 4, 0 5. The year is not shown.
		numbers[0].sprite = sprites[value.Month / 10];
		numbers[1].sprite = sprites[value.Month % 10];

		numbers[3].sprite = sprites[value.Day / 10];
		numbers[4].sprite = sprites[value.Day % 10];

		numbers[5].sprite = sprites[value.Hour / 10];
		numbers[6].sprite = sprites[value.Hour % 10];

		numbers[8].sprite = sprites[value.Minute / 10];
		numbers[9].sprite = sprites[value.Minute % 10];
	}
	
	private void LoadSprites () {
		// The sprites are static, so the sheet is loaded by the first instance to wake and then
		// reused.
		if(sprites != null) return;
		
		sprites = Resources.LoadAll<Sprite>("Graphics/Interface/File System/num-8pt");
	}
}
