// Stand-in for Spine (spine-csharp) AnimationState: keeps the animation of each track, advances it
// in Update and raises Complete when it reaches its end (each loop, or once when not looping).
using System;
using System.Collections.Generic;

namespace Spine
{
	public class AnimationState
	{
		List<TrackEntry> tracks = new List<TrackEntry>();

		public event EventHandler<CompleteArgs> Complete;

		public AnimationState(AnimationStateData data)
		{
			Data = data;
		}

		public AnimationStateData Data { get; private set; }

		public void Update(float delta)
		{
			for (int i = 0; i < tracks.Count; i++)
			{
				TrackEntry entry = tracks[i];
				if (entry == null) continue;
				float last = entry.Time;
				entry.Time += delta;
				float end = entry.Animation.duration;
				int count = end > 0f ? (int)(entry.Time / end) : 1;
				bool complete = entry.Loop ? end > 0f && count > (int)(last / end) : !entry.completed && entry.Time >= end;
				if (!complete) continue;
				entry.completed = true;
				if (Complete != null) Complete(this, new CompleteArgs(i, count));
			}
		}

		// There are no timelines to pose the skeleton with.
		public void Apply(Skeleton skeleton) { }

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			Animation animation = Data.skeletonData.FindAnimation(animationName);
			if (animation == null) throw new ArgumentException("Animation not found: " + animationName);
			while (tracks.Count <= trackIndex) tracks.Add(null);
			TrackEntry entry = new TrackEntry(animation, loop);
			tracks[trackIndex] = entry;
			return entry;
		}

		public TrackEntry GetCurrent(int trackIndex)
		{
			return trackIndex < tracks.Count ? tracks[trackIndex] : null;
		}

		public void ClearTrack(int trackIndex)
		{
			if (trackIndex < tracks.Count) tracks[trackIndex] = null;
		}
	}
}
