/*
 * Animates the pump's cel loop. Once stopping is set, the frame rate drops by one every
 * fpsDecayTime until it reaches zero and the animation freezes. The smoke puff and the generator
 * and pump audio follow that state, and a wire flag already set at load starts the pump fully
 * stopped.
 */
using System;
using UnityEngine;


public class BehaviourUFOPump : MonoBehaviour {
	private SpriteRenderer spriteRenderer;

	[Tooltip("number of seconds it takes for the pump to decay 1fps; lower is faster")]
	public float fpsDecayTime = 0.2f;
	public int framesPerSecond = 24;
	private int index = 0;
	private float timer = 0;
	private float decayTimer = 0;

	public Sprite[] Cels;

	public bool stopping;
	private bool wasStopping;

	public AnimatedSprite smokePuff;
	public Collider2D SmokeStopZone;

	public AudioClip generatorClip;
	public AudioClip generatorOffClip;
	public AudioClip pumpClip;
	public AudioSource generatorSource;
	public AudioSource pumpSource;

	void Start() {
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();

		if (Flags.UFO_WireEughh_Cut) {
			stopping = true;
			framesPerSecond = 0;
			Destroy(smokePuff.gameObject);
			smokePuff = null;
			generatorSource.Stop();
			pumpSource.Stop();
		}

		// Setting wasStopping to match here keeps Update from playing the switch-off clip on a
		// load that starts already stopped.
		wasStopping = stopping;
	}

	void Update() {
		UpdateStopping();
		UpdateAnimation();
		UpdateSmokePuff();
		if (stopping && !wasStopping) {
			pumpSource.Stop();
			generatorSource.Stop();
			generatorSource.PlayOneShot(generatorOffClip);
		}

		wasStopping = stopping;
	}

	void UpdateStopping() {
		if (stopping && framesPerSecond > 0) {
			decayTimer += Time.deltaTime;

			// With the defaults, 24 fps falling by one every 0.2 seconds reaches zero after 4.8
			// seconds.
			while (decayTimer > fpsDecayTime) {
				decayTimer -= fpsDecayTime;
				if (framesPerSecond > 0) {
					framesPerSecond -= 1;
				} else {
					break;
				}
			}
		} else {
			decayTimer = 0;
		}
	}

	void UpdateAnimation() {
		if (framesPerSecond <= 0) {
			return;
		}

		var spf = 1f / framesPerSecond;
		timer += Time.deltaTime;
		// Advances as many cels as the elapsed time covers and keeps the remainder; at 24 fps, a
		// 0.1 second frame advances two cels.
		while (timer >= spf) {
			timer -= spf;
			index += 1;
			if (index >= Cels.Length) {
				index = 0;
			}
		}
		spriteRenderer.sprite = Cels[index];
	}
	void UpdateSmokePuff() {
		if (smokePuff == null) {
			return;
		}
		// At 8 fps or less, the puff stops looping, is set to destroy itself when it finishes, and
		// this reference is dropped. While Eughh stands in the stop zone, the puff stops looping
		// and hides once it has ended.
		if (framesPerSecond <= 8) {
			smokePuff.destryOnFinish = true;
			smokePuff.maxLoops = 0;
			smokePuff = null;
		} else if (SmokeStopZone.OverlapPoint(Player.Eughh.transform.position)) {
			smokePuff.maxLoops = 0;
			if (smokePuff.AnimationHasEnded) {
				smokePuff.spriteRenderer.enabled = false;
			}
		} else {
			smokePuff.spriteRenderer.enabled = true;
			smokePuff.maxLoops = -1;
			if (smokePuff.AnimationHasEnded) {
				smokePuff.RestartAnimation();
			}
		}
	}
}
