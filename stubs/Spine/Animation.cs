// Stand-in for Spine (spine-csharp) Animation: a named animation and its length in seconds.
namespace Spine
{
	public class Animation
	{
		public Animation(string name, float duration)
		{
			Name = name;
			this.duration = duration;
		}

		public string Name { get; private set; }

		public float duration { get; private set; }
	}
}
