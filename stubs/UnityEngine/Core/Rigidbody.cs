// Stand-in for the Unity engine (UnityEngine): headless; a body is not simulated, it only makes its
// colliders report triggers.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
	}
}
