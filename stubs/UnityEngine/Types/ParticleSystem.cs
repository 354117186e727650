// Stand-in for the Unity engine (UnityEngine): headless, a particle system emits nothing and keeps whether it plays.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}
}
