// Stand-in for Prime31's Json and Utils (the Prime31 plug-in is not available here); JSON work is handed to Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Prime31
{
	public static class Json
	{
		// Objects decode to Dictionary<string, object>, arrays to List<object>, integers to long, other numbers to double.
		sealed class PlainConverter : JsonConverter
		{
			public override bool CanConvert(Type t) => t == typeof(object);
			public override bool CanWrite => false;
			public override void WriteJson(JsonWriter w, object v, JsonSerializer s) => throw new NotSupportedException();
			public override object ReadJson(JsonReader r, Type t, object existing, JsonSerializer s) => Plain(JToken.Load(r));
		}

		static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings
		{
			DateParseHandling = DateParseHandling.None,
			Converters = { new PlainConverter() }
		});

		static object Plain(JToken t)
		{
			switch (t.Type)
			{
				case JTokenType.Object: return ((JObject)t).Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
				case JTokenType.Array: return t.Select(Plain).ToList();
				default: return ((JValue)t).Value;
			}
		}

		public static string encode(object obj)
		{
			return JsonConvert.SerializeObject(obj);
		}

		public static object decode(string json)
		{
			if (string.IsNullOrEmpty(json)) return null;
			try
			{
				using (JsonTextReader r = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None })
					return Plain(JToken.Load(r));
			}
			catch (JsonException)
			{
				return null;
			}
		}

		public static T decodeObject<T>(object jsonObject)
		{
			if (jsonObject == null) return default(T);
			JToken t = jsonObject is string s && typeof(T) != typeof(string) ? JToken.Parse(s) : JToken.FromObject(jsonObject);
			return t.ToObject<T>(serializer);
		}
	}

	public static class Utils
	{
		static readonly Random random = new Random();

		public static void logObject(object obj)
		{
			UnityEngine.Debug.Log(obj is IEnumerable && !(obj is string) ? JsonConvert.SerializeObject(obj, Formatting.Indented) : obj);
		}

		public static string randomString(int length)
		{
			const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
			char[] s = new char[length];
			for (int i = 0; i < length; i++) s[i] = chars[random.Next(chars.Length)];
			return new string(s);
		}
	}
}
