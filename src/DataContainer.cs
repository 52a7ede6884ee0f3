using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Reads keyed data assets. The asset at path is a JSON object whose members, keyed by id, each
/// hold one T.
/// </summary>
public static class DataContainer {

	/// <summary>
	/// Returns the entry stored under key in the asset at path; null when the asset or the key is
	/// missing.
	/// </summary>
	public static T GetData<T>(string path, string key) where T : class {
		TextAsset textAsset = Resources.Load<TextAsset>(path);
		if (textAsset == null) {
			return null;
		}

		JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		Dictionary<string, T> table = JsonSerializer.Deserialize<Dictionary<string, T>>(textAsset.text, options);
		T data;
		if (table == null || !table.TryGetValue(key, out data)) {
			return null;
		}
		return data;
	}
}
