// Stand-in for the Unity engine (UnityEngine): headless, no rendering.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
