// Stand-in for the Unity engine (UnityEngine): headless; no state machine runs, an animator keeps its parameters and the state last played.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		AnimatorStateInfo state;

		public float speed { get; set; } = 1f;

		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name)
		{
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}

		public void Play(string stateName)
		{
			string fullPath = stateName.Contains(".") ? stateName : "Base." + stateName;
			state = new AnimatorStateInfo(StringToHash(fullPath), StringToHash(fullPath.Substring(fullPath.LastIndexOf('.') + 1)));
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return state; }

		// CRC-32 of the name, as Unity hashes state and parameter names.
		public static int StringToHash(string name)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(name);
			return (int)Texture2D.Crc32(bytes, bytes.Length);
		}
	}
}
