// Stand-in for the Unity engine (UnityEngine): headless; a text asset read from a file.
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] data;

		internal TextAsset(string name, byte[] data)
		{
			this.name = name;
			this.data = data;
		}

		public string text
		{
			get { return new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd(); }
		}

		public byte[] bytes
		{
			get { return data; }
		}

		public override string ToString()
		{
			return text;
		}
	}
}
