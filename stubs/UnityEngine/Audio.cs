// Stand-in for the Unity engine: audio clips and sources; playing writes "sound: CLIP" to the host log.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Resources makes blank clips (length 0); a host may make its own.
		public AudioClip(string name, float length = 0f)
		{
			this.name = name;
			this.length = length;
		}

		// Seconds.
		public float length { get; }
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		long playFrame = -1;
		double playEnd;
		long shotFrame = -1;
		double shotEnd;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;

		/// <summary>
		/// True from Play until the clip's length has run in frames' time (a blank clip stops by the
		/// next frame); a looping source plays until Stop.
		/// </summary>
		public bool isPlaying =>
			(playing && (loop || playFrame == Runtime.FrameIndex || Runtime.Clock < playEnd))
			|| shotFrame == Runtime.FrameIndex || Runtime.Clock < shotEnd;

		bool CanPlay(AudioClip c) => c != null && enabled && gameObject.activeInHierarchy;

		public void Play()
		{
			playing = false;
			if (!CanPlay(clip)) return;
			Runtime.Log("sound: " + clip.name);
			playing = true;
			playFrame = Runtime.FrameIndex;
			playEnd = Runtime.Clock + clip.length;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (!CanPlay(clip)) return;
			Runtime.Log("sound: " + clip.name);
			shotFrame = Runtime.FrameIndex;
			shotEnd = System.Math.Max(shotEnd, Runtime.Clock + clip.length);
		}

		public void Stop()
		{
			playing = false;
			shotFrame = -1;
			shotEnd = 0;
		}
	}
}
