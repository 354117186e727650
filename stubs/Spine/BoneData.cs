// Stand-in for Spine (spine-csharp) BoneData: a bone's setup position relative to its parent.
namespace Spine
{
	public class BoneData
	{
		public BoneData(string name, BoneData parent)
		{
			Name = name;
			Parent = parent;
		}

		public string Name { get; private set; }
		public BoneData Parent { get; private set; }
		public float X { get; set; }
		public float Y { get; set; }
	}
}
