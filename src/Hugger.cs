/*
 * Works the same queued pop-up as the Eughh mark, tied to Dropsy. It waits until Dropsy's
 * animation name no longer contains "hug", then eases in, plays a sound and Dropsy's delighted
 * cue, and hides after 2.4 s. While Quiet is set, requests are dropped.
 */
using UnityEngine;

public class Hugger : MonoBehaviour {
	static Hugger inst;
	public static bool Quiet = false;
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
		// A queued hug appears only while Player.Dropsy exists.
		if (queued && Player.Dropsy != null && !Player.Dropsy.controller.CurrentName.ToLower().Contains("hug")) Appear();
		if (appearing) {
			timer += Time.deltaTime;
			float s = Util.EaseEnds(Util.Clamp(timer, 0, 1), 1);
			transform.localScale = new Vector3(s, s, 1);
			if (s >= 0.1) spriteRenderer.enabled = true;
			if (timer > 2.4) {
				appearing = false;
				// Achievements are checked both when a hug is queued and when its display ends.
				CheckAchievements();
			} 
		} else spriteRenderer.enabled = false;
	}

	void CheckAchievements() {
		Achievements.CheckHuggalo();
		Achievements.CheckMoistening();
		Achievements.CheckClownAboutTown();
		Achievements.CheckGreenNubs();
		Achievements.CheckChurchOfClown();
		Achievements.CheckProbingForHugs();
		Achievements.CheckGoodSamariclown();
	}

	public static void Show(bool firstTime) {
		if (Quiet) return;
		// Awake must have set inst first.
		inst.Enqueue(firstTime);
	}

	void Enqueue(bool firstTime) {
		CheckAchievements();
		queued = true;
		// Several requests made before one display merge into one, marked "First" if any of them
		// was.
		queuedIsFirst = firstTime || queuedIsFirst;
	}

	void Appear() {
		timer = 0;
		appearing = true;
		controller.Play(queuedIsFirst ? "First" : "Subsequent");
		SoundPlayer.PlayClip(Resources.Load("Audio/Sounds/UISounds/incedental-hugyay", typeof(AudioClip)) as AudioClip);
		Dropsy.SoundDelighted();
		queued = queuedIsFirst = false;
	}
}
