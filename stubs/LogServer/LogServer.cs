// Stand-in for the studio's QA log scripts that the QA bot (AIPlayer) and SendLog post to: InitLog.php,
// WriteLog.php, DeletePreviousLog.php and Screenshot2.php. An HTTP server on 127.0.0.1 doing their work
// in the folder it is given; each log is kept under the form's "file" name (PlayerAIData.html when the
// form names none, as SendLog's).
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

public sealed class LogServer : IDisposable
{
	readonly HttpListener m_Listener = new HttpListener();
	readonly string m_Folder;
	public readonly string Url;

	// Serves on the port, or on a free one for 0; the scripts' names go after Url.
	public LogServer(string folder, int port = 0)
	{
		m_Folder = folder;
		Directory.CreateDirectory(folder);
		if (port == 0)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		Url = "http://127.0.0.1:" + port + "/";
		m_Listener.Prefixes.Add(Url);
		m_Listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve()
	{
		try
		{
			while (true)
			{
				HttpListenerContext context = m_Listener.GetContext();
				string reply;
				try
				{
					reply = Run(context.Request, context.Response);
				}
				catch (Exception e)
				{
					context.Response.StatusCode = 500;
					reply = e.Message;
				}
				context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(reply));
				context.Response.Close();
			}
		}
		catch (HttpListenerException)
		{
		}
		catch (ObjectDisposedException)
		{
		}
	}

	// Does the posted script's work and answers with the text its caller logs.
	string Run(HttpListenerRequest request, HttpListenerResponse response)
	{
		MemoryStream body = new MemoryStream();
		request.InputStream.CopyTo(body);
		string data = Encoding.Latin1.GetString(body.ToArray());
		NameValueCollection form = HttpUtility.ParseQueryString(data);
		string log = Path.Combine(m_Folder, Path.GetFileName(form["file"] ?? "PlayerAIData.html"));
		switch (Path.GetFileName(request.Url.AbsolutePath))
		{
			case "InitLog.php":
				File.WriteAllText(log, form["action"]);
				return "log started";
			case "WriteLog.php":
				File.AppendAllText(log, form["action"]);
				return "log written";
			case "DeletePreviousLog.php":
				File.Delete(log);
				return "log deleted";
			case "Screenshot2.php":
				string boundary = Regex.Match(request.ContentType, "boundary=\"?([^\";]+)").Groups[1].Value;
				Match file = Regex.Match(data, "filename=\"?([^\";\r\n]+).*?\r\n\r\n(.*?)\r\n--" + Regex.Escape(boundary), RegexOptions.Singleline);
				File.WriteAllBytes(Path.Combine(m_Folder, Path.GetFileName(file.Groups[1].Value)), Encoding.Latin1.GetBytes(file.Groups[2].Value));
				return "image stored";
		}
		response.StatusCode = 404;
		return "no such script";
	}

	public void Dispose()
	{
		m_Listener.Close();
	}
}
