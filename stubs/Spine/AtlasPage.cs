// Stand-in for Spine (spine-csharp) AtlasPage: a texture page of an atlas, filled by a TextureLoader.
namespace Spine
{
	public class AtlasPage
	{
		public object rendererObject;
		public int width;
		public int height;
	}
}
