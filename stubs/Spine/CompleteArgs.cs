// Stand-in for Spine (spine-csharp) CompleteArgs: the track and loop count of a completed animation.
using System;

namespace Spine
{
	public class CompleteArgs : EventArgs
	{
		public CompleteArgs(int trackIndex, int loopCount)
		{
			TrackIndex = trackIndex;
			LoopCount = loopCount;
		}

		public int TrackIndex { get; private set; }
		public int LoopCount { get; private set; }
	}
}
