// Stand-in for MiniJSON, which the game carries under three namespaces. Parsing hands on to
// System.Text.Json; the results are MiniJSON's: Dictionary<string, object>, List<object>, string,
// long, double, bool or null (null also for text that is not JSON).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try
			{
				using JsonDocument doc = JsonDocument.Parse(json);
				return Convert(doc.RootElement);
			}
			catch (JsonException) { return null; }
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = Convert(p.Value);
					return dict;
				case JsonValueKind.Array:
					var list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
					return list;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		public static string Serialize(object obj)
		{
			using var stream = new MemoryStream();
			using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				Write(writer, obj);
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		static void Write(Utf8JsonWriter w, object value)
		{
			switch (value)
			{
				case null: w.WriteNullValue(); break;
				case string s: w.WriteStringValue(s); break;
				case bool b: w.WriteBooleanValue(b); break;
				case IDictionary dict:
					w.WriteStartObject();
					foreach (DictionaryEntry entry in dict) { w.WritePropertyName(entry.Key.ToString()); Write(w, entry.Value); }
					w.WriteEndObject();
					break;
				case IList list:
					w.WriteStartArray();
					foreach (object item in list) Write(w, item);
					w.WriteEndArray();
					break;
				case char c: w.WriteStringValue(c.ToString()); break;
				case float f: w.WriteRawValue(f.ToString("R", CultureInfo.InvariantCulture)); break;
				case double d: w.WriteRawValue(d.ToString("R", CultureInfo.InvariantCulture)); break;
				case int _: case uint _: case long _: case sbyte _: case byte _: case short _: case ushort _: case ulong _: case decimal _:
					w.WriteRawValue(System.Convert.ToString(value, CultureInfo.InvariantCulture)); break;
				default: w.WriteStringValue(value.ToString()); break;
			}
		}
	}
}

namespace MiniJSONEgoCrush
{
	public static class Json
	{
		public static object Deserialize(string json) { return MiniJSON.Json.Deserialize(json); }
		public static string Serialize(object obj) { return MiniJSON.Json.Serialize(obj); }
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json) { return global::MiniJSON.Json.Deserialize(json); }
		public static string Serialize(object obj) { return global::MiniJSON.Json.Serialize(obj); }
	}
}
