// Stands in for Easy Save 2: each "file?tag=name" is a tag in a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace ES2Types
{
	// 存档文件的 JSON 写法
	internal static class ES2Format
	{
		internal static readonly JsonSerializerOptions opts = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, WriteIndented = true };
	}
}

public static class ES2
{
	static readonly JsonSerializerOptions opts = ES2Types.ES2Format.opts;

	static string FilePath(string id, out string tag)
	{
		int q = id.IndexOf("?tag=");
		tag = q < 0 ? "" : id.Substring(q + 5);
		return Path.Combine(Application.persistentDataPath, q < 0 ? id : id.Substring(0, q));
	}

	public static void Save<T>(T value, string id)
	{
		string file = FilePath(id, out string tag);
		JsonObject root = File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)) as JsonObject : null;
		root ??= new JsonObject();
		root[tag] = JsonSerializer.SerializeToNode(value, opts);
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, root.ToJsonString(opts));
	}

	public static void Save<TKey, TValue>(Dictionary<TKey, TValue> value, string id) { Save<Dictionary<TKey, TValue>>(value, id); }

	// 文件或标签不存在时抛出异常
	public static T Load<T>(string id)
	{
		string file = FilePath(id, out string tag);
		if (!File.Exists(file)) throw new FileNotFoundException("ES2: no file " + file);
		JsonObject root = JsonNode.Parse(File.ReadAllText(file)) as JsonObject;
		if (root == null || !root.TryGetPropertyValue(tag, out JsonNode node)) throw new KeyNotFoundException("ES2: no tag " + tag + " in " + file);
		return node == null ? default(T) : node.Deserialize<T>(opts);
	}

	public static Dictionary<TKey, TValue> LoadDictionary<TKey, TValue>(string id) { return Load<Dictionary<TKey, TValue>>(id); }
}
