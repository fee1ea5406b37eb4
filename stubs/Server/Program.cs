// Stand-in for the game's servers, on this machine: the message server, the cross-promotion server and its images, the market and the test endpoint
// (HTTP, routed by path) and the node socket server (TCP). Answers come from the request and data.json, read anew for each request.
// Usage: Server [httpPort] [tcpPort] [dataFile]; the HTTP port otherwise comes from EPOCH_SERVER (as the game reads it), else 8090; TCP defaults to the game's 8080.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Prime31;

static class Server
{
	static string dataFile;

	static void Main(string[] args)
	{
		string server = Environment.GetEnvironmentVariable("EPOCH_SERVER");
		int httpPort = args.Length > 0 ? int.Parse(args[0]) : string.IsNullOrEmpty(server) ? 8090 : new Uri(server).Port;
		int tcpPort = args.Length > 1 ? int.Parse(args[1]) : 8080;
		dataFile = args.Length > 2 ? Path.GetFullPath(args[2]) : Path.Combine(AppContext.BaseDirectory, "data.json");
		var tcp = new TcpListener(IPAddress.Loopback, tcpPort);
		tcp.Start();
		Task.Run(async () =>
		{
			while (true)
				_ = Node(await tcp.AcceptTcpClientAsync());
		});
		var http = new HttpListener();
		http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
		http.Prefixes.Add("http://localhost:" + httpPort + "/");
		http.Start();
		Console.WriteLine("Serving http://127.0.0.1:" + httpPort + "/ and the node socket on 127.0.0.1:" + tcpPort + " from " + dataFile);
		while (true)
		{
			HttpListenerContext c = http.GetContext();
			Task.Run(() => Answer(c));
		}
	}

	static Dictionary<string, object> Data() => (Dictionary<string, object>)Json.decode(File.ReadAllText(dataFile));

	// test.php answers the time in seconds; a path data.json maps to [width, height] is a PNG, to an object the ServerResponse, to a string that server error.
	static void Answer(HttpListenerContext c)
	{
		string path = c.Request.Url.AbsolutePath, text = null;
		byte[] png = null;
		try
		{
			string form = new StreamReader(c.Request.InputStream).ReadToEnd();
			Dictionary<string, object> d = Data();
			d.TryGetValue(path, out object entry);
			if (path == "/test.php")
				text = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
			else if (entry is List<object> size)
				png = Png(Convert.ToInt32(size[0]), Convert.ToInt32(size[1]));
			else if (entry is Dictionary<string, object> answer)
				text = Reply(d, answer, form);
			else if (entry is string error)
				text = error;
			else
			{
				c.Response.StatusCode = 404;
				text = "Not Found";
			}
		}
		catch (Exception e)
		{
			c.Response.StatusCode = 500;
			text = e.Message;
		}
		byte[] body = png ?? Encoding.UTF8.GetBytes(text);
		Console.WriteLine(c.Request.HttpMethod + " " + path + " " + c.Response.StatusCode + " " + (png == null ? text : png.Length + " bytes of PNG"));
		c.Response.OutputStream.Write(body);
		c.Response.Close();
	}

	// Checks the form as the game's server does (fields data and token, token = sha256(data + signature), bundle) and answers with the handshake GameBase checks.
	static string Reply(Dictionary<string, object> d, Dictionary<string, object> answer, string form)
	{
		var fields = new Dictionary<string, string>();
		foreach (string pair in form.Split('&'))
		{
			int eq = pair.IndexOf('=');
			if (eq > 0)
				fields[WebUtility.UrlDecode(pair.Substring(0, eq))] = WebUtility.UrlDecode(pair.Substring(eq + 1));
		}
		string signature = (string)d["signature"];
		if (!fields.TryGetValue("data", out string json) || !fields.TryGetValue("token", out string token))
			return "EKSIK_BILGI";
		if (token != Sha256(json + signature))
			return "TOKEN_HATALI";
		if (!(Json.decode(json) is Dictionary<string, object> request))
			return "JSON_COZULEMEDI";
		if (!Equals(request.GetValueOrDefault("bundle"), d["bundle"]))
			return "BUNDLE_HATALI";
		answer["bundle"] = d["bundle"];
		return Json.encode(new Dictionary<string, object> { ["data"] = answer, ["token"] = Sha256(Json.encode(answer) + signature) });
	}

	static string Sha256(string text) => Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(text)));

	// Each line {"data": {...}, "hash": sha256(Json.encode(data) + nodeSecret)} is answered by the line {"process": data.process, "ok": hash matched}.
	static async Task Node(TcpClient client)
	{
		try
		{
			using (client)
			using (var reader = new StreamReader(client.GetStream()))
			using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true })
			{
				string line;
				while ((line = await reader.ReadLineAsync()) != null)
				{
					var message = Json.decode(line) as Dictionary<string, object>;
					var data = message?.GetValueOrDefault("data") as Dictionary<string, object>;
					bool ok = data != null && message.GetValueOrDefault("hash") as string == Sha256(Json.encode(data) + Data()["nodeSecret"]);
					string reply = Json.encode(new Dictionary<string, object> { ["process"] = data?.GetValueOrDefault("process"), ["ok"] = ok });
					Console.WriteLine("node " + line + " -> " + reply);
					await writer.WriteLineAsync(reply);
				}
			}
		}
		catch (IOException)
		{
		}
	}

	// A blank black PNG of the given size (1-bit greyscale).
	static byte[] Png(int w, int h)
	{
		var pixels = new MemoryStream();
		using (var z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
			for (int y = 0; y < h; y++)
				z.Write(new byte[1 + (w + 7) / 8]);
		var png = new MemoryStream();
		png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
		Chunk(png, "IHDR", [.. Big(w), .. Big(h), 1, 0, 0, 0, 0]);
		Chunk(png, "IDAT", pixels.ToArray());
		Chunk(png, "IEND", []);
		return png.ToArray();
	}

	static void Chunk(Stream png, string type, byte[] data)
	{
		byte[] typed = [.. Encoding.ASCII.GetBytes(type), .. data];
		uint crc = 0xFFFFFFFF;
		foreach (byte b in typed)
		{
			crc ^= b;
			for (int k = 0; k < 8; k++)
				crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1)));
		}
		png.Write(Big(data.Length));
		png.Write(typed);
		png.Write(Big((int)~crc));
	}

	static byte[] Big(int v) => [(byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v];
}
