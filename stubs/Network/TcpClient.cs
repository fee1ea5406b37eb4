// Stand-in for the name lookup of the game's socket server: compiled into the game only, it points the
// server name at the host of the setting EPOCH_SERVER (e.g. http://127.0.0.1:8090), as the HTTP stand-in does.
using System;

class TcpClient : System.Net.Sockets.TcpClient
{
	public TcpClient(string host, int port) : base(Host(host), port)
	{
	}

	static string Host(string host)
	{
		string server = Environment.GetEnvironmentVariable("EPOCH_SERVER");
		return string.IsNullOrEmpty(server) ? host : new Uri(server).Host;
	}
}
