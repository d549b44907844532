/*
 * Shows a mark for Eughh. Show checks an achievement and queues the mark. Update plays it once
 * Eughh's current animation name no longer contains "pee", eases the scale in over the first
 * second, and hides it after 2.4 s.
 */
using UnityEngine;

public class EughhMark : MonoBehaviour {
	static EughhMark inst;
	bool queued;
	bool queuedIsFirst;
	bool appearing;
	float timer;
	SpriteRenderer spriteRenderer;
	AnimationController controller;

	void Awake() {
		inst = this;
		spriteRenderer = gameObject.GetComponentInChildren<SpriteRenderer>();
		controller = gameObject.GetComponentInChildren<AnimationController>();
	}

	void Update() {
		if (Player.Eughh == null) return;
		if (queued && !Player.Eughh.controller.CurrentName.ToLower().Contains("pee")) Appear();
		if (appearing) {
			timer += Time.deltaTime;
			// The sprite stays hidden until the eased scale reaches 0.1.
			float s = Util.EaseEnds(Util.Clamp(timer, 0, 1), 1);
			transform.localScale = new Vector3(s, s, 1);
			if (s >= 0.1) spriteRenderer.enabled = true;
			if (timer > 2.4) appearing = false;
		} else spriteRenderer.enabled = false;
	}

	public static void Show(bool firstTime) {
		inst.Enqueue(firstTime);
	}

	void Enqueue(bool firstTime) {
		Achievements.CheckPissUp();
		queued = true;
		// Several shows queued before one appears collapse into a single display, which uses
		// "First" if any of them was a first time.
		queuedIsFirst = firstTime || queuedIsFirst;
	}

	void Appear() {
		timer = 0;
		appearing = true;
		controller.Play(queuedIsFirst ? "First" : "Subsequent");
		SoundPlayer.PlayClip(Resources.Load("Audio/Sounds/UISounds/incedental-hugyay", typeof(AudioClip)) as AudioClip);
		queued = queuedIsFirst = false;
	}
}
