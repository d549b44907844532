/*
 * Global user settings: sound, music, two display toggles and a screen size. SetScreen picks a
 * window size as a multiple of a 320x180 base that fits the monitor. When the size changes, it
 * switches fullscreen mode, waits two frame ends, applies the resolution and saves the settings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Settings {
	public static bool Sound { get; set; }
	public static bool Music { get; set; }
	public static bool Clownshoes { get; set; }
	public static bool ShowHovers { get; set; }

	public static ScreenSizes ScreenSize = ScreenSizes.Full;
	
	public static void SetDefaults () {
		Music = true;
		Sound = true;
		Clownshoes = false;
		ShowHovers = true;
		SetScreen(ScreenSizes.Full);
	}

	public static void SetScreen (ScreenSizes size) {
		var res = Screen.currentResolution;
		int max = res.width / 3;
		int max2 = max * 2;
		int bestMult = 1;
		int bestMult2 = 1;
		// Example: at a width of 1920, max is 640 and max2 is 1280, so bestMult is 2 and bestMult2
		// is 4. Small then becomes 640x360 and Medium 1280x720.
		for(int i = 1; i < 40; i++) {
			if(i * 320 <= max) bestMult = i;
			if(i * 320 <= max2) bestMult2 = i;
		}

		// At a width of 1280 the loop would give 1 and 2. The override makes Small 640x360 and
		// Medium 960x540.
		if(res.width == 1280) {
			bestMult = 2;
			bestMult2 = 3;
		}

		int mult = size == ScreenSizes.Medium ? bestMult2 : bestMult;
		int w = size == ScreenSizes.Full ? res.width : 320 * mult;
		int h = size == ScreenSizes.Full ? res.height : 180 * mult;

		// Reapplying the current size takes effect at once. A change runs as a coroutine on
		// Player.Current, so a current player must exist, and ScreenSize is updated only when that
		// coroutine finishes.
		if(size == ScreenSize) {
			Screen.SetResolution(w, h, Screen.fullScreen);
		} else {
			Player.Current.StartCoroutine(ChangeResolution(w, h, size));
		}
	}

	static IEnumerator ChangeResolution(int w, int h, ScreenSizes size)
	{
		Screen.fullScreen = size == ScreenSizes.Full;
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		Screen.SetResolution(w, h, Screen.fullScreen);
		ScreenSize = size;
		Storage.SaveSettings();
	}

	public enum ScreenSizes { Small, Medium, Full }
}
