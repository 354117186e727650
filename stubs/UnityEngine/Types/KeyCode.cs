// Stand-in for the Unity engine (UnityEngine): the key codes the game reads, with Unity's values.
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
		F = 102,
		Z = 122,
		Mouse0 = 323
	}
}
