// Stand-in for Spine (spine-csharp) AnimationStateData: the skeleton data an animation state plays from.
namespace Spine
{
	public class AnimationStateData
	{
		public AnimationStateData(SkeletonData skeletonData)
		{
			this.skeletonData = skeletonData;
		}

		public SkeletonData skeletonData { get; private set; }
	}
}
