// Stand-in for the Google Nearby plug-in (NearbyRoom and NearbyPlayer over Nearby Connections): devices near each other advertise rooms, find them and join.
// Here each running program is a device and the network is a folder, EPOCH_NEARBY or else <temp>/epoch-nearby: a room is the file <id>.room holding its name
// and the folder <id> with a file <player id>.player per player (name, then the data in base64). The folder is read each frame; callbacks run then.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class NearbyPlayer
{
	public string EndpointId { get; private set; }
	public string Name { get; private set; }

	public NearbyPlayer(string name) : this(Guid.NewGuid().ToString("N"), name)
	{
	}

	internal NearbyPlayer(string endpointId, string name)
	{
		EndpointId = endpointId;
		Name = name;
	}
}

public class NearbyRoom
{
	public string EndpointId { get; private set; }
	public string Name { get; private set; }

	internal NearbyRoom(string endpointId, string name)
	{
		EndpointId = endpointId;
		Name = name;
	}

	// Advertises a new room.
	public static NearbyRoom CreateRoom(string name)
	{
		NearbyRoom room = new NearbyRoom(Guid.NewGuid().ToString("N"), name);
		Directory.CreateDirectory(Path.Combine(NearbyConnections.Folder, room.EndpointId));
		NearbyConnections.Write(Path.Combine(NearbyConnections.Folder, room.EndpointId + ".room"), name);
		NearbyConnections.Get().created.Add(room.EndpointId);
		return room;
	}

	// callback(room, true) for each advertised room, (room, false) when it is no longer advertised.
	public static void FindRooms(Action<NearbyRoom, bool> callback)
	{
		NearbyConnections.Get().roomFound = callback;
	}

	// A room found by FindRooms, by its name.
	public static NearbyRoom LookupRoom(string name)
	{
		return NearbyConnections.Get().found.Values.FirstOrDefault(r => r.Name == name);
	}

	// Enters the room as player; callback(other player, their data) for each other player in it, as they come.
	public void JoinRoom(NearbyPlayer player, byte[] data, Action<NearbyPlayer, byte[]> callback)
	{
		string file = Path.Combine(NearbyConnections.Folder, EndpointId, player.EndpointId + ".player");
		NearbyConnections.Write(file, player.Name + "\n" + Convert.ToBase64String(data));
		NearbyConnections.Get().joined.Add((file, callback, new HashSet<string> { file }));
	}

	// Stops finding, leaves the rooms and takes down the rooms this device advertises.
	public static void StopAll()
	{
		if (NearbyConnections.instance != null)
			NearbyConnections.instance.Stop();
	}
}

class NearbyConnections : MonoBehaviour
{
	internal static NearbyConnections instance;
	internal readonly List<string> created = new List<string>();
	internal readonly Dictionary<string, NearbyRoom> found = new Dictionary<string, NearbyRoom>();
	internal readonly List<(string file, Action<NearbyPlayer, byte[]> callback, HashSet<string> seen)> joined = new();
	internal Action<NearbyRoom, bool> roomFound;

	internal static string Folder
	{
		get
		{
			string env = Environment.GetEnvironmentVariable("EPOCH_NEARBY");
			return Directory.CreateDirectory(string.IsNullOrEmpty(env) ? Path.Combine(Path.GetTempPath(), "epoch-nearby") : env).FullName;
		}
	}

	internal static NearbyConnections Get()
	{
		if (instance == null)
		{
			GameObject go = new GameObject("NearbyConnections");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<NearbyConnections>();
		}
		return instance;
	}

	// Written aside and moved in, so the other programs never read a half-written file.
	internal static void Write(string file, string text)
	{
		File.WriteAllText(file + ".tmp", text);
		File.Move(file + ".tmp", file, true);
	}

	void Update()
	{
		if (roomFound != null)
		{
			string folder = Folder;
			List<string> rooms = Directory.GetFiles(folder, "*.room").Select(Path.GetFileNameWithoutExtension).ToList();
			foreach (string id in rooms.Where(id => !found.ContainsKey(id)))
			{
				found[id] = new NearbyRoom(id, File.ReadAllText(Path.Combine(folder, id + ".room")));
				roomFound(found[id], true);
			}
			foreach (NearbyRoom room in found.Values.Where(r => !rooms.Contains(r.EndpointId)).ToList())
			{
				found.Remove(room.EndpointId);
				roomFound(room, false);
			}
		}
		foreach (var j in joined.ToList())
		{
			string folder = Path.GetDirectoryName(j.file);
			if (Directory.Exists(folder))
				foreach (string file in Directory.GetFiles(folder, "*.player").Where(j.seen.Add))
				{
					string[] lines = File.ReadAllText(file).Split('\n');
					j.callback(new NearbyPlayer(Path.GetFileNameWithoutExtension(file), lines[0]), Convert.FromBase64String(lines[1]));
				}
		}
	}

	internal void Stop()
	{
		roomFound = null;
		found.Clear();
		foreach (var j in joined)
			if (File.Exists(j.file))
				File.Delete(j.file);
		joined.Clear();
		foreach (string id in created)
		{
			File.Delete(Path.Combine(Folder, id + ".room"));
			Directory.Delete(Path.Combine(Folder, id), true);
		}
		created.Clear();
	}

	void OnApplicationQuit()
	{
		Stop();
	}

	void OnDestroy()
	{
		Stop();
	}
}
