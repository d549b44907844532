/*
 * Plays one-shot sound effects through a single audio source, which it looks up by search on every
 * call. Each frame it stops the source while sound is off and moves it to the camera's x position.
 * Clips are loaded by name from Resources.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour {
	
	public AudioSource source;

	static SoundPlayer inst { get { return FindObjectOfType<SoundPlayer>(); } }

	void Update () {
		if(!Settings.Sound) source.Stop();
		transform.position = new Vector3(CameraSystem.pos.x, 0, 0);
	}
	
	public static void PlayClip (AudioClip clip) {
		if(!Settings.Sound || clip == null) return;
		inst.source.PlayOneShot(clip);
	}

	public static void Play (string name) {
		if(!Settings.Sound) return;
		var clip = GetClipNamed(name);
		if(clip != null) inst.source.PlayOneShot(clip);
	}
	
	/// <summary>
	/// Wraps the play call in a ScriptEvent so it can be queued as a scripted step; the name is
	/// captured when the step is built.
	/// </summary>
	public static ScriptEvent ScriptPlay (string name) {
		return ScriptEvent.Do(() => Play(name));
	}

	public static AudioClip GetClipNamed (string name) {
		return Resources.Load<AudioClip>(name);
	}
}
