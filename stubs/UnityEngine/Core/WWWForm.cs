// Stand-in for the Unity engine (UnityEngine): headless; form fields encoded as Unity sends them
// (url-encoded, or multipart once binary data is added).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<string> names = new List<string>();
		readonly List<byte[]> values = new List<byte[]>();
		readonly List<string> files = new List<string>();
		readonly List<string> types = new List<string>();
		readonly string boundary = Guid.NewGuid().ToString("N");

		public void AddField(string fieldName, string value)
		{
			Add(fieldName, Encoding.UTF8.GetBytes(value), null, null);
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
		{
			Add(fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream");
		}

		void Add(string name, byte[] value, string file, string type)
		{
			names.Add(name);
			values.Add(value);
			files.Add(file);
			types.Add(type);
		}

		bool Multipart
		{
			get { return files.Exists(f => f != null); }
		}

		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", Multipart ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded" } }; }
		}

		public byte[] data
		{
			get
			{
				var body = new MemoryStream();
				for (int i = 0; i < names.Count; i++)
				{
					if (!Multipart)
					{
						Write(body, (i > 0 ? "&" : "") + Uri.EscapeDataString(names[i]) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(values[i])));
						continue;
					}
					Write(body, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + names[i] + "\"");
					Write(body, files[i] == null ? "\r\n\r\n" : "; filename=\"" + files[i] + "\"\r\nContent-Type: " + types[i] + "\r\n\r\n");
					body.Write(values[i], 0, values[i].Length);
					Write(body, "\r\n");
				}
				if (Multipart)
				{
					Write(body, "--" + boundary + "--\r\n");
				}
				return body.ToArray();
			}
		}

		static void Write(Stream stream, string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			stream.Write(bytes, 0, bytes.Length);
		}
	}
}
