// Stand-in for MiniJSON's Json class, handing on to System.Text.Json. Deserialize gives what MiniJSON gives:
// Dictionary<string,object>, List<object>, string, long for integers, double for other numbers, bool, null;
// invalid JSON gives null.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
			}
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
				{
					return ToObject(document.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		private static object ToObject(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					var table = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						table[property.Name] = ToObject(property.Value);
					}
					return table;
				case JsonValueKind.Array:
					var array = new List<object>();
					foreach (JsonElement item in element.EnumerateArray())
					{
						array.Add(ToObject(item));
					}
					return array;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					long integer;
					if (element.TryGetInt64(out integer))
					{
						return integer;
					}
					return element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		public static string Serialize(object obj)
		{
			using (var stream = new MemoryStream())
			{
				using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				{
					WriteValue(writer, obj);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		private static void WriteValue(Utf8JsonWriter writer, object value)
		{
			switch (value)
			{
				case null:
					writer.WriteNullValue();
					break;
				case string text:
					writer.WriteStringValue(text);
					break;
				case char character:
					writer.WriteStringValue(character.ToString());
					break;
				case bool flag:
					writer.WriteBooleanValue(flag);
					break;
				case float single:
					writer.WriteNumberValue(single);
					break;
				case double number:
					writer.WriteNumberValue(number);
					break;
				case decimal money:
					writer.WriteNumberValue(money);
					break;
				case sbyte or byte or short or ushort or int or uint or long:
					writer.WriteNumberValue(System.Convert.ToInt64(value, CultureInfo.InvariantCulture));
					break;
				case ulong big:
					writer.WriteNumberValue(big);
					break;
				case IDictionary dictionary:
					writer.WriteStartObject();
					foreach (DictionaryEntry entry in dictionary)
					{
						writer.WritePropertyName(entry.Key.ToString());
						WriteValue(writer, entry.Value);
					}
					writer.WriteEndObject();
					break;
				case IEnumerable list:
					writer.WriteStartArray();
					foreach (object item in list)
					{
						WriteValue(writer, item);
					}
					writer.WriteEndArray();
					break;
				default:
					writer.WriteStringValue(value.ToString());
					break;
			}
		}
	}
}
