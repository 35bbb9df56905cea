// Stand-in for the Unity engine's WWW: fetches a file: or http(s): URL for real on a background task; yield it to wait.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient s_Client = new HttpClient();
		private byte[] m_Bytes;
		private string m_Error;
		private volatile bool m_Done;

		public WWW(string url)
		{
			Task.Run(() => Fetch(url, null));
		}

		public WWW(string url, WWWForm form)
		{
			Task.Run(() => Fetch(url, form));
		}

		async Task Fetch(string url, WWWForm form)
		{
			try
			{
				Uri uri = new Uri(url);
				if (uri.IsFile)
					m_Bytes = File.ReadAllBytes(uri.LocalPath);
				else
				{
					using (HttpResponseMessage response = form == null ? await s_Client.GetAsync(uri) : await s_Client.PostAsync(uri, form.Content()))
					{
						m_Bytes = await response.Content.ReadAsByteArrayAsync();
						if (!response.IsSuccessStatusCode)
							m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (HttpRequestException e)
			{
				m_Error = e.HttpRequestError == HttpRequestError.NameResolutionError ? "Cannot resolve destination host" : "Cannot connect to destination host";
			}
			catch (Exception e)
			{
				m_Error = e.Message;
			}
			m_Done = true;
		}

		public bool isDone
		{
			get { return m_Done; }
		}

		public override bool keepWaiting
		{
			get { return !m_Done; }
		}

		// Null while loading and after a good load.
		public string error
		{
			get { return m_Done ? m_Error : null; }
		}

		public byte[] bytes
		{
			get { return m_Done && m_Bytes != null ? m_Bytes : new byte[0]; }
		}

		public string text
		{
			// Always decodes as UTF-8 and drops a leading byte order mark, whereas Unity's WWW
			// picks the text encoding from the response's charset.
			get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); }
		}

		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}
	}
}
