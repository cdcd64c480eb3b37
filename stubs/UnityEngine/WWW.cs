// Stand-in for the Unity engine: WWW. Reads file:// URLs and fetches http(s) from the loopback host only
// (127.0.0.1 / localhost); any other host answers an error, as with no network. Completes asynchronously.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient();

		readonly Task<KeyValuePair<byte[], string>> m_Task;
		Texture2D m_Texture;
		AssetBundle m_Bundle;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			m_Task = Fetch(url, postData, headers);
		}

		static async Task<KeyValuePair<byte[], string>> Fetch(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				Uri uri;
				if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) return Fail("Malformed URL: " + url);
				if (uri.IsFile)
				{
					string path = uri.LocalPath;
					if (!File.Exists(path)) return Fail("Couldn't open file " + path);
					return new KeyValuePair<byte[], string>(await File.ReadAllBytesAsync(path), null);
				}
				if (!uri.IsLoopback) return Fail("Cannot resolve destination host");
				HttpRequestMessage req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri);
				if (postData != null)
				{
					req.Content = new ByteArrayContent(postData);
					req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null)
					foreach (KeyValuePair<string, string> h in headers)
						if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
						{
							req.Content.Headers.Remove(h.Key);
							req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
				using (HttpResponseMessage res = await client.SendAsync(req))
				{
					byte[] body = await res.Content.ReadAsByteArrayAsync();
					if (!res.IsSuccessStatusCode) return new KeyValuePair<byte[], string>(body, (int)res.StatusCode + " " + res.ReasonPhrase);
					return new KeyValuePair<byte[], string>(body, null);
				}
			}
			catch (Exception e)
			{
				return Fail(e.Message);
			}
		}

		static KeyValuePair<byte[], string> Fail(string error) { return new KeyValuePair<byte[], string>(new byte[0], error); }

		public string url { get; private set; }
		public bool isDone { get { return m_Task.IsCompleted; } }
		/// <summary>
		/// Upload progress here is only 0 until the request completes and 1 after it, with no
		/// values in between, whereas Unity reports the real fraction of the upload sent.
		/// </summary>
		public float uploadProgress { get { return isDone ? 1f : 0f; } }
		public override bool keepWaiting { get { return !isDone; } }

		public string error { get { return isDone ? m_Task.Result.Value : null; } }
		public byte[] bytes { get { return isDone ? m_Task.Result.Key : new byte[0]; } }
		public string text { get { return isDone ? Layout.Decode(bytes) : ""; } }
		public Texture2D texture
		{
			get
			{
				if (m_Texture == null && isDone && error == null)
				{
					m_Texture = new Texture2D(8, 8);
					m_Texture.LoadImage(bytes);
				}
				return m_Texture;
			}
		}
		public AssetBundle assetBundle
		{
			get
			{
				if (m_Bundle == null && isDone && error == null) m_Bundle = AssetBundle.LoadFromMemory(bytes);
				return m_Bundle;
			}
		}

		public void Dispose() { }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}

	public sealed class WWWForm
	{
		readonly List<byte> body = new List<byte>();

		public Dictionary<string, string> headers { get; } = new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
		public byte[] data { get { return body.ToArray(); } }

		public void AddField(string fieldName, string value)
		{
			if (body.Count > 0) body.Add((byte)'&');
			body.AddRange(System.Text.Encoding.UTF8.GetBytes(WWW.EscapeURL(fieldName) + "=" + WWW.EscapeURL(value)));
		}
	}
}
