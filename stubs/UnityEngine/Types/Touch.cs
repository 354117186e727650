// Stand-in for the Unity engine (UnityEngine): a touch as a test sets it through Input.touches.
namespace UnityEngine
{
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
	}
}
