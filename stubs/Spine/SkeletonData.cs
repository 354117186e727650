// Stand-in for Spine (spine-csharp) SkeletonData: the bones, skins and animations of a skeleton.
using System.Collections.Generic;

namespace Spine
{
	public class SkeletonData
	{
		internal List<BoneData> bones = new List<BoneData>();
		internal List<Skin> skins = new List<Skin>();
		internal List<Animation> animations = new List<Animation>();

		public Skin FindSkin(string name)
		{
			return skins.Find(s => s.Name == name);
		}

		public Animation FindAnimation(string name)
		{
			return animations.Find(a => a.Name == name);
		}
	}
}
