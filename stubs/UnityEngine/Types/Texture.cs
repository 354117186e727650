// Stand-in for the Unity engine (UnityEngine): headless, a texture only keeps its values.
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
}
