// Stand-in for MiniJSON, not its code: handed on to System.Text.Json, giving what Main casts to
// (Dictionary<string, object>, List<object>, long or double, string, bool, null).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace MiniJSON {
	public static class Json {
		public static object Deserialize(string json) {
			try {
				using (var doc = JsonDocument.Parse(json)) return Valor(doc.RootElement);
			} catch (JsonException) {
				return null;
			}
		}

		static object Valor(JsonElement e) {
			switch (e.ValueKind) {
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Valor(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Valor).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: long l; return e.TryGetInt64(out l) ? l : (object)e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		public static string Serialize(object obj) { return JsonSerializer.Serialize(obj); }
	}
}
