// Stand-in for the JsonFx reader bundled with A* Pathfinding (Pathfinding.Serialization.JsonFx),
// handing on to Newtonsoft.Json. Typed reads fill public fields and properties by name; untyped
// reads give Dictionary<string, object> for objects, object[] for arrays
// (Dictionary<string, object>[] when every element is an object), int for whole numbers that fit
// (else long), double for the rest, string, bool and null.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Pathfinding.Serialization.JsonFx
{
	public class JsonReaderSettings { }

	public class JsonReader
	{
		static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings
		{
			// As JsonFx, a value read replaces what a field's initializer put there.
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			MissingMemberHandling = MissingMemberHandling.Ignore,
			Culture = CultureInfo.InvariantCulture,
			// Date-like strings stay strings, exactly as written.
			DateParseHandling = DateParseHandling.None,
		});

		readonly string input;

		public JsonReader(string input, JsonReaderSettings settings)
		{
			this.input = input;
		}

		public object Deserialize(Type type)
		{
			using (var reader = new JsonTextReader(new StringReader(input)))
				return serializer.Deserialize(reader, type);
		}

		public object Deserialize()
		{
			using (var reader = new JsonTextReader(new StringReader(input)) { DateParseHandling = DateParseHandling.None })
				return plain(JToken.ReadFrom(reader));
		}

		static object plain(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					var dict = new Dictionary<string, object>();
					foreach (var p in (JObject)token) dict[p.Key] = plain(p.Value);
					return dict;
				case JTokenType.Array:
					var items = new List<object>();
					bool allObjects = true;
					foreach (var t in (JArray)token)
					{
						object o = plain(t);
						allObjects &= o is Dictionary<string, object>;
						items.Add(o);
					}
					if (!allObjects) return items.ToArray();
					return items.ConvertAll(o => (Dictionary<string, object>)o).ToArray();
				case JTokenType.Integer:
					object v = ((JValue)token).Value;
					if (v is long) { long l = (long)v; return l >= int.MinValue && l <= int.MaxValue ? (object)(int)l : l; }
					return (double)(System.Numerics.BigInteger)v;
				case JTokenType.Float: return token.Value<double>();
				case JTokenType.String: return token.Value<string>();
				case JTokenType.Boolean: return token.Value<bool>();
				default: return null;
			}
		}
	}
}

namespace JsonFx.Serialization
{
	/// <summary>Keeps the namespace that PpMan imports in existence; it supplies nothing.</summary>
	public static class NamespaceMarker { }
}
