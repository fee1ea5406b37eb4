// Stand-in for Easy Save 2's ES2 (the plug-in is not available here): "file?tag=x" identifiers, files kept as JSON under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class ES2
{
	// Splits "file?tag=x" into the file's full path and the tag ("" when none is given).
	static string Parse(string identifier, out string tag)
	{
		string file = identifier;
		tag = "";
		int q = identifier.IndexOf('?');
		if (q >= 0)
		{
			file = identifier.Substring(0, q);
			foreach (string part in identifier.Substring(q + 1).Split('&'))
				if (part.StartsWith("tag=")) tag = part.Substring(4);
		}
		return Path.Combine(Application.persistentDataPath, file);
	}

	static JObject Read(string path)
	{
		return File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
	}

	public static bool Exists(string identifier)
	{
		string path = Parse(identifier, out string tag);
		return File.Exists(path) && (tag == "" || Read(path).ContainsKey(tag));
	}

	public static T Load<T>(string identifier)
	{
		string path = Parse(identifier, out string tag);
		if (!File.Exists(path)) throw new FileNotFoundException("ES2: nothing saved as " + identifier, path);
		JToken value = Read(path)[tag];
		if (value == null) throw new KeyNotFoundException("ES2: no tag '" + tag + "' in " + identifier);
		return value.ToObject<T>();
	}

	public static List<T> LoadList<T>(string identifier)
	{
		return Load<List<T>>(identifier);
	}

	public static void Save<T>(T param, string identifier)
	{
		string path = Parse(identifier, out string tag);
		JObject data = tag == "" ? new JObject() : Read(path);
		data[tag] = param == null ? JValue.CreateNull() : JToken.FromObject(param);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		// The file is written as JSON text in this stub, unlike Easy Save 2, which writes its own
		// binary format, so files from either one can't be read by the other.
		File.WriteAllText(path, data.ToString(Formatting.None));
	}
}
