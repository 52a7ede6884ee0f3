// Stand-in for the game engine: PlayerPrefs, kept as a JSON object in persistentDataPath/PlayerPrefs.json.
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>Int, float and string values by key. Read from the file on first use (again after Engine.Reset);
	/// written on every change.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values;

		private static string FilePath {
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		internal static void Reset()
		{
			values = null;
		}

		private static Dictionary<string, object> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return values;
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath))) {
					foreach (JsonProperty p in doc.RootElement.EnumerateObject()) {
						if (p.Value.ValueKind == JsonValueKind.String) values[p.Name] = p.Value.GetString();
						else if (p.Value.TryGetInt32(out int i)) values[p.Name] = i;
						else values[p.Name] = p.Value.GetSingle();
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			if (!Values.TryGetValue(key, out object v)) return defaultValue;
			return v is float f ? f : v is int i ? i : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }

		public static void SetFloat(string key, float value) { Set(key, value); }

		public static void SetString(string key, string value) { Set(key, value); }

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		/// <summary>
		/// Each Set, DeleteKey and DeleteAll call rewrites the whole file at once in this stub,
		/// unlike Unity, which keeps changes in memory and writes them to disk only on Save or when
		/// the application quits.
		/// </summary>
		private static void Set(string key, object value)
		{
			Values[key] = value;
			Save();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			using (FileStream stream = File.Create(FilePath))
			using (Utf8JsonWriter w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping })) {
				w.WriteStartObject();
				foreach (KeyValuePair<string, object> kv in Values) {
					if (kv.Value is int i) w.WriteNumber(kv.Key, i);
					else if (kv.Value is float f) w.WriteNumber(kv.Key, f);
					else w.WriteString(kv.Key, (string)kv.Value);
				}
				w.WriteEndObject();
			}
		}
	}
}
