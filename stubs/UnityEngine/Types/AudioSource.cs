// Stand-in for the Unity engine (UnityEngine): headless, no sound; a source keeps its state and plays for its clip's length on Time.
using System;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		[NonSerialized]
		bool playing;
		float startTime;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Time.time - startTime < clip.length); }
		}

		public void Play()
		{
			playing = true;
			startTime = Time.time;
		}

		public void PlayOneShot(AudioClip clip) { }
		public void Stop() { playing = false; }
	}
}
