// Stand-in for the studio's web server (ping, questionnaire post) and Facebook's web hosts (page
// check, pictures): a small HTTP server on loopback. WWW reaches it through WWW_REDIRECT, with the
// original host as the first path segment.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public class StudioServer : IDisposable
{
	private readonly HttpListener listener = new HttpListener();
	public readonly string address;
	/// <summary>Every questionnaire the post page took, as it arrived.</summary>
	public readonly List<string> posts = new List<string>();
	/// <summary>User ids whose picture answers; any other picture fails.</summary>
	public readonly HashSet<string> pictures = new HashSet<string>();
	/// <summary>Setting: the post page answers ERROR.</summary>
	public bool postFails;

	public StudioServer()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		address = "http://127.0.0.1:" + port;
		listener.Prefixes.Add(address + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	private void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			try
			{
				Answer(context);
			}
			catch (Exception e)
			{
				Console.WriteLine("[server] " + e.Message);
			}
			context.Response.Close();
		}
	}

	private void Answer(HttpListenerContext context)
	{
		string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
		string page = string.Join("/", path, 1, path.Length - 1);
		byte[] body;
		if (page == "games/ping.php")
		{
			body = Text("PONG");
		}
		else if (page == "post/index.php" && context.Request.HttpMethod == "POST")
		{
			string form = new StreamReader(context.Request.InputStream).ReadToEnd();
			lock (posts)
			{
				if (!postFails) posts.Add(form);
			}
			body = Text(postFails ? "ERROR" : "OK");
		}
		else if (path[0] == "graph.facebook.com" && path.Length == 3 && path[2] == "picture" && pictures.Contains(path[1]))
		{
			body = Png(64, 64);
		}
		else if (path[0] == "graph.facebook.com" && path.Length == 2)
		{
			body = Text("{\"id\":\"" + path[1] + "\"}");
		}
		else
		{
			context.Response.StatusCode = 404;
			body = Text("not found");
		}
		context.Response.OutputStream.Write(body, 0, body.Length);
	}

	private static byte[] Text(string text)
	{
		return System.Text.Encoding.UTF8.GetBytes(text);
	}

	/// <summary>A PNG signature and header of the given size: all a texture's size needs.</summary>
	private static byte[] Png(int width, int height)
	{
		byte[] png = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 0, 0, 0, 0, 0, 8, 6, 0, 0, 0 };
		png[18] = (byte)(width >> 8);
		png[19] = (byte)width;
		png[22] = (byte)(height >> 8);
		png[23] = (byte)height;
		return png;
	}

	public void Dispose()
	{
		listener.Stop();
	}
}
