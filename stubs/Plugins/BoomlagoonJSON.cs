// Stands in for the Boomlagoon JSON library (JSONObject, JSONArray, JSONValue), parsed with System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Boomlagoon.JSON
{
	public enum JSONValueType { String, Number, Object, Array, Boolean, Null }

	public class JSONValue
	{
		public JSONValueType Type { get; private set; }
		public string Str { get; set; }
		public double Number { get; set; }
		public JSONObject Obj { get; set; }
		public JSONArray Array { get; set; }
		public bool Boolean { get; set; }

		public JSONValue(JSONValueType type) { Type = type; }
		public JSONValue(string s) { Type = s == null ? JSONValueType.Null : JSONValueType.String; Str = s; }
		public JSONValue(double n) { Type = JSONValueType.Number; Number = n; }
		public JSONValue(bool b) { Type = JSONValueType.Boolean; Boolean = b; }
		public JSONValue(JSONObject o) { Type = o == null ? JSONValueType.Null : JSONValueType.Object; Obj = o; }
		public JSONValue(JSONArray a) { Type = a == null ? JSONValueType.Null : JSONValueType.Array; Array = a; }

		public static implicit operator JSONValue(string s) { return new JSONValue(s); }
		public static implicit operator JSONValue(double n) { return new JSONValue(n); }
		public static implicit operator JSONValue(bool b) { return new JSONValue(b); }
		public static implicit operator JSONValue(JSONObject o) { return new JSONValue(o); }
		public static implicit operator JSONValue(JSONArray a) { return new JSONValue(a); }

		internal static JSONValue From(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.String: return new JSONValue(e.GetString());
				case JsonValueKind.Number: return new JSONValue(e.GetDouble());
				case JsonValueKind.True: return new JSONValue(true);
				case JsonValueKind.False: return new JSONValue(false);
				case JsonValueKind.Object:
					JSONObject o = new JSONObject();
					foreach (JsonProperty p in e.EnumerateObject()) o[p.Name] = From(p.Value);
					return new JSONValue(o);
				case JsonValueKind.Array:
					JSONArray a = new JSONArray();
					foreach (JsonElement x in e.EnumerateArray()) a.Add(From(x));
					return new JSONValue(a);
				default: return new JSONValue(JSONValueType.Null);
			}
		}

		static readonly JsonSerializerOptions enc = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		public override string ToString()
		{
			switch (Type)
			{
				case JSONValueType.String: return JsonSerializer.Serialize(Str, enc);
				case JSONValueType.Number: return Number.ToString("R", CultureInfo.InvariantCulture);
				case JSONValueType.Boolean: return Boolean ? "true" : "false";
				case JSONValueType.Object: return Obj.ToString();
				case JSONValueType.Array: return Array.ToString();
				default: return "null";
			}
		}
	}

	public class JSONArray : IEnumerable<JSONValue>
	{
		readonly List<JSONValue> values = new List<JSONValue>();
		public int Length { get { return values.Count; } }
		public JSONValue this[int i] { get { return values[i]; } set { values[i] = value; } }
		public void Add(JSONValue v) { values.Add(v); }
		public IEnumerator<JSONValue> GetEnumerator() { return values.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
		public override string ToString() { return "[" + string.Join(",", values) + "]"; }
	}

	public class JSONObject : IEnumerable<KeyValuePair<string, JSONValue>>
	{
		readonly Dictionary<string, JSONValue> values = new Dictionary<string, JSONValue>();

		// 解析失败或根不是对象时返回 null
		public static JSONObject Parse(string text)
		{
			if (string.IsNullOrWhiteSpace(text)) return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(text.TrimStart('\uFEFF'), new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
					return doc.RootElement.ValueKind == JsonValueKind.Object ? JSONValue.From(doc.RootElement).Obj : null;
			}
			catch (JsonException) { return null; }
		}

		public JSONValue this[string key] { get { return GetValue(key); } set { values[key] = value; } }
		public bool ContainsKey(string key) { return values.ContainsKey(key); }
		public void Add(string key, JSONValue v) { values[key] = v; }
		public void Remove(string key) { values.Remove(key); }
		public JSONValue GetValue(string key) { JSONValue v; return values.TryGetValue(key, out v) ? v : null; }

		// 缺少的键读作 0 / null / false；数字写成字符串时也照常读出
		public double GetNumber(string key)
		{
			JSONValue v = GetValue(key);
			// A missing key gives 0 in this stub, unlike Boomlagoon, which logs an error and
			// returns NaN; Convert.ToInt32 then throws on NaN.
			if (v == null) return 0;
			if (v.Type == JSONValueType.String) { double d; return double.TryParse(v.Str, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0; }
			return v.Type == JSONValueType.Boolean ? (v.Boolean ? 1 : 0) : v.Number;
		}
		public string GetString(string key)
		{
			JSONValue v = GetValue(key);
			// A missing key gives null in this stub, unlike Boomlagoon, which logs an error and
			// returns an empty string.
			if (v == null || v.Type == JSONValueType.Null) return null;
			return v.Type == JSONValueType.String ? v.Str : v.ToString();
		}
		public bool GetBoolean(string key) { JSONValue v = GetValue(key); return v != null && (v.Type == JSONValueType.Number ? v.Number != 0 : v.Boolean); }
		public JSONObject GetObject(string key) { JSONValue v = GetValue(key); return v == null ? null : v.Obj; }
		public JSONArray GetArray(string key) { JSONValue v = GetValue(key); return v == null ? null : v.Array; }

		public IEnumerator<KeyValuePair<string, JSONValue>> GetEnumerator() { return values.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("{");
			foreach (KeyValuePair<string, JSONValue> kv in values)
			{
				if (sb.Length > 1) sb.Append(',');
				sb.Append(new JSONValue(kv.Key).ToString()).Append(':').Append(kv.Value == null ? "null" : kv.Value.ToString());
			}
			return sb.Append('}').ToString();
		}
	}
}
