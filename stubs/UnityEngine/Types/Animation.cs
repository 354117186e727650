// Stand-in for the Unity engine (UnityEngine): headless; an animation plays its clip for the clip's length on Time and draws nothing.
using System;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2
	}

	public class Animation : Behaviour
	{
		[NonSerialized]
		bool playing;
		float startTime;

		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }

		public bool isPlaying
		{
			get { return playing && clip != null && (wrapMode == WrapMode.Loop || Time.time - startTime < clip.length); }
		}

		public bool Play()
		{
			if (clip == null)
			{
				return false;
			}
			playing = true;
			startTime = Time.time;
			return true;
		}

		public bool Play(string animation) { return clip != null && clip.name == animation && Play(); }

		public void Stop() { playing = false; }
	}
}
