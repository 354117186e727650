// Stand-in for Spine (spine-csharp) Skeleton: keeps its bones, skin and tint; draws nothing.
using System;
using System.Collections.Generic;

namespace Spine
{
	public class Skeleton
	{
		List<Bone> bones = new List<Bone>();

		public Skeleton(SkeletonData data)
		{
			Data = data;
			R = G = B = 1f;
			foreach (BoneData boneData in data.bones)
				bones.Add(new Bone(boneData, boneData.Parent == null ? null : bones.Find(b => b.Data == boneData.Parent)));
		}

		public SkeletonData Data { get; private set; }
		public Skin Skin { get; private set; }
		public float R { get; set; }
		public float G { get; set; }
		public float B { get; set; }

		public Bone FindBone(string boneName)
		{
			return bones.Find(b => b.Data.Name == boneName);
		}

		public void SetSkin(Skin newSkin)
		{
			Skin = newSkin;
		}

		public void SetSkin(string skinName)
		{
			Skin skin = Data.FindSkin(skinName);
			if (skin == null) throw new ArgumentException("Skin not found: " + skinName);
			SetSkin(skin);
		}

		// Slots and attachments are not modelled: there is nothing to reset.
		public void SetSlotsToSetupPose() { }
	}
}
