// Replacement for the web time service: answers any GET (also proxy-form) with the current UTC time written by
// the query's directives: \D = MM/DD/YY, \I = hour 01-12, \M = minute; other characters stay as they are.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

public static class TimeServer
{
	public static string Format(string query, DateTime utc)
	{
		var text = new StringBuilder();
		for (int i = 0; i < query.Length; i++)
		{
			if (query[i] == '\\' && i + 1 < query.Length && "DIM".IndexOf(query[i + 1]) >= 0)
			{
				char d = query[++i];
				text.Append(d == 'D' ? utc.ToString("MM/dd/yy") : d == 'I' ? utc.ToString("hh") : utc.ToString("mm"));
			}
			else text.Append(query[i]);
		}
		return text.ToString();
	}

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8642;
		var listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("time server on 127.0.0.1:" + port);
		Serve(listener);
	}

	public static void Serve(TcpListener listener)
	{
		while (true)
		{
			using (var client = listener.AcceptTcpClient())
			using (var stream = client.GetStream())
			{
				var reader = new StreamReader(stream, Encoding.ASCII);
				var request = reader.ReadLine() ?? "";
				while (!string.IsNullOrEmpty(reader.ReadLine())) { }
				var target = request.Split(' ').Length > 1 ? request.Split(' ')[1] : "";
				int q = target.IndexOf('?');
				var body = Format(q < 0 ? "" : WebUtility.UrlDecode(target.Substring(q + 1)), DateTime.UtcNow);
				var reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
				stream.Write(reply, 0, reply.Length);
			}
		}
	}
}
