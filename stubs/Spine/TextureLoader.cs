// Stand-in for Spine (spine-csharp) TextureLoader: loads the texture of an atlas page.
namespace Spine
{
	public interface TextureLoader
	{
		void Load(AtlasPage page, string path);
		void Unload(object texture);
	}
}
