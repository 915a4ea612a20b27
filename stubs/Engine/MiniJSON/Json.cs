// Stand-in for OneSignalPush.MiniJSON.Json (MiniJSON as shipped in the OneSignal plugin), with System.Text.Json doing
// the work. Deserialize gives Dictionary<string,object> / List<object> / string / long / double / bool / null, and
// null (never an exception) for text that is not JSON. Serialize writes ASCII only, as MiniJSON does (non-ASCII
// characters escaped), so the text's Length is its byte count.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace OneSignalPush.MiniJSON {
	public static class Json {
		public static object Deserialize(string json) {
			try {
				using (JsonDocument doc = JsonDocument.Parse(json)) return Value(doc.RootElement);
			} catch (System.Exception) {
				return null;
			}
		}

		static object Value(JsonElement e) {
			switch (e.ValueKind) {
				case JsonValueKind.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = Value(p.Value);
					return dict;
				case JsonValueKind.Array: return e.EnumerateArray().Select(Value).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		public static string Serialize(object obj) {
			return JsonSerializer.Serialize(obj);
		}
	}
}
