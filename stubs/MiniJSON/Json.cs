// Stand-in for MiniJSON: parses with System.Text.Json into Dictionary<string,object>, List<object>,
// string, long (integral numbers), double (other numbers), bool or null.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace MiniJSON {
	public static class Json {
		// Null for null input or invalid JSON; never throws.
		public static object Deserialize(string json) {
			if(json == null) {
				return null;
			}
			try {
				// Text after the first JSON value makes JsonDocument.Parse throw, so this stub
				// returns null. MiniJSON stops after the first value and returns it.
				using(JsonDocument document = JsonDocument.Parse(json)) {
					return convert(document.RootElement);
				}
			}
			catch(JsonException) {
				return null;
			}
			catch(FormatException) {
				return null;
			}
		}

		static object convert(JsonElement element) {
			switch(element.ValueKind) {
				case JsonValueKind.Object:
					Dictionary<string, object> dictionary = new Dictionary<string, object>();
					foreach(JsonProperty property in element.EnumerateObject()) {
						dictionary[property.Name] = convert(property.Value);
					}
					return dictionary;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach(JsonElement item in element.EnumerateArray()) {
						list.Add(convert(item));
					}
					return list;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					long integral;
					if(element.TryGetInt64(out integral)) {
						return integral;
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
	}
}
