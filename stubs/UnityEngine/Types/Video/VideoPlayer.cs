// Stand-in for the Unity engine's video module (UnityEngine.Video): the game only imports the namespace.
namespace UnityEngine.Video
{
	public class VideoPlayer : Behaviour
	{
	}
}
