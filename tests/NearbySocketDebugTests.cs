/*
 * Tests for the debug scene: creating and joining nearby rooms in both directions, a node client
 * talking to a loopback TCP listener, and the debug scripts calling a local HTTP listener. The
 * constructor points EPOCH_NEARBY at a folder under data, captures every Unity log message into
 * log, and resets EngineLoop. Dispose undoes the same steps and also clears EPOCH_SERVER. Each
 * test advances frames with EngineLoop.Run and checks the Player.Show() text or the captured
 * messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class NearbySocketDebugTests : GameRun
{
	/// <summary>
	/// Holds whole messages, so Assert.Contains on it needs an exact match with one logged line.
	/// </summary>
	readonly List<string> log = new List<string>();

	public NearbySocketDebugTests()
	{
		Environment.SetEnvironmentVariable("EPOCH_NEARBY", Path.Combine(data, "nearby"));
		Application.logMessageReceived += Log;
		EngineLoop.Reset();
	}

	public override void Dispose()
	{
		EngineLoop.Reset();
		Application.logMessageReceived -= Log;
		Environment.SetEnvironmentVariable("EPOCH_NEARBY", null);
		// Only TheDebugScriptsRun sets this variable; clearing it here keeps it from reaching
		// later tests in the same process.
		Environment.SetEnvironmentVariable("EPOCH_SERVER", null);
		base.Dispose();
	}

	void Log(string message, string stack, LogType type) => log.Add(message);

	static void LoadDebugScene()
	{
		// The scene is registered under index 99 before it is loaded by name; the two frames let
		// its start-up run before anything is tapped.
		SceneManager.Register(99, "Debug", DebugScene.Build);
		SceneManager.LoadScene("Debug");
		EngineLoop.Run(2);
	}

	[Fact]
	public void ARoomCreatedHereIsFoundAndJoinedByAnotherDeviceAndTheOtherWayRound()
	{
		LoadDebugScene();
		UICamera.Tap(Player.Find("CreateRoom"));
		NearbyRoom found = null;
		NearbyPlayer host = null;
		// The callback keeps the last room reported, and the available flag is ignored.
		NearbyRoom.FindRooms((room, available) => found = room);
		EngineLoop.Run(2);
		Assert.Equal("New Room", found.Name);
		// The joiner sends its car name as UTF-8 bytes, and the callback receives the room's host;
		// the lobby then lists the joiner as "Other (Car2)".
		found.JoinRoom(new NearbyPlayer("Other"), Encoding.UTF8.GetBytes("Car2"), (p, d) => host = p);
		EngineLoop.Run(2);
		Assert.Equal("Player 123", host.Name);
		Assert.Contains("Lobby/Other: Other (Car2)", Player.Show());

		UICamera.Tap(Player.Find("Cancel"));
		// The roles swap here: the room is created and joined through the API before this device
		// opens the room list and taps it.
		NearbyRoom.CreateRoom("Oda 2").JoinRoom(new NearbyPlayer("Other"), Encoding.UTF8.GetBytes("Car2"), (p, d) => host = p);
		UICamera.Tap(Player.Find("JoinRoom"));
		EngineLoop.Run(2);
		Assert.Contains("Rooms/Oda 2/Label: Oda 2", Player.Show());
		UICamera.Tap(Player.Find("Oda 2"));
		EngineLoop.Run(2);
		string view = Player.Show();
		Assert.Contains("Lobby/Other: Other (Car2)", view);
		Assert.Contains("Lobby/Player 123: Player 123 (SubaruXV)", view);
		Assert.DoesNotContain("NearbyMenu/", view);
	}

	[Fact]
	public void TheNodeClientSendsItsJsonOnDAndLogsTheAnswer()
	{
		// Port 0 lets the system choose a free port, which is read back from LocalEndpoint for the
		// client.
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		// The code's server name stands for this machine; the test server has a port of its own.
		Build.Set(new GameObject("Node").AddComponent<TestNodejs>(), "host", "127.0.0.1", "port", ((IPEndPoint)server.LocalEndpoint).Port);
		EngineLoop.Run(1);
		// AcceptTcpClient blocks until the client connects, and the frame run before it makes that
		// connection.
		using (TcpClient peer = server.AcceptTcpClient())
		using (StreamReader reader = new StreamReader(peer.GetStream()))
		{
			Input.SetKey(KeyCode.D, true);
			EngineLoop.Run(1);
			Assert.Contains("{\"uid\":71,\"process\":\"first_connect\"", reader.ReadLine());
			// The answer ends with a newline, and the sleep gives it time to arrive before the
			// frame that logs it.
			peer.GetStream().Write(Encoding.UTF8.GetBytes("{\"ok\":true}\n"));
			Thread.Sleep(200);
			EngineLoop.Run(1);
			Assert.Contains("SUNUCUDAN MESAJ VAR: {\"ok\":true}", log);
			Application.Quit();
		}
		server.Stop();
	}

	[Fact]
	public void TheDebugScriptsRun()
	{
		// The listener is started and stopped at once only to learn a free port for the
		// HttpListener prefix.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		string server = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		HttpListener http = new HttpListener();
		http.Prefixes.Add(server);
		http.Start();
		// Every request gets the test endpoint's answer (the GameManager prefab's managers ask too).
		Task.Run(() =>
		{
			while (http.IsListening)
			{
				HttpListenerContext c = http.GetContext();
				// Every request gets the same body, so the log is expected to contain that
				// timestamp turned into a date.
				c.Response.OutputStream.Write(Encoding.UTF8.GetBytes("1500000000"));
				c.Response.Close();
			}
		});
		Environment.SetEnvironmentVariable("EPOCH_SERVER", server);
		LoadDebugScene();
		Input.SetKey(KeyCode.N, true);
		Input.SetKey(KeyCode.Joystick1Button0, true);
		EngineLoop.RunSeconds(1f);
		http.Stop();

		Assert.Contains(Custom.UtcTimestampToDate(1500000000).ToString(), log);
		Assert.Equal(50f, Player.Find("Camera").GetComponent<Camera>().layerCullDistances[23]);
		Assert.Contains("BUTON 0 basildi", log);
		Transform car = Player.Find("Car").transform;
		Assert.InRange(car.GetComponent<Rigidbody>().velocity.z, 9f, 11f);
		Assert.Equal(car.position + car.TransformPoint(Vector3.forward * 3) + car.TransformPoint(Vector3.down * 2), Player.Find("TrackObj").transform.position);
		Assert.Contains(" fps", Player.Find("DebugFPS").GetComponent<UILabel>().text);
	}
}
