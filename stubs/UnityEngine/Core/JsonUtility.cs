// Stand-in for UnityEngine's JsonUtility: public and [SerializeField] fields through Newtonsoft.Json (the engine is not available here).
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	/// <summary>
	/// Serialises public and [SerializeField] instance fields, base-class fields first, through
	/// Newtonsoft.Json and leaves out fields of Object types; unlike Unity, it also writes
	/// dictionaries and top-level arrays.
	/// </summary>
	public static class JsonUtility
	{
		sealed class FieldsOnly : DefaultContractResolver
		{
			protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
			{
				var list = new List<JsonProperty>();
				for (var t = type; t != null && t != typeof(object); t = t.BaseType)
				{
					int at = 0;
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Object).IsAssignableFrom(f.FieldType))
						{
							var p = CreateProperty(f, memberSerialization);
							p.Readable = p.Writable = true;
							list.Insert(at++, p);
						}
				}
				return list;
			}

			// As Unity's serializer, a field of a [Serializable] class missing from the data gets a new instance, not null.
			protected override JsonObjectContract CreateObjectContract(Type objectType)
			{
				var contract = base.CreateObjectContract(objectType);
				contract.OnDeserializedCallbacks.Add((o, _) =>
				{
					foreach (var p in contract.Properties)
						if (p.PropertyType.IsSerializable && !p.PropertyType.IsAbstract && p.PropertyType != typeof(string) && p.PropertyType != typeof(object) && p.PropertyType.GetConstructor(Type.EmptyTypes) != null && p.ValueProvider.GetValue(o) == null)
							p.ValueProvider.SetValue(o, Activator.CreateInstance(p.PropertyType));
				});
				return contract;
			}
		}

		static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly(), ReferenceLoopHandling = ReferenceLoopHandling.Ignore };

		public static string ToJson(object obj) => ToJson(obj, false);
		public static string ToJson(object obj, bool prettyPrint) => obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
		public static object FromJson(string json, Type type) => string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject(json, type, settings);
		public static void FromJsonOverwrite(string json, object objectToOverwrite) => JsonConvert.PopulateObject(json, objectToOverwrite, settings);
	}
}
