// Stand-in for Spine (spine-csharp) Skin: a named skin of a skeleton.
namespace Spine
{
	public class Skin
	{
		public Skin(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}
}
