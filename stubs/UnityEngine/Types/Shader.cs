// Stand-in for the Unity engine (UnityEngine): headless, a shader is only a name.
namespace UnityEngine
{
	public class Shader : Object
	{
	}
}
