// Stand-in for the Unity engine (UnityEngine): headless; a real HTTP request (GET, or POST with data),
// sent with HttpClient in the background; yielding it waits until it is done.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task request;
		byte[] data = new byte[0];
		string failure;

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			request = Send(postData, headers);
		}

		async Task Send(byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				var message = new HttpRequestMessage(postData == null ? System.Net.Http.HttpMethod.Get : System.Net.Http.HttpMethod.Post, url);
				if (postData != null)
				{
					message.Content = new ByteArrayContent(postData);
				}
				foreach (KeyValuePair<string, string> header in headers ?? new Dictionary<string, string>())
				{
					if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
					{
						message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
					}
				}
				using (HttpResponseMessage response = await client.SendAsync(message).ConfigureAwait(false))
				{
					data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode)
					{
						failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
		}

		public string url { get; }

		public bool isDone
		{
			get { return request.IsCompleted; }
		}

		public string error
		{
			get { return isDone ? failure : null; }
		}

		public byte[] bytes
		{
			get { return isDone ? data : new byte[0]; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}

		public Texture2D texture
		{
			get
			{
				var t = new Texture2D(2, 2);
				t.LoadImage(bytes);
				return t;
			}
		}

		/// <summary>
		/// Empty here, so an unfinished request keeps running; Unity's Dispose aborts the download
		/// and frees the object.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
