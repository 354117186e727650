// Stand-in for the Unity engine (UnityEngine): headless, no rendering.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		readonly int shortNameHash;

		public AnimatorStateInfo(int nameHash, int shortNameHash)
		{
			this.nameHash = nameHash;
			this.shortNameHash = shortNameHash;
		}

		public int nameHash { get; }

		public bool IsName(string name)
		{
			int hash = Animator.StringToHash(name);
			return hash == nameHash || hash == shortNameHash;
		}
	}
}
