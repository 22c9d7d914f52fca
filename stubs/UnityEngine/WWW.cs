// Stand-in for Unity's WWW: a real GET through HttpClient (which honours the http_proxy setting),
// run on a background task. Coroutines that yield it wait until isDone. Header names are upper-case.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient s_Client = new HttpClient();

		Task m_Task;
		byte[] m_Bytes = new byte[0];
		Dictionary<string, string> m_Headers = new Dictionary<string, string>();
		string m_Error;

		public WWW(string url)
		{
			m_Task = Task.Run(() => Get(url));
		}

		async Task Get(string url)
		{
			var headers = new Dictionary<string, string>();
			try
			{
				using (HttpResponseMessage response = await s_Client.GetAsync(url))
				{
					foreach (var h in response.Headers)
						headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					foreach (var h in response.Content.Headers)
						headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					m_Bytes = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode)
						m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_Error = e.GetBaseException().Message;
			}
			m_Headers = headers;
		}

		public bool isDone { get { return m_Task.IsCompleted; } }

		public override bool keepWaiting { get { return !isDone; } }

		public string error { get { return isDone ? m_Error : null; } }

		public Dictionary<string, string> responseHeaders { get { return isDone ? m_Headers : new Dictionary<string, string>(); } }

		/// <summary>
		/// bytes is private in this stub, while Unity's WWW makes it public.
		/// </summary>
		byte[] bytes { get { return isDone ? m_Bytes : new byte[0]; } }

		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public Texture2D texture
		{
			get
			{
				var tex = new Texture2D(2, 2);
				tex.LoadImage(bytes);
				return tex;
			}
		}

		/// <summary>
		/// This stub returns the same readable texture; in Unity the texture cannot be read back.
		/// </summary>
		public Texture2D textureNonReadable { get { return texture; } }
	}
}
