// Stands in for the game's servers: the heart-timer server (timer.php answers the current Unix time)
// and the house-ad server (adlist.php answers the rows of Server/adlist.xml; the state_*.php calls
// are counted). A small HTTP server on 127.0.0.1; WWW.HostMap points the code's host names at it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

public class GameServer
{
	// The 15 fields of an ad row, in the order the game reads them.
	static readonly string[] Fields = { "pid", "title", "desc", "icon_path", "package", "link_path", "mid_ad_path",
		"land_full_ad_path", "port_full_ad_path", "order_cpm", "order_mid", "order_applist", "enable_cpm", "enable_mid", "enable_applist" };

	// The ad rows file; by default Server/adlist.xml beside the program.
	public static string DataPath = Path.Combine(AppContext.BaseDirectory, "Server", "adlist.xml");

	TcpListener mListener;
	Thread mThread;
	int mCallCount, mClickCount;

	public int Port { get; private set; }
	public int CallCount { get { return mCallCount; } }
	public int ClickCount { get { return mClickCount; } }
	// The form fields (ad_pid, ad_type, local) of the last state call.
	public Dictionary<string, string> LastState { get; private set; } = new Dictionary<string, string>();

	public static GameServer Start(int port = 0)
	{
		GameServer server = new GameServer();
		server.mListener = new TcpListener(IPAddress.Loopback, port);
		server.mListener.Start();
		server.Port = ((IPEndPoint)server.mListener.LocalEndpoint).Port;
		server.mThread = new Thread(server.Loop) { IsBackground = true, Name = "GameServer" };
		server.mThread.Start();
		return server;
	}

	public void Stop()
	{
		mListener.Stop();
		mThread.Join();
	}

	void Loop()
	{
		while (true)
		{
			TcpClient client;
			// Stop() ends the listener; accepting then throws.
			try { client = mListener.AcceptTcpClient(); }
			catch (Exception) { return; }
			using (client)
			{
				try { Serve(client.GetStream()); }
				catch (IOException) { }
			}
		}
	}

	// Reads one request (request line, headers, Content-Length body) and answers it.
	void Serve(NetworkStream stream)
	{
		List<byte> head = new List<byte>();
		while (head.Count < 4 || head[head.Count - 4] != '\r' || head[head.Count - 3] != '\n' || head[head.Count - 2] != '\r' || head[head.Count - 1] != '\n')
		{
			int b = stream.ReadByte();
			if (b < 0) return;
			head.Add((byte)b);
		}
		string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n");
		string path = lines[0].Split(' ')[1];
		int length = 0;
		foreach (string line in lines)
			if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
				length = int.Parse(line.Substring(15).Trim());
		byte[] body = new byte[length];
		for (int read = 0; read < length; )
		{
			int n = stream.Read(body, read, length - read);
			if (n <= 0) return;
			read += n;
		}

		int query = path.IndexOf('?');
		if (query >= 0) path = path.Substring(0, query);
		string answer = Answer(path, Encoding.UTF8.GetString(body));
		byte[] content = Encoding.UTF8.GetBytes(answer ?? "Not Found");
		string status = answer == null ? "404 Not Found" : "200 OK";
		byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
			+ content.Length + "\r\nConnection: close\r\n\r\n");
		stream.Write(header, 0, header.Length);
		stream.Write(content, 0, content.Length);
	}

	// The answer for a path, or null when nothing lives there. Paths are taken as they arrive (the
	// game asks for mapi//state/state_call.php).
	string Answer(string path, string body)
	{
		if (path.EndsWith("/project/princess/timer.php"))
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
		}
		if (path.EndsWith("/market/adlist.php") || path.EndsWith("/others/adlist.php"))
		{
			return AdList();
		}
		if (path.EndsWith("/state/state_call.php") || path.EndsWith("/state/state_click.php"))
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split('=', 2);
				form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
			}
			LastState = form;
			if (path.EndsWith("state_call.php")) Interlocked.Increment(ref mCallCount);
			else Interlocked.Increment(ref mClickCount);
			return "";
		}
		return null;
	}

	// The rows of the data file, each as 15 URL-escaped fields in the game's order.
	static string AdList()
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(DataPath);
		StringBuilder sb = new StringBuilder("<adlist>");
		foreach (XmlNode row in doc.DocumentElement.SelectNodes("ad"))
		{
			sb.Append("<ad>");
			foreach (string field in Fields)
			{
				XmlNode node = row.SelectSingleNode(field);
				sb.Append("<" + field + ">" + Uri.EscapeDataString(node == null ? "" : node.InnerText.Trim()) + "</" + field + ">");
			}
			sb.Append("</ad>");
		}
		return sb.Append("</adlist>").ToString();
	}
}
