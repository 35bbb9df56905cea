// Stand-in for the game's LitJson fork's JsonWriter, over System.Text.Json's Utf8JsonWriter (written from the game's calls).
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace LitJson
{
	public class JsonWriter
	{
		public bool TypeHinting { get; set; }
		internal bool m_PrettyPrint;
		private MemoryStream m_Stream;
		private Utf8JsonWriter m_Out;

		internal Utf8JsonWriter Out
		{
			get
			{
				if (m_Out == null)
				{
					m_Stream = new MemoryStream();
					m_Out = new Utf8JsonWriter(m_Stream, new JsonWriterOptions { Indented = m_PrettyPrint, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
				}
				return m_Out;
			}
		}

		public void WritePropertyName(string name)
		{
			Out.WritePropertyName(name);
		}

		public void Write(long value)
		{
			Out.WriteNumberValue(value);
		}

		public void Write(string value)
		{
			if (value == null)
			{
				Out.WriteNullValue();
			}
			else
			{
				Out.WriteStringValue(value);
			}
		}

		public void Write(bool value)
		{
			Out.WriteBooleanValue(value);
		}

		public void Write(double value)
		{
			if (double.IsFinite(value))
			{
				Out.WriteNumberValue(value);
			}
			else
			{
				Out.WriteStringValue(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		public override string ToString()
		{
			if (m_Out == null)
			{
				return string.Empty;
			}
			m_Out.Flush();
			return Encoding.UTF8.GetString(m_Stream.ToArray());
		}
	}
}
