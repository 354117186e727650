// Stand-in for the Unity engine (UnityEngine): headless; done at the end of the frame it was asked in.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		internal bool additive;

		public bool isDone { get; internal set; }

		public float progress
		{
			get { return isDone ? 1f : 0f; }
		}
	}
}
