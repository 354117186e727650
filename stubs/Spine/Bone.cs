// Stand-in for Spine (spine-csharp) Bone: a bone of a skeleton at its setup position; no rotation
// or scale is modelled.
namespace Spine
{
	public class Bone
	{
		public Bone(BoneData data, Bone parent)
		{
			Data = data;
			Parent = parent;
		}

		public BoneData Data { get; private set; }
		public Bone Parent { get; private set; }

		public float WorldX { get { return Data.X + (Parent != null ? Parent.WorldX : 0f); } }
		public float WorldY { get { return Data.Y + (Parent != null ? Parent.WorldY : 0f); } }
	}
}
