// Stand-in for the Unity engine's audio: clips are names, sources keep what they play. Nothing is
// heard; the console host's screen lists what plays.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public float volume = 1.0f;
		public bool playOnAwake;
		private bool playing;
		private float playStart;

		public bool isPlaying { get { return playing && (loop || Time.time - playStart < ClipSeconds); } }

		/// <summary>How long a placeholder clip lasts.</summary>
		public const float ClipSeconds = 3.0f;

		public void Play()
		{
			playing = clip != null;
			playStart = Time.time;
		}

		public void Stop() { playing = false; }

		public void PlayOneShot(AudioClip oneShot, float volumeScale = 1.0f)
		{
			Engine.Show("sound: " + (oneShot == null ? "(none)" : oneShot.name) + (mute || volume * volumeScale <= 0.0f ? " (muted)" : ""));
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1.0f)
		{
			Engine.Show("sound: " + (clip == null ? "(none)" : clip.name) + " at " + position);
		}

		internal override void engineAwake()
		{
			if (playOnAwake) Play();
		}
	}

	public class AudioListener : Behaviour { }
}
