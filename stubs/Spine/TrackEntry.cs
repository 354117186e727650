// Stand-in for Spine (spine-csharp) TrackEntry: the animation playing on a track and its time.
namespace Spine
{
	public class TrackEntry
	{
		internal bool completed;

		public TrackEntry(Animation animation, bool loop)
		{
			Animation = animation;
			Loop = loop;
		}

		public Animation Animation { get; private set; }
		public bool Loop { get; set; }
		public float Time { get; set; }
	}
}
