// Stand-in for JSONObject (the global-namespace JSONObject library for Unity), with System.Text.Json doing the
// parsing: a node of a parsed document, read by key or index, with its number (n) or string (str) value.
using System.Text.Json;

public class JSONObject {
	readonly JsonElement element;

	JSONObject(JsonElement element) {
		this.element = element;
	}

	/// <summary>Parses the text; text that is not JSON gives an empty node (as the library does).</summary>
	public JSONObject(string str) {
		try {
			using (JsonDocument doc = JsonDocument.Parse(str)) element = doc.RootElement.Clone();
		} catch (JsonException) {
		}
	}

	/// <summary>The field with that key, or null when there is none.</summary>
	public JSONObject this[string key] {
		get { return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out JsonElement v) ? new JSONObject(v) : null; }
	}

	public JSONObject this[int index] {
		get { return new JSONObject(element[index]); }
	}

	public int Count {
		get { return element.GetArrayLength(); }
	}

	public float n {
		get { return element.GetSingle(); }
	}

	public string str {
		get { return element.GetString(); }
	}
}
