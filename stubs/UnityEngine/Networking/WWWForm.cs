// Stand-in for the Unity engine's WWWForm: fields posted urlencoded, or as multipart/form-data once binary data is added.
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;

namespace UnityEngine
{
	public class WWWForm
	{
		private readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		private readonly List<(string name, byte[] data, string fileName, string mimeType)> m_Files = new List<(string, byte[], string, string)>();

		public void AddField(string fieldName, string value)
		{
			m_Fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			m_Files.Add((fieldName, contents, fileName, mimeType));
		}

		internal HttpContent Content()
		{
			if (m_Files.Count == 0)
				return new FormUrlEncodedContent(m_Fields);
			MultipartFormDataContent content = new MultipartFormDataContent();
			foreach (KeyValuePair<string, string> field in m_Fields)
				content.Add(new StringContent(field.Value ?? ""), field.Key);
			foreach ((string name, byte[] data, string fileName, string mimeType) in m_Files)
			{
				ByteArrayContent part = new ByteArrayContent(data);
				part.Headers.ContentType = MediaTypeHeaderValue.Parse(mimeType ?? "application/octet-stream");
				content.Add(part, name, fileName ?? name + ".dat");
			}
			return content;
		}
	}
}
