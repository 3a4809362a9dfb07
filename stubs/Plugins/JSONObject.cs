// Stand-in for the JSONObject plugin: Create, HasField, the field indexer and str, handing on to
// System.Text.Json.
using System.Text.Json;

public class JSONObject
{
    private readonly JsonElement _oElement;
    private JSONObject(JsonElement oElement) { _oElement = oElement; }

    public static JSONObject Create(string val) => new JSONObject(JsonDocument.Parse(val).RootElement);

    public bool HasField(string name) => _oElement.ValueKind == JsonValueKind.Object && _oElement.TryGetProperty(name, out _);

    public JSONObject this[string index] => HasField(index) ? new JSONObject(_oElement.GetProperty(index)) : null;

    /// <summary>A string's value; other values as their JSON text.</summary>
    public string str => _oElement.ValueKind == JsonValueKind.String ? _oElement.GetString() : _oElement.GetRawText();
}
